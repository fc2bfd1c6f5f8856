/*
 * WCF service contract with one operation that stores a DespatchAdvice and returns a FehlerObjekt.
 */
using System.ServiceModel;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    [ServiceContract]
    public interface IDesAdvService
    {
        [OperationContract]
        FehlerObjekt Speichere(ServerParameter parameter, DespatchAdvice despatchAdvice);
    }
}
