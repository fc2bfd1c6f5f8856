/*
 * Builds a Dadk record from server parameters, a BteDesAdv and its file name.
 */
using ElvoNex.Implementationen.Edifact.Import.BTE;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv.BTE
{
    public interface IBteDadkErzeuger
    {
        Dadk Erzeuge(ServerParameter parameter, BteDesAdv desAdv, string dateiname);
    }
}
