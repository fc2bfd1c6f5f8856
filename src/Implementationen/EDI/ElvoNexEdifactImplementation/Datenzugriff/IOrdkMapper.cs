/*
 * Data mapper for Ordk adding a filtered, ordered query returning a byte-to-int dictionary and a
 * filtered load; IOrdkService repeats both signatures.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IOrdkMapper : IDatenMapper<Ordk>
    {
        Dictionary<byte, int> ErmittleOrdRspStatus(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien, string orderByStatement);

        ObservableCollection<Ordk> ErmittelErsteOrdRsp(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien);
    }
}
