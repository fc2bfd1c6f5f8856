/*
 * Typed mapper interface for Ivom with no members beyond IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IIvomMapper : IDatenMapper<Ivom>
    {
    }
}
