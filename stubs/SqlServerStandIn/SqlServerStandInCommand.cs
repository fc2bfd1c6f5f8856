// SQL Server stand-in: Microsoft SQL Server can't be had here, so MariaDB takes its place. A command keeps the T-SQL
// it is given and runs its MariaDB translation (TSqlTranslator) through MySqlConnector.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using MySqlConnector;

namespace ElvoNex.SqlServerStandIn
{
    public sealed class SqlServerStandInCommand : DbCommand
    {
        private readonly MySqlCommand _Inner = new MySqlCommand();
        private SqlServerStandInConnection _Connection;
        private SqlServerStandInTransaction _Transaction;

        /// <summary>The T-SQL text as given.</summary>
        public override string CommandText { get; set; } = string.Empty;

        public override int CommandTimeout
        {
            get => _Inner.CommandTimeout;
            set => _Inner.CommandTimeout = value;
        }

        public override CommandType CommandType
        {
            get => _Inner.CommandType;
            set => _Inner.CommandType = value;
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get => _Inner.UpdatedRowSource;
            set => _Inner.UpdatedRowSource = value;
        }

        protected override DbConnection DbConnection
        {
            get => _Connection;
            set
            {
                _Connection = (SqlServerStandInConnection)value;
                _Inner.Connection = _Connection?.Inner;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get => _Transaction;
            set
            {
                _Transaction = (SqlServerStandInTransaction)value;
                _Inner.Transaction = _Transaction?.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection => _Inner.Parameters;

        protected override DbParameter CreateDbParameter() => _Inner.CreateParameter();

        public override void Cancel() => _Inner.Cancel();

        /// <summary>Nothing to prepare: MariaDB can't prepare the translated batches, they run as text.</summary>
        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery()
        {
            _Uebersetze();
            return _Inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            _Uebersetze();
            return SqlServerStandInDataReader.WieSqlServer(_Inner.ExecuteScalar());
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            _Uebersetze();
            return new SqlServerStandInDataReader(_Inner.ExecuteReader(behavior));
        }

        private void _Uebersetze()
        {
            // SQL Server's DATETIME holds 1753-01-01 to 9999-12-31 and refuses other dates; MariaDB would store them
            foreach (DbParameter parameter in _Inner.Parameters)
            {
                // This throws for any DateTime value before 1753, whatever type the parameter
                // declares; SqlClient throws only for a DATETIME parameter (the type it infers
                // from a DateTime value) and accepts such dates for DATETIME2 or DATE.
                if (parameter.Value is DateTime datum && datum < new DateTime(1753, 1, 1))
                {
                    throw new SqlTypeException(string.Format("SqlDateTime overflow. Must be between 1/1/1753 12:00:00 AM and 12/31/9999 11:59:59 PM ({0} {1:yyyy-MM-dd}).", parameter.ParameterName, datum));
                }
            }
            _Inner.CommandText = CommandType == CommandType.Text ? TSqlTranslator.Translate(CommandText) : CommandText;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
