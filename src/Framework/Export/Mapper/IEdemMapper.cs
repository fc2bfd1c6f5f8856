/*
 * Typed mapper contract for Edem that adds no members beyond IDatenMapper<Edem>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IEdemMapper : IDatenMapper<Edem>
    {
    }
}
