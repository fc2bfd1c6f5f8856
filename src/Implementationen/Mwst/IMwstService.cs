/*
 * Declares a single lookup yielding a Mwst from server parameters and mwkzTyp.
 */
using GlobaleDefinitionen;

namespace Implementationen
{
    public interface IMwstService
    {
        Mwst HoleFuerMandantUndMwkzTyp(ServerParameter serverParameter, byte mwkzTyp);
    }
}
