/*
 * Typed mapper interface for Ivor with no members beyond IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IIvorMapper : IDatenMapper<Ivor>
    {
    }
}
