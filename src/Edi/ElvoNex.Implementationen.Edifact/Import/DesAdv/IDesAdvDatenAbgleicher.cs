/*
 * Reconciles a DespatchAdvice against a Fili list and reports the outcome as a FehlerObjekt.
 */
using GlobaleDefinitionen;
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public interface IDesAdvDatenAbgleicher
    {
        FehlerObjekt GleicheAb(ServerParameter parameter, DespatchAdvice desAdv, IList<Fili> filiListe);
    }
}
