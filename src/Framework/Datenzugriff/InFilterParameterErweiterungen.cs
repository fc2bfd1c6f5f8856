/*
 * Adds one numbered parameter per value to the given list and returns their names so a caller can
 * join them into an IN clause.
 */
using System.Collections.Generic;
using System.Data;

namespace ElvoNex.Datenzugriff
{
    public static class InFilterParameterErweiterungen
    {
        public static IList<string> ErzeugeInFilterParameter<T>(this IEnumerable<T> werte, IDbZugriff dbZugriff, ICollection<IDataParameter> parameterListe)
        {
            var namen = new List<string>();
            foreach (var wert in werte)
            {
                // Numbering restarts at 0 on each call, so two IN lists in one statement would
                // both produce @InFilter0.
                var name = "@InFilter" + namen.Count;
                parameterListe.Add(dbZugriff.ErzeugeParameter(name, wert));
                namen.Add(name);
            }

            return namen;
        }
    }
}
