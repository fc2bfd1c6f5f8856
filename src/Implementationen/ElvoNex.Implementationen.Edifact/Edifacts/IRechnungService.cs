/*
 * WCF service contract that saves a Rechnung and loads one by an int ivodkey and a short ivokkey.
 */
using GlobaleDefinitionen;
using System.ServiceModel;

namespace ElvoNex.Implementationen.Edifacts
{
    [ServiceContract]
    public interface IRechnungService
    {
        [OperationContract]
        FehlerObjekt Speichere(ServerParameter parameter, Rechnung rechnung);

        [OperationContract]
        Rechnung HoleFuerKey(ServerParameter parameter, int ivodkey, short ivokkey);
    }
}
