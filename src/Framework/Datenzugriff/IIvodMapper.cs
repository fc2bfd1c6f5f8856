/*
 * Typed mapper interface for Ivod with no members beyond IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IIvodMapper : IDatenMapper<Ivod>
    {
    }
}
