/*
 * Mapper contract for Lein that adds nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface ILeinMapper : IDatenMapper<Lein>
    {
    }
}
