/*
 * WCF service contract for Ivom records, adding no members beyond IImplementation<Ivom>.
 */
using System.ServiceModel;

namespace GlobaleDefinitionen
{
    [ServiceContract]
    public interface IIvomService : IImplementation<Ivom>
    {
    }
}
