/*
 * Runs SQL through an IDbZugriff in three forms: a non-query, a scalar, or a reader whose rows a
 * caller-supplied function turns into T. When no access was injected, one is created from
 * DatenzugriffFabrik on first use and then kept for the life of the instance. Connection handling
 * and parameter attachment are left to IDbZugriff.FuehreAus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class Abfragen
    {
        private IDbZugriff _DbZugriff;

        /// <summary>
        /// Passes null so that the first call builds a database access from DatenzugriffFabrik.
        /// </summary>
        public Abfragen() : this(null)
        {
        }

        public Abfragen(IDbZugriff dbZugriff)
        {
            _DbZugriff = dbZugriff;
        }

        public IDataParameter ErzeugeParameter(string name, object wert)
        {
            return _HoleDbZugriff().ErzeugeParameter(name, wert);
        }

        public int FuehreStatementAus(ServerParameter serverParameter, string sqlStatement, IDataParameter[] parameter, CommandType typ)
        {
            // Returns the affected row count that ExecuteNonQuery reports.
            return _HoleDbZugriff().FuehreAus(sqlStatement, parameter, typ, befehl => befehl.ExecuteNonQuery());
        }

        public object ErmittleWertAusStatement(ServerParameter serverParameter, string sqlStatement, IDataParameter[] parameter, CommandType typ)
        {
            // ExecuteScalar yields the first column of the first row, or null when no row comes
            // back; DatenMapper.Speichere relies on that null to tell insert from update.
            return _HoleDbZugriff().FuehreAus(sqlStatement, parameter, typ, befehl => befehl.ExecuteScalar());
        }

        public IList<T> HoleDatensaetze<T>(ServerParameter serverParameter, string sqlStatement, IDataParameter[] parameter, CommandType typ, Func<IDataRecord, T> erzeuger)
        {
            return _HoleDbZugriff().FuehreAus(sqlStatement, parameter, typ, befehl =>
            {
                var liste = new List<T>();
                using (var leser = befehl.ExecuteReader())
                {
                    // The do/while walks every result set a batch returns, not just the first, and
                    // appends all rows to one list.
                    do
                    {
                        while (leser.Read())
                        {
                            liste.Add(erzeuger(leser));
                        }
                    }
                    while (leser.NextResult());
                }

                return liste;
            });
        }

        private IDbZugriff _HoleDbZugriff()
        {
            // Assigns on the first call so that later calls reuse the same access object.
            return _DbZugriff ?? (_DbZugriff = DatenzugriffFabrik.Erzeuge<IDbZugriff>());
        }
    }
}
