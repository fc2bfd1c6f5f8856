/*
 * WCF service contract for Ivor records, adding no members beyond IImplementation<Ivor>.
 */
using System.ServiceModel;

namespace GlobaleDefinitionen
{
    [ServiceContract]
    public interface IIvorService : IImplementation<Ivor>
    {
    }
}
