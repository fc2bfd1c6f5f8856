/*
 * Service contract for finding fili rows by their ilnummer value.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface IFiliService
    {
        IList<Fili> HoleFuerIln(ServerParameter serverParameter, string iln);
    }
}
