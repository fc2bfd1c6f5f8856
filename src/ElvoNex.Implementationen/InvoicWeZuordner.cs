/*
 * Matches invoice positions to goods-receipt positions and stores each match as a Wezi row. Both
 * WeiseZu overloads clear the collected list and load InvoiceWeZuordnung rows, either all rows or
 * those filtered per invoice key pair. Consecutive rows with the same ivod/ivok/ivop key triple
 * count as one invoice position, whose open quantity is handed out over its receipt rows in row
 * order. A receipt row never gets more than its open quantity across all positions of the call.
 * When option 1317 is 2, matching Akek rows raise the net price used for the premium amount.
 * _Speichere then saves the list and refreshes the Ivop and Ivok status.
 */
namespace ElvoNex.Implementationen
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ElvoNex.Datenzugriff;
    using ElvoNex.Tools;
    
    using global::GlobaleDefinitionen;
    
    using global::Implementationen;

    public class InvoicWeZuordner : IInvoicWeZuordner
    {
        private readonly IWeziService _WeziService;
        private readonly IInvoiceWeZuordnungMapper _InvoiceWeZuordnungMapper;
        private readonly IIvopService _IvopService;
        private readonly IIvokService _IvokService;
        private readonly IAkekService _AkekService;
        private readonly IOptiService _OptiService;
        /// <summary>
        /// Key triple of the invoice position being processed and its quantity still to assign;
        /// _InitialisiereVergleichsSchluessel resets them together.
        /// </summary>
        private int _KeyIvod;
        private short _KeyIvok;
        private short _KeyIvop;
        private int _ReMenge;
        /// <summary>
        /// Collects the rows of all key pairs in one WeiseZu call, so the per-receipt-row quantity
        /// check in _ErstelleZuordnung spans all of them.
        /// </summary>
        private List<Wezi> _WeziListe;

        public InvoicWeZuordner()
            : this(new WeziImplementation(),
                   new InvoiceWeZuordnungMapper(),
                   new IvopImplementation(),
                   new IvokImplementation(),
                   new AkekImplementation(),
                   new OptiImplementation())
        {
        }

        public InvoicWeZuordner(IWeziService weziService,
            IInvoiceWeZuordnungMapper invoiceWeZuordnungMapper,
            IIvopService ivopService,
            IIvokService ivokService,
            IAkekService akekService,
            IOptiService optiService)
        {
            _WeziService = weziService;
            _InvoiceWeZuordnungMapper = invoiceWeZuordnungMapper;
            _IvopService = ivopService;
            _IvokService = ivokService;
            _AkekService = akekService;
            _OptiService = optiService;
        }

        public FehlerObjekt WeiseZu(ServerParameter serverParameter)
        {
            // Starting with a new list keeps rows from an earlier call on the same instance from
            // being saved again.
            _InitialisiereWeziListe();
            var invoiceWeZuordnungen = _InvoiceWeZuordnungMapper.HoleAlle(serverParameter);
            _ErzeugeWezi(serverParameter, invoiceWeZuordnungen);
            return _Speichere(serverParameter);
        }

        private void _InitialisiereWeziListe()
        {
            _WeziListe = new List<Wezi>();
        }

        public FehlerObjekt WeiseZu(ServerParameter serverParameter,
            IList<InvRechnungsSchluesseln> rechnungsSchluesseln)
        {
            _InitialisiereWeziListe();
            // Rows are collected for every key pair first and saved together once at the end.
            foreach (var schluessel in rechnungsSchluesseln)
            {
                _ErzeugeWezi(serverParameter, schluessel);
            }

            return _Speichere(serverParameter);
        }

        private void _ErzeugeWezi(ServerParameter serverParameter, InvRechnungsSchluesseln schluessel)
        {
            var invoiceWeZuordnungen = _InvoiceWeZuordnungMapper.HoleAlleFuerFilter(serverParameter, _ErstelleFilter(schluessel));
           _ErzeugeWezi(serverParameter, invoiceWeZuordnungen);
        }

        private IList<Filterkriterium> _ErstelleFilter(InvRechnungsSchluesseln schluessel)
        {
            // Filters the ivok key fields on the ivod and ivok values of one schluessel, each with
            // Gleich.
            return new List<Filterkriterium>
                            {
                                Filterkriterium.FilterkriteriumFuer(
                                                            Filtertyp.FELD,
                                                            Operator.Gleich,
                                                            "ivok_key_ivod",
                                                            schluessel.KeyIvod),

                                Filterkriterium.FilterkriteriumFuer(
                                                            Filtertyp.FELD,
                                                            Operator.Gleich,
                                                            "ivok_key_ivok",
                                                            schluessel.KeyIvok)
                            };
        }

        private void _ErzeugeWezi(ServerParameter serverParameter, IList<InvoiceWeZuordnung> invoiceWeZuordnungen)
        {
            if (!_SindDieZuordnungenGueltig(invoiceWeZuordnungen))
            {
                return;
            }

            // Resets the comparison keys and quantity, so the key triple of the first row is
            // compared against zeros.
            _InitialisiereVergleichsSchluessel(0, 0, 0, 0);
            // Loads Akek rows once for all KeyAkez values of the rows; each row's matching subset
            // is then filtered in memory.
            var anreizpraemien = _AkekService.HoleFuerZuordnungen(serverParameter, invoiceWeZuordnungen.Select(w => w.KeyAkez).ToList());

            foreach (var wez in invoiceWeZuordnungen)
            {
                var rabatte = _ErmittleAnreizpraemienFuerZuordnung(anreizpraemien, wez);
                if (_IstNeuePosition(wez))
                {
                    _InitialisiereVergleichsSchluessel(wez.KeyIvod, wez.KeyIvok, wez.KeyIvop, wez.ReMengeOffen);
                }

                // Once a position's quantity is used up, or it started at zero or below, its
                // remaining rows are skipped until the key triple changes.
                if (_ReMenge <= 0)
                {
                    continue;
                }

                _ErstelleZuordnung(serverParameter, wez, rabatte);
            }
        }

        private IList<Akek> _ErmittleAnreizpraemienFuerZuordnung(IEnumerable<Akek> anreizpraemien, InvoiceWeZuordnung zuordnung)
        {
            if (anreizpraemien == null || zuordnung == null)
            {
                return new List<Akek>();
            }

            // Keeps undeleted Akek rows for the row's supplier whose branch matches or is null and
            // whose from/to dates enclose the receipt date, with a null end date meaning
            // open-ended; beig and warengrp must match, or be null on the Akek side or empty on
            // the row side, and the season must match or be null.
            var gueltigeAnreizpraemien = anreizpraemien.Where(x => x.akek_deldat == null
                                                                    && x.akek_key_lief == zuordnung.KeyLief
                                                                    && (x.akek_key_fili == zuordnung.KeyFili || x.akek_key_fili == null)
                                                                    && x.akek_datum_von <= zuordnung.Wareneingangsdatum
                                                                    && (x.akek_datum_bis >= zuordnung.Wareneingangsdatum || x.akek_datum_bis == null)
                                                                    && (x.akek_beig == zuordnung.WkopBeig || x.akek_beig == null || string.IsNullOrEmpty(zuordnung.WkopBeig))
                                                                    && (x.akek_warengrp == zuordnung.AgruWarengrp || x.akek_warengrp == null || string.IsNullOrEmpty(zuordnung.AgruWarengrp))
                                                                    && (x.akek_key_sais == zuordnung.AgruKeySaison || x.akek_key_sais == null));


            return gueltigeAnreizpraemien.ToList();
        }

        private bool _SindDieZuordnungenGueltig(IEnumerable<InvoiceWeZuordnung> invoiceWeZuordnungen)
        {
            return invoiceWeZuordnungen != null && invoiceWeZuordnungen.Any();
        }

        private bool _IstNeuePosition(InvoiceWeZuordnung wez)
        {
            return wez.KeyIvod != _KeyIvod
                   || wez.KeyIvok != _KeyIvok
                   || wez.KeyIvop != _KeyIvop;
        }

        private void _InitialisiereVergleichsSchluessel(int keyIvod, short keyIvok, short keyIvop, int menge)
        {
            _KeyIvod = keyIvod;
            _KeyIvok = keyIvok;
            _KeyIvop = keyIvop;
            _ReMenge = menge;
        }

        private void _ErstelleZuordnung(ServerParameter serverParameter, InvoiceWeZuordnung wez, IList<Akek> rabatte)
        {
            // Sums what this call has already assigned to the same receipt row, so a receipt row
            // shared by several invoice positions is not over-assigned.
            var bereitsZugeordneteMenge =
                _WeziListe.Where(x => x.wezi_key_wpag == wez.KeyWpag)
                          .Sum(y => y.wezi_menge);

            if (wez.WeMengeOffen - bereitsZugeordneteMenge <= 0)
            {
                return;
            }

            // Takes the smaller of what the invoice position still needs and what the receipt row
            // still has; e.g. need 10, open 6, already assigned 2 gives min(10, 4) = 4, leaving 6
            // to assign.
            var menge = Math.Min(_ReMenge, wez.WeMengeOffen - bereitsZugeordneteMenge);

            if (_ErweitertesRabattModellIstAktiv(serverParameter))
            {
                // Sets the value on the row itself, which _ErstelleZuordnungAus reads next; when
                // the model is inactive, the value delivered by the mapper is kept.
                wez.EkNettoWeMitAnreizpraemie = _ErmittleRabattwerte(rabatte, wez.EkBrutto, wez.EkNetto);
            }

            _WeziListe.Add(_ErstelleZuordnungAus(serverParameter, wez, menge));

            _ReMenge -= menge;
        }

        private bool _ErweitertesRabattModellIstAktiv(ServerParameter serverParameter)
        {
            // Reads option 1317 with default 1; only the value 2 enables the calculation.
            return _OptiService.HoleIntWertMitDefault(serverParameter, 1317, 1) == 2;
        }

        private Wezi _ErstelleZuordnungAus(ServerParameter serverParameter, InvoiceWeZuordnung wez, int menge)
        {
            return new Wezi
            {
                wezi_key_ivok = wez.KeyIvok,
                wezi_key_ivop = wez.KeyIvop,
                wezi_key_ivod = wez.KeyIvod,
                wezi_key_wkop = wez.KeyWkop,
                wezi_key_wpar = wez.KeyWpar,
                wezi_key_wpag = wez.KeyWpag,
                wezi_ek_brutto = wez.EkBrutto,
                wezi_ek_netto = wez.EkNetto,
                wezi_menge = menge,
                wezi_rechnungsdatum = wez.Rechnungsdatum,
                wezi_rechnungsnr_lief = wez.RechnungsnrLief,
                wezi_mandant = serverParameter.Mandant,
                wezi_anreizpraemie_betrag = wez.EkNettoWeMitAnreizpraemie == 0 ? 0
                                                : (wez.EkNettoWeMitAnreizpraemie - wez.EkNetto),
                wezi_editor = serverParameter.Editor,
                Status = ElementStatus.Neu,
            };
        }

        /// <summary>
        /// Walks the rebates in the given order: non-additive ones apply to the running reduced
        /// price, and additive ones to ekNettoZuVor, which holds the gross price throughout. Only
        /// rebates with key 11 add to the sum, which is added to the net price. E.g. gross 100 with
        /// two non-additive rebates of 10 and 5 percent, both key 11, gives 10 + 4.5 = 14.5, and a
        /// net of 80 becomes 94.5.
        /// </summary>
        private decimal _ErmittleRabattwerte(IEnumerable<Akek> rabatte, decimal ekBruttoWareneingang, decimal ekNettoWareneingang)
        {
            var ekNettoZuVor = ekBruttoWareneingang;
            decimal ekBruttoOderZuvor = ekBruttoWareneingang;
            var anreizpraemieSumme = 0.0m;
            decimal rabattBetrag;

            foreach (var rabatt in rabatte)
            {
                if (rabatt.akek_additiv)
                {
                    rabattBetrag = ekNettoZuVor * rabatt.akek_rabatt / 100;
                }
                else
                {
                    rabattBetrag = ekBruttoOderZuvor * rabatt.akek_rabatt / 100;
                }

                ekBruttoOderZuvor -= rabattBetrag;

                if (rabatt.akek_key_raba == 11)
                {
                    anreizpraemieSumme += rabattBetrag;
                }
            }

            return ekNettoWareneingang + anreizpraemieSumme;
        }

        private FehlerObjekt _Speichere(ServerParameter serverParameter)
        {
            FehlerObjekt fehler = new FehlerObjekt();
            // With no rows collected, nothing is saved and no status is updated; an empty error
            // object is returned.
            if (!_SindDieWeziListeGueltig())
            {
                return fehler;
            }

            try
            {
                // Runs in this order, and every step runs even when an earlier one returned
                // errors, because their errors are only appended.
                fehler.AddRange(_SpeichereWeziListe(serverParameter));
                fehler.AddRange(_AktualisiereIvopStatus(serverParameter));
                fehler.AddRange(_AktualisiereIvokStatus(serverParameter));
            }
            catch (Exception fehlerMeldung)
            {
                LogSchreiber.SchreibeException(fehlerMeldung, serverParameter.UserId, "InvoicWeZuordner_Speichere");
                // An exception in any step is logged, and the errors collected so far are replaced
                // by OperationNichtMoeglich.
                return new FehlerObjekt(FehlerNummer.OperationNichtMoeglich);
            }

            return fehler;
        }

        private bool _SindDieWeziListeGueltig()
        {
            return _WeziListe != null && _WeziListe.Any();
        }

        private FehlerObjekt _SpeichereWeziListe(ServerParameter parameter)
        {
            FehlerObjekt fehler = _WeziService.SpeichereListe(parameter, _WeziListe);
            // Errors are written to the log, and the object returned by the log helper is passed
            // on in place of the service's.
            if (fehler.HatFehler())
            {
                return LogSchreiber.SchreibeLogEintragUndGebeFehlerObjektZurueck(parameter, fehler);
            }

            return fehler;
        }

        private FehlerObjekt _AktualisiereIvopStatus(ServerParameter parameter)
        {
            FehlerObjekt fehler = _IvopService.AktualisiereStatus(parameter);
            if (fehler.HatFehler())
            {
                return LogSchreiber.SchreibeLogEintragUndGebeFehlerObjektZurueck(parameter, fehler);
            }

            return fehler;
        }

        private FehlerObjekt _AktualisiereIvokStatus(ServerParameter parameter)
        {
            FehlerObjekt fehler = _IvokService.AktualisiereStatus(parameter);
            if (fehler.HatFehler())
            {
                return LogSchreiber.SchreibeLogEintragUndGebeFehlerObjektZurueck(parameter, fehler);
            }

            return fehler;
        }
    }
}
