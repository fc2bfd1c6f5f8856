/*
 * Determines data for the Dadp positions of a Dadk header and reports the result as a
 * FehlerObjekt.
 */
using GlobaleDefinitionen;
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public interface IDesAdvPositionsdatenErmittler
    {
        FehlerObjekt ErmittelDaten(ServerParameter serverParameter, Dadk kopf, IList<Dadp> positionen);
    }
}
