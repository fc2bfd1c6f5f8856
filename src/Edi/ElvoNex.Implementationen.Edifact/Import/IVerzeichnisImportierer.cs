/*
 * Imports files matching a pattern from Ordner under TransferPfad for a Tasks value.
 * ErmittleMeldungsText returns the resulting message text.
 */
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface IVerzeichnisImportierer
    {
        string Ordner { get; set; }
        string TransferPfad { get; set; }
        FehlerObjekt Importiere(ServerParameter serverParameter, string dateiMuster, Tasks task);
        string ErmittleMeldungsText();
    }
}
