/*
 * Runs the BTE ORDRSP import and returns a string.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public interface IBteOrdRspImportierer
    {
        string Importiere(ServerParameter serverParameter);
    }
}
