/*
 * Loads the Akek records for a given list of keysAkez values.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface IAkekService
    {
        IList<Akek> HoleFuerZuordnungen(ServerParameter parameter, IList<int> keysAkez);
    }
}
