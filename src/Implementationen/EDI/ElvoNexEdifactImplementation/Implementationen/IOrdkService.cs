/*
 * WCF service contract over Ordk that adds a query for all open Ordk, two methods with the same
 * signatures as IOrdkMapper, and a bool check on a single Ordk.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    [ServiceContract]
    public interface IOrdkService : IImplementation<Ordk>
    {
        IList<Ordk> ErmittleAlleOffenenOrdk(ServerParameter serverParameter);

        Dictionary<byte, int> ErmittleOrdRspStatus(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien, string orderByStatement);

        ObservableCollection<Ordk> ErmittelErsteOrdRsp(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien);

        bool OrdkIstAenderung(ServerParameter serverParameter, Ordk ordk);
    }
}
