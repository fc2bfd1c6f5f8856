/*
 * Matches an imported despatch advice against stored data in four steps. First comes a null check
 * of the message, its head and its positions, then the head, position and order data finders in
 * that order. Failed null checks and head errors stop the run. Position errors are only logged,
 * the order step still runs, and only its result is returned.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;
using ElvoNex;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public class DesAdvDatenAbgleicher : IDesAdvDatenAbgleicher
    {
        private readonly IDesAdvKopfdatenErmittler _DesAdvKopfdatenErmittler;
        private readonly IDesAdvPositionsdatenErmittler _DesAdvPositionsdatenErmittler;
        private readonly IDesAdvAuftragsdatenErmittler _DesAdvAuftragsdatenErmittler;

        /// <summary>
        /// Wires the default finder implementations; the other constructor lets other
        /// implementations be passed in.
        /// </summary>
        public DesAdvDatenAbgleicher() : 
            this(new DesAdvKopfdatenErmittler(), new DesAdvPositionsdatenErmittler(), new DesAdvAuftragsdatenErmittler() )
        {
            
        }

        public DesAdvDatenAbgleicher(IDesAdvKopfdatenErmittler desAdvKopfdatenErmittler, IDesAdvPositionsdatenErmittler desAdvPositionsdatenErmittler, IDesAdvAuftragsdatenErmittler desAdvAuftragsdatenErmittler)
        {
            _DesAdvKopfdatenErmittler = desAdvKopfdatenErmittler;
            _DesAdvPositionsdatenErmittler = desAdvPositionsdatenErmittler;
            _DesAdvAuftragsdatenErmittler = desAdvAuftragsdatenErmittler;
        }

        public FehlerObjekt GleicheAb(ServerParameter parameter, DespatchAdvice desAdv, IList<Fili> filiListe)
        {
            FehlerObjekt fehler = _PruefeDesAdv(desAdv);
            if (fehler.HatFehler()) { return fehler; }

            fehler = _DesAdvKopfdatenErmittler.ErmittelDaten(parameter, desAdv.Kopf);
            if (fehler.HatFehler()) { return fehler; }

            fehler = _DesAdvPositionsdatenErmittler.ErmittelDaten(parameter, desAdv.Kopf, desAdv.Positionen);
            // Position errors do not appear in the returned FehlerObjekt; the log entry is their
            // only trace.
            if (fehler.HatFehler()) 
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.FehlerHaeufig, fehler.ToString(), parameter.UserId, "DesAdvTaskAusfuehrer - DesAdvDatenAbgleicher");
            }

            return _DesAdvAuftragsdatenErmittler.ErmittelDaten(parameter, desAdv, filiListe);
        }

        private FehlerObjekt _PruefeDesAdv(DespatchAdvice desAdv)
        {
            FehlerObjekt fehler = new FehlerObjekt();
            // All three checks run, so several messages can be collected; the Kopf and Positionen
            // checks are skipped when desAdv is null.
            if (desAdv == null) { fehler.Add("DespatchAdvice ist null."); }
            if (desAdv != null && desAdv.Kopf == null) { fehler.Add("DespatchAdvice-Kopf ist null."); }
            if (desAdv != null && desAdv.Positionen == null) { fehler.Add("DespatchAdvice-Positionen sind null."); }
            return fehler;
        }


    }
}
