/*
 * Gathers order data for a DespatchAdvice against a Fili list and reports problems through the
 * returned FehlerObjekt.
 */
using GlobaleDefinitionen;
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public interface IDesAdvAuftragsdatenErmittler
    {
        FehlerObjekt ErmittelDaten(ServerParameter serverParameter, DespatchAdvice desAdv, IList<Fili> filiListe);
    }
}
