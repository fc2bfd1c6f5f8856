/*
 * Enters running numbers for a DespatchAdvice from Auftragsdaten, customer and supplier order
 * numbers and a Fili list. A separate parameterless method initialises the list of processed
 * dispos.
 */
using GlobaleDefinitionen;
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public interface ILaufendeNummerErmittlerDesAdv
    {
        void InitialisiereVerarbeiteteDisposListe();
        FehlerObjekt TrageLaufendeNummernEin(DespatchAdvice desAdv, Auftragsdaten auftragsdaten, string kundenauftragsnummer, string lieferantenauftragsnummer, IList<Fili> filiListe);
    }
}
