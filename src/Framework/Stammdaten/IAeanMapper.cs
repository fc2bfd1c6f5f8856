/*
 * Mapper contract for Aean that adds nothing to IDatenMapper.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IAeanMapper : IDatenMapper<Aean>
    {
    }
}
