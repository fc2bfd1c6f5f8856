/*
 * Extends IImplementation<Ivop> with refreshes of article data and status; neither is marked
 * OperationContract.
 */
using System.ServiceModel;

namespace GlobaleDefinitionen
{
    [ServiceContract]
    public interface IIvopService : IImplementation<Ivop>
    {
        FehlerObjekt AktualisiereArtikeldaten(ServerParameter serverParameter);
        FehlerObjekt AktualisiereStatus(ServerParameter serverParameter);
    }
}
