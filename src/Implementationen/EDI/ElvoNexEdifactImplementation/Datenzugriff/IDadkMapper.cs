/*
 * Data mapper for Dadk adding a filtered, ordered query that returns a byte-to-int dictionary.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IDadkMapper : IDatenMapper<Dadk>
    {
        Dictionary<byte, int> ErmittleDesAdvStatus(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien, string orderByStatement);
    }
}
