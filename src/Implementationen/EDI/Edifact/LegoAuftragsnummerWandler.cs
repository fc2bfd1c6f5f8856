/*
 * Decides whether a supplier GLN is in a list configured through options, and rewrites order
 * numbers that carry an L suffix. The supplier list is loaded on the first IstLegoLieferant call
 * and then cached for the lifetime of the instance. WandleAuftragsnummerFuer works on the string
 * alone and does not consult that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen.Extensions;
using GlobaleDefinitionen;
using Implementationen;

namespace Implementationen.EDI.Edifact
{
    public class LegoAuftragsnummerWandler : ILegoAuftragsnummerWandler
    {
        private const string _OptiFilter = "621, 5008";
        private readonly GlobaleDefinitionen.IOptiService _OptiService;
        private List<string> _LegoLieferanten;

        public LegoAuftragsnummerWandler()
            : this(new global::Implementationen.OptiImplementation())
        {
        }

        public LegoAuftragsnummerWandler(GlobaleDefinitionen.IOptiService optiService)
        {
            _OptiService = optiService;
        }

        public void Initialisiere(IDbZugriff dbZugriff)
        {
            _OptiService.InitialisiereImplementation(dbZugriff);
        }

        /// <summary>
        /// Loads at most once per instance: once the list exists, even empty, it is not reloaded. A
        /// missing option, a zero value for option 5008, or an empty option 621 leaves the list
        /// empty, so no GLN matches.
        /// </summary>
        private void _LadeLegoLieferanten(ServerParameter serverParameter)
        {
            if (_LegoLieferanten != null)
            {
                return;
            }

            _LegoLieferanten = new List<string>();

            var optionen = _OptiService.HoleDefaultOptionenMitKeyListeFuer(serverParameter, _OptiFilter);

            if (optionen == null || !optionen.Any())
            {
                return;
            }

            var optiAktiv = optionen.FirstOrDefault(x => x.opti_option == 5008);

            if (optiAktiv == null || Convert.ToInt32(optiAktiv.opti_wert) == 0)
            {
                return;
            }

            var optiGlnListe = optionen.FirstOrDefault(x => x.opti_option == 621);

            if (optiGlnListe == null || string.IsNullOrWhiteSpace(optiGlnListe.opti_wert))
            {
                return;
            }

            // Drops empty entries, so "111;;222;" yields 111 and 222. Entries are not trimmed, so
            // " 222" would not match "222".
            var glnListe = optiGlnListe.opti_wert.Split(';');

            foreach (string s in glnListe.Where(gln => !string.IsNullOrEmpty(gln)))
            {
                _LegoLieferanten.Add(s);
            }
        }

        public bool IstLegoLieferant(ServerParameter serverParameter, string glnLieferant)
        {
            _LadeLegoLieferanten(serverParameter);
            return _IstLegolieferant(glnLieferant);
        }

        private bool _IstLegolieferant(string glnLieferant)
        {
            return _LegoLieferanten.Contains(glnLieferant);
        }

        public string WandleAuftragsnummerFuer(string auftragsnummer)
        {
            if (string.IsNullOrWhiteSpace(auftragsnummer))
            {
                return auftragsnummer;
            }

            if (!_IstLegoAuftragsnummer(auftragsnummer))
            {
                return auftragsnummer;
            }

            string gewandelteAuftragsnummer = _WandlePraefixFuerAuftragssplitting(auftragsnummer);
            // With either search text the cut happens at the last L, because a number ending in
            // L00 has its last L inside that L00.
            return _WandleAuftragsnummerFuer(gewandelteAuftragsnummer, gewandelteAuftragsnummer.EndsWith("L00") ? "L00" : "L");
        }

        private string _WandlePraefixFuerAuftragssplitting(string auftragsnummer)
        {
            if (!auftragsnummer.StartsWith(Konstanten.PraefixLegoAuftragssplitting))
            {
                return auftragsnummer;
            }

            return auftragsnummer.ErsetzenAb(0, Konstanten.PraefixAuftragssplitting);
        }

        private bool _IstLegoAuftragsnummer(string auftragsnummer)
        {
            // True whenever the number contains an L anywhere.
            return auftragsnummer.EndsWith("L00") || auftragsnummer.LastIndexOf("L", StringComparison.Ordinal) > -1;
        }

        private string _WandleAuftragsnummerFuer(string auftragsnummer, string suchtext)
        {
            var legoIndex = auftragsnummer.LastIndexOf(suchtext, StringComparison.Ordinal);

            if (legoIndex < 0)
            {
                return auftragsnummer;
            }

            // Takes everything after the found L: "4711L00" gives "00" and "4711L3" gives "3".
            var legoZusatz = auftragsnummer.Substring(legoIndex + 1, auftragsnummer.Length - (legoIndex + 1));

            if (string.IsNullOrWhiteSpace(legoZusatz))
            {
                return auftragsnummer;
            }

            int number;

            // A non-numeric tail, as in "4711LAB", leaves the number unchanged.
            if (!int.TryParse(legoZusatz, out number))
            {
                return auftragsnummer;
            }

            // A non-zero tail, as in "4711L3", goes to ErsetzenAb at the L's position with "#". A
            // zero tail, as in "4711L00" or "4711L0", is cut off entirely, giving "4711".
            if (number != 0)
            {
                return auftragsnummer.ErsetzenAb(legoIndex, "#" );
            }

            return auftragsnummer.Substring(0, legoIndex);
        }
    }
}
