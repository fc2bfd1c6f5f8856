// SQL Server stand-in: Microsoft SQL Server can't be had here, so MariaDB takes its place. A transaction of the
// stand-in's connection (wraps MySqlConnector's).
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace ElvoNex.SqlServerStandIn
{
    public sealed class SqlServerStandInTransaction : DbTransaction
    {
        private readonly SqlServerStandInConnection _Connection;

        internal MySqlTransaction Inner { get; }

        internal SqlServerStandInTransaction(SqlServerStandInConnection connection, MySqlTransaction inner)
        {
            _Connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection => _Connection;

        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;

        public override void Commit() => Inner.Commit();

        public override void Rollback() => Inner.Rollback();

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
