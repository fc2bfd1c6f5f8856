/*
 * Fetches BestellInfo entries for the given order numbers; the second method is limited to open
 * orders.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public interface IBestellInfoService
    {
        IList<BestellInfo> HoleBestellInfos(ServerParameter parameter, IList<int> bestellNummern);
        IList<BestellInfo> HoleInfosFuerOffenenBestellungen(ServerParameter parameter, IList<int> bestellNummern);
    }
}
