/*
 * Runs one command per call through ADO.NET provider objects. The command runs either on a fresh
 * connection opened and disposed around the call, or on the connection of a transaction given at
 * construction. FuehreAus builds the command, attaches the parameters and hands it to the caller's
 * delegate for the actual execution, then cleans up. The delegate must finish with the command,
 * including any reader, before it returns, because the connection may be disposed right after.
 */
using System;
using System.Data;
using System.Data.Common;

namespace ElvoNex.Datenzugriff
{
    public class DbZugriff : IDbZugriff
    {
        private readonly DbProviderFactory _Fabrik;
        private readonly string _Verbindungstext;
        private IDbTransaction _Transaktion;

        public DbZugriff(DbProviderFactory fabrik, string verbindungstext, IDbTransaction transaktion = null)
        {
            _Fabrik = fabrik;
            _Verbindungstext = verbindungstext;
            _Transaktion = transaktion;
        }

        public IDataParameter ErzeugeParameter(string name, object wert)
        {
            var parameter = _Fabrik.CreateParameter();
            parameter.ParameterName = name;
            // Null becomes DBNull.Value and an enum becomes its underlying integer; for example, a
            // byte-backed enum member with value 2 is sent as byte 2. Other values pass unchanged.
            parameter.Value = wert == null ? DBNull.Value : wert is Enum ? Convert.ChangeType(wert, Enum.GetUnderlyingType(wert.GetType())) : wert;
            return parameter;
        }

        public TErgebnis FuehreAus<TErgebnis>(string sqlStatement, IDataParameter[] parameter, CommandType typ, Func<IDbCommand, TErgebnis> ausfuehrung)
        {
            // Read once so that the connection choice and the cleanup in the finally rest on the
            // same value.
            var transaktion = _Transaktion;
            // With a transaction the connection belongs to it and stays open; without one, a new
            // connection is opened here and disposed in the finally.
            var verbindung = transaktion != null ? transaktion.Connection : _OeffneVerbindung();
            try
            {
                using (var befehl = verbindung.CreateCommand())
                {
                    befehl.CommandText = sqlStatement;
                    befehl.CommandType = typ;
                    befehl.Transaction = transaktion;
                    foreach (var einzelParameter in parameter ?? new IDataParameter[0])
                    {
                        befehl.Parameters.Add(einzelParameter);
                    }

                    try
                    {
                        return ausfuehrung(befehl);
                    }
                    finally
                    {
                        // Clearing detaches the parameter objects so the same array can be
                        // attached to another command, as Speichere does for its SELECT and then
                        // its INSERT or UPDATE.
                        befehl.Parameters.Clear();
                    }
                }
            }
            finally
            {
                if (transaktion == null)
                {
                    verbindung.Dispose();
                }
            }
        }

        /// <summary>
        /// Called by DbSession once the transaction ends; later calls then open their own
        /// connection.
        /// </summary>
        internal void BeendeTransaktion()
        {
            _Transaktion = null;
        }

        private IDbConnection _OeffneVerbindung()
        {
            var verbindung = _Fabrik.CreateConnection();
            verbindung.ConnectionString = _Verbindungstext;
            verbindung.Open();
            return verbindung;
        }
    }
}
