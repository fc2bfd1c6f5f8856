// SQL Server stand-in: Microsoft SQL Server can't be had here, so MariaDB takes its place. This connection wraps a
// MySqlConnector connection, so that every command made from it translates its T-SQL first.
using System;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace ElvoNex.SqlServerStandIn
{
    public sealed class SqlServerStandInConnection : DbConnection
    {
        private string _ConnectionString = string.Empty;

        internal MySqlConnection Inner { get; } = new MySqlConnection();

        public SqlServerStandInConnection()
        {
        }

        public SqlServerStandInConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>A MySqlConnector connection string; user variables (@v of DECLARE) are always allowed, a command
        /// need not name the open transaction, and the loopback server is spoken to without TLS unless the string says;
        /// ELVONEX_DB_PORT, as for stubs/sqlserver-standin.sh, points it at another port.</summary>
        public override string ConnectionString
        {
            get => _ConnectionString;
            set
            {
                _ConnectionString = value ?? string.Empty;
                var builder = new MySqlConnectionStringBuilder(_ConnectionString)
                {
                    AllowUserVariables = true,
                    IgnoreCommandTransaction = true
                };
                if (_ConnectionString.IndexOf("ssl", StringComparison.OrdinalIgnoreCase) < 0)
                {
                    builder.SslMode = MySqlSslMode.None;
                }
                // the port of stubs/sqlserver-standin.sh, where it was started on another one
                var port = Environment.GetEnvironmentVariable("ELVONEX_DB_PORT");
                if (!string.IsNullOrEmpty(port))
                {
                    builder.Port = uint.Parse(port);
                }
                Inner.ConnectionString = builder.ConnectionString;
            }
        }

        public override string Database => Inner.Database;

        public override string DataSource => Inner.DataSource;

        public override string ServerVersion => Inner.ServerVersion;

        public override ConnectionState State => Inner.State;

        protected override DbProviderFactory DbProviderFactory => SqlServerStandInFactory.Instance;

        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);

        public override void Open() => Inner.Open();

        public override void Close() => Inner.Close();

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) =>
            new SqlServerStandInTransaction(this, Inner.BeginTransaction(isolationLevel));

        protected override DbCommand CreateDbCommand() => new SqlServerStandInCommand { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
