/*
 * Resolves a transfer path string for the given ServerParameter.
 */
using GlobaleDefinitionen;

namespace Implementationen
{
    public interface ITransferPfadErmittlerBasis
    {
        string ErmittleTransferPfad(ServerParameter serverParameter);
    }
}
