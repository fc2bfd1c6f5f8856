// SQL Server stand-in: Microsoft SQL Server can't be had here, so MariaDB takes its place. This is the ADO.NET
// provider factory that DbProviderFactories hands out for the invariant name "ElvoNex.SqlServerStandIn".
using System.Data.Common;
using MySqlConnector;

namespace ElvoNex.SqlServerStandIn
{
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        private SqlServerStandInFactory()
        {
        }

        public override DbConnection CreateConnection() => new SqlServerStandInConnection();

        public override DbCommand CreateCommand() => new SqlServerStandInCommand();

        public override DbParameter CreateParameter() => new MySqlParameter();

        public override DbConnectionStringBuilder CreateConnectionStringBuilder() => new MySqlConnectionStringBuilder();
    }
}
