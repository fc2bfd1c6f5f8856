/*
 * WCF service contract for Ivod records, adding no members beyond IImplementation<Ivod>.
 */
using System.ServiceModel;

namespace GlobaleDefinitionen
{
    [ServiceContract]
    public interface IIvodService : IImplementation<Ivod>
    {
    }
}
