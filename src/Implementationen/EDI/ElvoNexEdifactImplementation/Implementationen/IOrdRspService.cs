/*
 * WCF service contract with one operation that stores an OrdRsp and returns a FehlerObjekt.
 */
using System.ServiceModel;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    [ServiceContract]
    public interface IOrdRspService
    {
        [OperationContract]
        FehlerObjekt Speichere(ServerParameter parameter, OrdRsp ordrsp);
    }
}
