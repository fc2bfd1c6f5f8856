/*
 * Service contract for Edem that adds no members beyond IImplementation<Edem>.
 */
namespace GlobaleDefinitionen
{
    public interface IEdemService : IImplementation<Edem>
    {
    }
}
