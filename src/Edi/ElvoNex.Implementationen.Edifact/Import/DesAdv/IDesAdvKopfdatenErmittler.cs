/*
 * Determines header data for one Dadk and returns a FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public interface IDesAdvKopfdatenErmittler
    {
        FehlerObjekt ErmittelDaten(ServerParameter serverParameter, Dadk dadk);
    }
}
