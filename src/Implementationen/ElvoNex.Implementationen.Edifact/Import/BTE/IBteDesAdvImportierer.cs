/*
 * Runs the BTE DESADV import and returns a string.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public interface IBteDesAdvImportierer
    {
        string Importiere(ServerParameter serverParameter);
    }
}
