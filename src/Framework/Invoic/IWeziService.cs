/*
 * WCF service contract for Wezi records, adding no members beyond IImplementation<Wezi>.
 */
using System.ServiceModel;

namespace GlobaleDefinitionen
{
    [ServiceContract]
    public interface IWeziService : IImplementation<Wezi>
    {
    }
}
