/*
 * WCF service contract with one operation that stores an Invoic and returns a FehlerObjekt.
 */
using System.ServiceModel;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    [ServiceContract]
    public interface IInvoicService
    {
        [OperationContract]
        FehlerObjekt Speichere(ServerParameter parameter, Invoic invoic);
    }
}
