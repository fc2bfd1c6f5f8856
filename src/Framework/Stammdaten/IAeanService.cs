/*
 * Service contract for listing aean rows for one EAN.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface IAeanService
    {
        IList<Aean> HoleAlleFuer(ServerParameter serverParameter, string ean);
    }
}
