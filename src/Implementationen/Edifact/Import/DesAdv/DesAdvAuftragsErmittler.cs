/*
 * Finds the existing order that a dispatch advice refers to, without creating or changing orders:
 * the two write operations throw NotSupportedException, and IstAuftragNeu is always false.
 * InitialisiereAuftragsErmittler hands one database access to every service, the lein mapper and
 * the number converter. The lookup resolves the supplier by GLN and then searches the head by the
 * supplier order number, as given and then via EntferneFuehrendeNullen. If that fails, it searches
 * by the retailer order number. On a match it fills Auftrag with the head, positions, sizes and
 * splitting flag. Finding no order is not an error: Auftrag stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using GlobaleDefinitionen.Fabriken;
using Implementationen;
using Implementationen.EDI.Edifact;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public class DesAdvAuftragsErmittler : IDesAdvAuftragsErmittler
    {
        private readonly ILiefService _LiefService;
        private readonly ILeinMapper _LeinMapper;
        private readonly IBkopService _BkopService;
        private readonly IBparService _BparService;
        private readonly IBpagService _BpagService;
        private readonly ILegoAuftragsnummerWandler _LegoAuftragsnummerWandler;

        /// <summary>
        /// Default wiring: the supplier service and lein mapper are created directly, and the three
        /// order services come from ArtikelverwaltungFabrik.
        /// </summary>
        public DesAdvAuftragsErmittler()
            : this(new LiefImplementation(), new LeinMapper(),
                ArtikelverwaltungFabrik.Invoke().Erzeuge<IBkopService>(),
                ArtikelverwaltungFabrik.Invoke().Erzeuge<IBparService>(),
                ArtikelverwaltungFabrik.Invoke().Erzeuge<IBpagService>(),
                new LegoAuftragsnummerWandler())
        {
        }

        public DesAdvAuftragsErmittler(ILiefService liefService, ILeinMapper leinMapper, IBkopService bkopService, IBparService bparService,
            IBpagService bpagService, ILegoAuftragsnummerWandler legoAuftragsnummerWandler)
        {
            _LiefService = liefService;
            _LeinMapper = leinMapper;
            _BkopService = bkopService;
            _BparService = bparService;
            _BpagService = bpagService;
            _LegoAuftragsnummerWandler = legoAuftragsnummerWandler;
        }

        public Auftragsdaten Auftrag { get; private set; }

        public bool IstAuftragNeu
        {
            get { return false; }
        }

        /// <summary>
        /// Every collaborator receives the same dbZugriff, so all lookups of one run go through one
        /// database access.
        /// </summary>
        public void InitialisiereAuftragsErmittler(IDbZugriff dbZugriff)
        {
            _LiefService.InitialisiereImplementation(dbZugriff);
            _LeinMapper.InitialisiereMapper(dbZugriff);
            _BkopService.InitialisiereImplementation(dbZugriff);
            _BparService.InitialisiereImplementation(dbZugriff);
            _BpagService.InitialisiereImplementation(dbZugriff);
            _LegoAuftragsnummerWandler.Initialisiere(dbZugriff);
        }

        public void AktualisiereAuftrag(ServerParameter serverParameter, Ordk ordk, string hinweis)
        {
            throw new NotSupportedException("Der DesAdv-Abgleich ändert keine Aufträge.");
        }

        public FehlerObjekt ErmittleAuftragsdaten(ServerParameter serverParameter, string auftragsnummerHaendler, string auftragsnummerLieferant, string glnLieferant, int? keyVert)
        {
            throw new NotSupportedException("Der DesAdv-Abgleich legt keine Aufträge an.");
        }

        public FehlerObjekt ErmittleAuftragsdatenOhneAuftragsNeuanlage(ServerParameter serverParameter, string auftragsnummerHaendler, string auftragsnummerLieferant, string glnLieferant, int? keyDadk, int? keyDadp)
        {
            // Reset at the start so that a failed or unsuccessful search does not leave the order
            // of an earlier call in Auftrag.
            Auftrag = null;
            var lief = _LiefService.HoleEindeutigenLieferantFuerIln(serverParameter, glnLieferant);
            // A null result from the lookup becomes a "no supplier" error. Several suppliers
            // produce the lookup's own error.
            var fehler = _PruefeLieferant(glnLieferant, lief);
            if (fehler.HatFehler())
            {
                return fehler;
            }

            var keyLief = lief.Inhalt.lief_key_lief;
            // The supplier order number is tried first. Only when it yields no head is the
            // retailer number used.
            var kopf = _SucheKopfUeberLieferantenAuftragsnummer(serverParameter, keyLief, auftragsnummerLieferant)
                       ?? _SucheKopfUeberHaendlerAuftragsnummer(serverParameter, keyLief, glnLieferant, auftragsnummerHaendler);
            if (kopf == null)
            {
                // No matching head: the supplier check result is returned as the outcome, and
                // Auftrag stays null.
                return fehler;
            }

            var lein = _HoleLein(serverParameter, keyLief);
            Auftrag = new Auftragsdaten
            {
                Kopf = kopf,
                Positionen = _BparService.HoleAlleFuerFilter(serverParameter, _FilterFuer("bpar_bestnr", kopf.bkop_bestnr)),
                Groessen = _BpagService.HoleAlleFuerFilter(serverParameter, _FilterFuer("bpag_bestnr", kopf.bkop_bestnr)),
                IstAuftragsSplitting = lein != null && lein.lein_auftragssplitting,
                LieferantenAuftragsNr = auftragsnummerLieferant
            };
            return fehler;
        }

        public Lein HoleLein(ServerParameter serverParameter, string ordkGlnLieferant)
        {
            var lief = _LiefService.HoleEindeutigenLieferantFuerIln(serverParameter, ordkGlnLieferant);
            // If the supplier is missing or not unique, key 0 is used, so only the general lein
            // row can match.
            return _HoleLein(serverParameter, lief != null && lief.Erfolgreich() ? lief.Inhalt.lief_key_lief : 0);
        }

        public FehlerObjekt PruefeLieferantenGln(ServerParameter serverParameter, string gln)
        {
            return _PruefeLieferant(gln, _LiefService.HoleEindeutigenLieferantFuerIln(serverParameter, gln));
        }

        private FehlerObjekt _PruefeLieferant(string gln, Ergebnis<Lief> lief)
        {
            // Null means no supplier was found. Otherwise the lookup's Fehler is passed on
            // unchanged, including for a unique match.
            return lief == null ? new FehlerObjekt($"Für die GLN '{gln}' wurde kein Lieferant gefunden.") : lief.Fehler;
        }

        private Lein _HoleLein(ServerParameter serverParameter, int keyLief)
        {
            // SelectIn with "key,0" fetches the supplier's own row and the general row with key 0.
            // Sorting in descending order prefers the supplier row. Example: keyLief 42 gives
            // "42,0" and returns row 42 if it exists, otherwise row 0.
            var filter = new List<Filterkriterium> { Filterkriterium.FilterkriteriumFuer(Filtertyp.Normal, Operator.SelectIn, "lein_key_lief", keyLief + ",0") };
            return _LeinMapper.HoleAlleFuerFilter(serverParameter, filter).OrderByDescending(l => l.lein_key_lief).FirstOrDefault();
        }

        private Bkop _SucheKopfUeberLieferantenAuftragsnummer(ServerParameter serverParameter, int keyLief, string auftragsnummerLieferant)
        {
            if (string.IsNullOrWhiteSpace(auftragsnummerLieferant))
            {
                // A blank supplier number returns null, so the caller falls back to the retailer
                // number.
                return null;
            }

            return _HoleKopf(serverParameter, keyLief, "bkop_auftrag_lief", auftragsnummerLieferant)
                   ?? _HoleKopf(serverParameter, keyLief, "bkop_auftrag_lief", auftragsnummerLieferant.EntferneFuehrendeNullen());
        }

        private Bkop _SucheKopfUeberHaendlerAuftragsnummer(ServerParameter serverParameter, int keyLief, string glnLieferant, string auftragsnummerHaendler)
        {
            if (string.IsNullOrWhiteSpace(auftragsnummerHaendler))
            {
                // A blank retailer number cannot be searched, so no head is found.
                return null;
            }

            // Numbers for suppliers recognised by IstLegoLieferant are converted by the converter
            // first. Numbers for all other suppliers are used unchanged.
            var auftragsnummer = _LegoAuftragsnummerWandler.IstLegoLieferant(serverParameter, glnLieferant)
                ? _LegoAuftragsnummerWandler.WandleAuftragsnummerFuer(auftragsnummerHaendler)
                : auftragsnummerHaendler;
            // A leading splitting prefix from Konstanten is removed before the lookup.
            if (auftragsnummer.StartsWith(Konstanten.PraefixAuftragssplitting))
            {
                auftragsnummer = auftragsnummer.Substring(Konstanten.PraefixAuftragssplitting.Length);
            }

            // Only the part before the first "#" is compared. For example, "A123#2" looks up
            // "A123", and a number without "#" is used whole.
            return _HoleKopf(serverParameter, keyLief, "bkop_auftragsnr", auftragsnummer.Split('#')[0]);
        }

        private Bkop _HoleKopf(ServerParameter serverParameter, int keyLief, string feld, string auftragsnummer)
        {
            var filter = _FilterFuer(feld, auftragsnummer);
            // Each head search is also restricted to the supplier's key, so equal order numbers of
            // different suppliers do not mix. The first match is taken.
            filter.Add(Filterkriterium.FilterkriteriumFuer(Filtertyp.Normal, Operator.Gleich, "bkop_key_lief", keyLief));
            return _BkopService.HoleAlleFuerFilter(serverParameter, filter).FirstOrDefault();
        }

        /// <summary>
        /// Returns a new list on each call, so _HoleKopf can add its supplier criterion without
        /// affecting other filters.
        /// </summary>
        private List<Filterkriterium> _FilterFuer(string feld, object wert)
        {
            return new List<Filterkriterium> { Filterkriterium.FilterkriteriumFuer(Filtertyp.Normal, Operator.Gleich, feld, wert) };
        }
    }
}
