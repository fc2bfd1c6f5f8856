/*
 * Extends IImplementation<Ivok> with refreshes of supplier data from the supplier or article
 * master, a general status refresh and a status setter for one keyIvod and keyIvok pair. None of
 * these carry OperationContract.
 */
using System.ServiceModel;

namespace GlobaleDefinitionen
{
    [ServiceContract]
    public interface IIvokService : IImplementation<Ivok>
    {
        FehlerObjekt AktualisiereLieferantendatenAusLieferantenstamm(ServerParameter serverParameter);
        FehlerObjekt AktualisiereLieferantendatenAusArtikelstamm(ServerParameter serverParameter);
        FehlerObjekt AktualisiereStatus(ServerParameter parameter);
        FehlerObjekt AktualisiereStatusFuer(ServerParameter serverParameter, int keyIvod, short keyIvok, byte status);
    }
}
