// SQL Server stand-in: Microsoft SQL Server can't be had here, so MariaDB takes its place. The reader hands out
// MariaDB's values as SQL Server's provider would: 64-bit and unsigned integers (COUNT(*), MAX(x) + 1, CAST(...))
// come back as int and signed TINYINTs (ISNULL(bit, bit) and the like) as bool, the types SQL Server gives them
// (the schema has no BIGINT columns and its TINYINTs are unsigned).
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace ElvoNex.SqlServerStandIn
{
    public sealed class SqlServerStandInDataReader : DbDataReader
    {
        private readonly MySqlDataReader _Inner;

        internal SqlServerStandInDataReader(MySqlDataReader inner)
        {
            _Inner = inner;
        }

        internal static object WieSqlServer(object wert)
        {
            switch (wert)
            {
                // A long outside the int range is handed out unchanged as a long, whereas on SQL
                // Server a COUNT(*) that large fails with an arithmetic overflow.
                case long l when l >= int.MinValue && l <= int.MaxValue: return (int)l;
                case ulong u when u <= int.MaxValue: return (int)u;
                case uint u when u <= int.MaxValue: return (int)u;
                case sbyte b: return b != 0;
                default: return wert;
            }
        }

        private Type _TypWieSqlServer(int ordinal)
        {
            var typ = _Inner.GetFieldType(ordinal);
            return typ == typeof(long) || typ == typeof(ulong) || typ == typeof(uint) ? typeof(int)
                : typ == typeof(sbyte) ? typeof(bool) : typ;
        }

        public override object this[int ordinal] => GetValue(ordinal);

        public override object this[string name] => GetValue(GetOrdinal(name));

        public override int Depth => _Inner.Depth;

        public override int FieldCount => _Inner.FieldCount;

        public override bool HasRows => _Inner.HasRows;

        public override bool IsClosed => _Inner.IsClosed;

        public override int RecordsAffected => _Inner.RecordsAffected;

        public override Type GetFieldType(int ordinal) => _TypWieSqlServer(ordinal);

        public override object GetValue(int ordinal) => WieSqlServer(_Inner.GetValue(ordinal));

        public override int GetValues(object[] values)
        {
            int anzahl = _Inner.GetValues(values);
            for (int i = 0; i < anzahl; i++)
            {
                values[i] = WieSqlServer(values[i]);
            }
            return anzahl;
        }

        public override bool GetBoolean(int ordinal) => _Inner.GetBoolean(ordinal);

        public override byte GetByte(int ordinal) => _Inner.GetByte(ordinal);

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) =>
            _Inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);

        public override char GetChar(int ordinal) => _Inner.GetChar(ordinal);

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) =>
            _Inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);

        public override string GetDataTypeName(int ordinal) => _Inner.GetDataTypeName(ordinal);

        public override DateTime GetDateTime(int ordinal) => _Inner.GetDateTime(ordinal);

        public override decimal GetDecimal(int ordinal) => _Inner.GetDecimal(ordinal);

        public override double GetDouble(int ordinal) => _Inner.GetDouble(ordinal);

        public override float GetFloat(int ordinal) => _Inner.GetFloat(ordinal);

        public override Guid GetGuid(int ordinal) => _Inner.GetGuid(ordinal);

        public override short GetInt16(int ordinal) => _Inner.GetInt16(ordinal);

        public override int GetInt32(int ordinal) => _Inner.GetInt32(ordinal);

        /// <summary>
        /// Typed getters pass values through unconverted, so GetInt64 on a COUNT(*) works here even
        /// though GetFieldType reports int; SqlClient's reader throws InvalidCastException when
        /// GetInt64 reads an int column.
        /// </summary>
        public override long GetInt64(int ordinal) => _Inner.GetInt64(ordinal);

        public override string GetName(int ordinal) => _Inner.GetName(ordinal);

        public override int GetOrdinal(string name) => _Inner.GetOrdinal(name);

        public override string GetString(int ordinal) => _Inner.GetString(ordinal);

        public override bool IsDBNull(int ordinal) => _Inner.IsDBNull(ordinal);

        public override DataTable GetSchemaTable() => _Inner.GetSchemaTable();

        public override bool NextResult() => _Inner.NextResult();

        public override bool Read() => _Inner.Read();

        public override void Close() => _Inner.Close();

        public override IEnumerator GetEnumerator() => new DbEnumerator(this, closeReader: false);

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
