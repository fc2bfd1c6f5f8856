/*
 * Matches a despatch advice against existing orders and writes running numbers into its positions,
 * reporting problems through the returned error object instead of throwing. ErmittelDaten stores
 * the inputs in fields, resets the errors, creates a fresh order finder, then searches by supplier
 * order number and after that by dealer order number. Lego suppliers get their own branch that
 * also passes position keys. Each successful lookup leaves the order in a shared field that the
 * running-number step reads right after, so lookup and entry must stay paired. Because all
 * per-call state lives in fields, calls on one instance must not overlap.
 */
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Fabriken;
using Implementationen.EDI.Edifact;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public class DesAdvAuftragsdatenErmittler : IDesAdvAuftragsdatenErmittler
    {
        /// <summary>
        /// Factory used on every ErmittelDaten call to create a new order finder, so no finder
        /// state carries over between calls.
        /// </summary>
        private readonly IFabrik _EdiFabrik;

        private readonly ILaufendeNummerErmittlerDesAdv _LaufendeNummerErmittlerDesAdv;
        private readonly ILegoAuftragsnummerWandler _LegoAuftragsnummerWandler;
        /// <summary>
        /// The fields from here down are per-call state, overwritten by each ErmittelDaten call.
        /// </summary>
        private FehlerObjekt _Fehler;
        private DespatchAdvice _DesAdv;
        private ServerParameter _ServerParameter;
        private Auftragsdaten _Auftragsdaten;
        private IAuftragsErmittler _AuftragsErmittler;
        private IList<Fili> _FiliListe;


        /// <summary>
        /// Production wiring: the shared factory plus concrete helpers. The second constructor lets
        /// tests inject substitutes.
        /// </summary>
        public DesAdvAuftragsdatenErmittler()
            : this(
                EdiFabrik.Invoke(), new LaufendeNummerErmittlerDesAdv(),
                new LegoAuftragsnummerWandler())
        {
        }

        public DesAdvAuftragsdatenErmittler(IFabrik fabrik, ILaufendeNummerErmittlerDesAdv laufendeNummerErmittlerDesAdv,
            ILegoAuftragsnummerWandler legoAuftragsnummerWandler)
        {
            _EdiFabrik = fabrik;
            _LaufendeNummerErmittlerDesAdv = laufendeNummerErmittlerDesAdv;
            _LegoAuftragsnummerWandler = legoAuftragsnummerWandler;
        }

        /// <summary>
        /// The steps run in a fixed order: the error object and the order finder must exist before
        /// any search runs. If neither the header nor any position carries an order number, only a
        /// warning is logged and an empty error object is returned.
        /// </summary>
        public FehlerObjekt ErmittelDaten(ServerParameter serverParameter, DespatchAdvice desAdv, IList<Fili> filiListe)
        {
            _UebernehmeParameter(serverParameter, desAdv, filiListe);
            _Initialisiere();
            _UeberarbeiteDesAdv();
            return _Fehler;
        }

        private void _UebernehmeParameter(ServerParameter serverParameter, DespatchAdvice desAdv, IList<Fili> filiListe)
        {
            _ServerParameter = serverParameter;
            _DesAdv = desAdv;
            _FiliListe = filiListe;
        }

        private void _Initialisiere()
        {
            _Fehler = new FehlerObjekt();

            // Created as the DesAdv-specific finder but held through the general interface. Its
            // Auftrag property is read after each lookup.
            _AuftragsErmittler = _EdiFabrik.Erzeuge<IDesAdvAuftragsErmittler>();

            // Both helpers are prepared once per run, before any lookup or running-number entry
            // uses them.
            _LegoAuftragsnummerWandler.Initialisiere(null);
            _LaufendeNummerErmittlerDesAdv.InitialisiereVerarbeiteteDisposListe();
        }

        private void _UeberarbeiteDesAdv()
        {
            // This early return also skips the completeness check, so a despatch advice without
            // any order numbers yields no errors even though no position got an order number.
            if (_SindKeineAuftragsnummernEingetragen())
            {
                _ErzeugeLogEintrag();
                return;
            }
            // The supplier pass runs first. The dealer pass only considers positions whose
            // dadp_bestnr still has no value, so positions filled here are not searched again.
            _SucheAuftragUeberLieferantenAuftragsnummer();

            _SucheAuftragUeberHaendlerAuftragsnummer();

            _PrüfeAufFehlendeAuftragsdaten();
        }

        private void _ErzeugeLogEintrag()
        {
            LogSchreiber.SchreibeLogEintrag(LogLevel.Warning,
                string.Format("Im DesAdv {0} sind keine Auftragsnummern enthalten.", _DesAdv.Kopf.dadk_dateiname),
                _ServerParameter.UserId, "IPOS");
        }


        private void _PrüfeAufFehlendeAuftragsdaten()
        {
            if (_SindKeineAuftragsnummernEingetragen())
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Warning,
                    string.Format("Im DesAdv {0} sind keine Auftragsnummern enthalten.", _DesAdv.Kopf.dadk_dateiname),
                    _ServerParameter.UserId, "IPOS");
            }
            // Positions with a missing or non-positive dadp_bestnr add one single error in total,
            // however many positions are affected.
            if (_DesAdv.Positionen.Any(p => !p.dadp_bestnr.HasValue || p.dadp_bestnr <= 0))
            {
                _Fehler.Add("Die Auftragsdaten sind unvollständig");
            }
        }

        /// <summary>
        /// True only when both header numbers and both numbers of every position are null or
        /// whitespace. With no positions, All is true, so the header alone decides.
        /// </summary>
        private bool _SindKeineAuftragsnummernEingetragen()
        {
            return (string.IsNullOrWhiteSpace(_DesAdv.Kopf.dadk_auftragsnummer_kunde)
                    && string.IsNullOrWhiteSpace(_DesAdv.Kopf.dadk_auftragsnummer_lieferant)
                    && _DesAdv.Positionen.All(p => string.IsNullOrWhiteSpace(p.dadp_auftragsnummer_lieferant))
                    && _DesAdv.Positionen.All(p => string.IsNullOrWhiteSpace(p.dadp_auftragsnummer_kunde)));
        }

        private void _SucheAuftragUeberLieferantenAuftragsnummer()
        {
            // The Lego decision depends only on the supplier GLN from the header.
            if (_LegoAuftragsnummerWandler.IstLegoLieferant(_ServerParameter, _DesAdv.Kopf.dadk_gln_lieferant))
            {
                _SucheAuftragUeberLieferantenAuftragsnummerFuerLegoLieferanten();
                return;
            }

            // Anonymous types compare by value, so Distinct collapses positions with the same
            // pair; ten positions sharing one pair cause one lookup.
            var auftragsnummern = _DesAdv
                                .Positionen.Select(
                                    x =>
                                        new
                                        {
                                            lief = x.dadp_auftragsnummer_lieferant,
                                            haendler = x.dadp_auftragsnummer_kunde
                                        })
                                .Distinct().ToList();

            foreach (var nummer in auftragsnummern)
            {
                // The header number is used only when the position value is null. An empty string
                // does not fall back and is then skipped by the whitespace check.
                var auftragsnummerLieferant = nummer.lief ?? _DesAdv.Kopf.dadk_auftragsnummer_lieferant;
                if (string.IsNullOrWhiteSpace(auftragsnummerLieferant))
                {
                    continue;
                }
                // The dealer number is passed as is and may be null. Running numbers are entered
                // only when an order with positions was found.
                if (_ErmittleAuftragsdatenFuer(auftragsnummerLieferant, nummer.haendler, null, null))
                {
                    _TrageLaufendeNummerEin(nummer.haendler, auftragsnummerLieferant);
                }
            }
        }

        private void _SucheAuftragUeberLieferantenAuftragsnummerFuerLegoLieferanten()
        {
            // Including the position keys makes each distinct combination of numbers and keys its
            // own lookup, so positions with different keys are looked up separately even when
            // their numbers match.
            var auftragsnummern = _DesAdv
                                .Positionen.Select(
                                    x =>
                                        new
                                        {
                                            lief = x.dadp_auftragsnummer_lieferant,
                                            haendler = x.dadp_auftragsnummer_kunde,
                                            keyDadk = x.dadp_key_dadk,
                                            keyDadp = x.dadp_key_dadp
                                        })
                                .Distinct().ToList();

            foreach (var nummer in auftragsnummern)
            {
                var auftragsnummerLieferant = nummer.lief ?? _DesAdv.Kopf.dadk_auftragsnummer_lieferant;
                if (string.IsNullOrWhiteSpace(auftragsnummerLieferant))
                {
                    continue;
                }
                if (_ErmittleAuftragsdatenFuer(auftragsnummerLieferant, nummer.haendler, nummer.keyDadk, nummer.keyDadp))
                {
                    _TrageLaufendeNummerEin(nummer.haendler, auftragsnummerLieferant);
                }
            }
        }

        private void _SucheAuftragUeberHaendlerAuftragsnummer()
        {
            if (_LegoAuftragsnummerWandler.IstLegoLieferant(_ServerParameter, _DesAdv.Kopf.dadk_gln_lieferant))
            {
                _SucheAuftragUeberHaendlerAuftragsnummerFuerLegoLieferanten();
                return;
            }
            // Only positions the supplier pass left without an order number take part in this
            // pass.
            var auftragsnummern = _DesAdv.Positionen
                                        .Where(p => !p.dadp_bestnr.HasValue)
                                        .Select(
                                            x =>
                                                new {lief = x.dadp_auftragsnummer_lieferant, haendler = x.dadp_auftragsnummer_kunde})
                                        .Distinct().ToList();

            foreach (var nummer in auftragsnummern)
            {
                // Falls back to the header customer number only when the position value is null.
                var auftragsnummerHaendler = nummer.haendler ?? _DesAdv.Kopf.dadk_auftragsnummer_kunde;
                if (string.IsNullOrWhiteSpace(auftragsnummerHaendler))
                {
                    continue;
                }
                // The supplier number is null here, so the order is found by dealer number alone,
                // and running numbers are entered without a supplier number.
                if (_ErmittleAuftragsdatenFuer(null, auftragsnummerHaendler, null, null))
                {
                    _TrageLaufendeNummerEin(auftragsnummerHaendler, null);
                }
            }
        }

        private void _SucheAuftragUeberHaendlerAuftragsnummerFuerLegoLieferanten()
        {
            var auftragsnummern = _DesAdv.Positionen
                                         .Where(p => !p.dadp_bestnr.HasValue)
                                         .Select(
                                             x =>
                                                 new
                                                 {
                                                     lief = x.dadp_auftragsnummer_lieferant,
                                                     haendler = x.dadp_auftragsnummer_kunde,
                                                     keyDadk = x.dadp_key_dadk,
                                                     keydadp = x.dadp_key_dadp
                                                 })
                                         .Distinct().ToList();

            foreach (var nummer in auftragsnummern)
            {
                var auftragsnummerHaendler = nummer.haendler ?? _DesAdv.Kopf.dadk_auftragsnummer_kunde;
                if (string.IsNullOrWhiteSpace(auftragsnummerHaendler))
                {
                    continue;
                }
                if (_ErmittleAuftragsdatenFuer(null, auftragsnummerHaendler, nummer.keyDadk, nummer.keydadp))
                {
                    _TrageLaufendeNummerEin(auftragsnummerHaendler, null);
                }
            }
        }

        /// <summary>
        /// Clearing _Auftragsdaten first makes the field reflect only this lookup. Errors from
        /// every lookup are collected, and a failure does not stop the remaining lookups. Returns
        /// true only when there are no errors and the order has at least one position.
        /// </summary>
        private bool _ErmittleAuftragsdatenFuer(string auftragsnummerLieferant, string auftragsnummerHaendler, int? keyDadk, int? keydadp)
        {
            _Auftragsdaten = null;
            var antwort = _AuftragsErmittler.ErmittleAuftragsdatenOhneAuftragsNeuanlage(_ServerParameter,
                                                                                        auftragsnummerHaendler,
                                                                                        auftragsnummerLieferant,
                                                                                        _DesAdv.Kopf.dadk_gln_lieferant, keyDadk, keydadp);
            _Fehler.AddRange(antwort);
            if (antwort.HatFehler())
            {
                return false;
            }
            // Auftrag is read after the call, so it must be the result of the lookup just made.
            _Auftragsdaten = _AuftragsErmittler.Auftrag;

            return _Auftragsdaten != null && _Auftragsdaten.Positionen != null && _Auftragsdaten.Positionen.Any();
        }

        /// <summary>
        /// Also requires at least one Groessen entry. Otherwise nothing is entered and no error is
        /// added.
        /// </summary>
        private void _TrageLaufendeNummerEin(string kundenauftragsnummer, string lieferantenauftragsnummer)
        {
            if (_SindAuftragsdatenUnvollstaendig())
            {
                return;
            }

            // Errors from the running-number entry are added to the same error object as the
            // lookup errors.
            _Fehler.AddRange(_LaufendeNummerErmittlerDesAdv.TrageLaufendeNummernEin(_DesAdv, _Auftragsdaten, kundenauftragsnummer, lieferantenauftragsnummer, _FiliListe));
        }

        private bool _SindAuftragsdatenUnvollstaendig()
        {
            return _Auftragsdaten == null || _Auftragsdaten.Groessen == null || !_Auftragsdaten.Groessen.Any();
        }
    }

}
