/*
 * Option access contract, initialized with a database access; it returns default options for an
 * option list string and single int or string values, the int with a fallback.
 */
using System.Collections.Generic;
using ElvoNex.Datenzugriff;

namespace GlobaleDefinitionen
{
    public interface IOptiService
    {
        void InitialisiereImplementation(IDbZugriff dbZugriff);

        IList<Opti> HoleDefaultOptionenMitKeyListeFuer(ServerParameter parameter, string optionen);

        int HoleIntWertMitDefault(ServerParameter parameter, int option, int standardwert);

        string HoleStringWert(ServerParameter parameter, int option);
    }
}
