/*
 * Typed mapper contract for Agru that adds no members beyond IDatenMapper<Agru>.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IAgruMapper : IDatenMapper<Agru>
    {
    }
}
