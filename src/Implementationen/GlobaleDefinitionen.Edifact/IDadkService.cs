/*
 * Extends IImplementation<Dadk> with a lookup of open Dadk records and a byte-to-int DesAdv status
 * map built from filters and an order-by clause. Neither method carries OperationContract.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace GlobaleDefinitionen
{
    [ServiceContract]
    public interface IDadkService : IImplementation<Dadk>
    {
        IList<Dadk> ErmittleAlleOffenenDadk(ServerParameter serverParameter);
        Dictionary<byte, int> ErmittleDesAdvStatus(ServerParameter serverParameter, List<Filterkriterium> filterkriterien, string orderByStatement);
    }
}
