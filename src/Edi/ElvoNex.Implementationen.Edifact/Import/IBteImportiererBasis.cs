/*
 * Runs an import for the given server parameters and returns a string.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface IBteImportiererBasis
    {
        string Importiere(ServerParameter serverParameter);
    }
}
