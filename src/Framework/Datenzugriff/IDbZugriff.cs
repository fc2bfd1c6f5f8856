/*
 * Database access contract: create provider parameters and run a command, leaving execution to a
 * caller-supplied delegate.
 */
using System;
using System.Data;

namespace ElvoNex.Datenzugriff
{
    public interface IDbZugriff
    {
        IDataParameter ErzeugeParameter(string name, object wert);

        TErgebnis FuehreAus<TErgebnis>(string sqlStatement, IDataParameter[] parameter, CommandType typ, Func<IDbCommand, TErgebnis> ausfuehrung);
    }
}
