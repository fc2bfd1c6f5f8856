/*
 * Data mapper for BestellInfo that adds two lookups, each taking server parameters and a list of
 * order numbers.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IBestellInfoMapper : IDatenMapper<BestellInfo>
    {
        IList<BestellInfo> HoleBestellInfoFuer(ServerParameter parameter, IList<int> bestellNummern);
        IList<BestellInfo> HoleInfosFuerOffenenBestellungen(ServerParameter parameter, IList<int> bestellNummern);
    }
}
