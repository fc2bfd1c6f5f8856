/*
 * Fills the article keys (group, selection, position reference) of despatch-advice positions by
 * their EAN. ErmittelDaten validates the inputs and copies header values into fields. It then
 * looks up articles by EAN for each position that lacks a complete key set. If none is found, it
 * tries to take over a selection article, searching first by supplier GLN and then by manufacturer
 * GLN and preferring one deliverable on the delivery date, and looks the EAN up again. Failures
 * add an error message and set the position status to 0. Positions are changed in place.
 */
using GlobaleDefinitionen;
using GlobaleDefinitionen.Fabriken;
using Implementationen;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public class DesAdvPositionsdatenErmittler : IDesAdvPositionsdatenErmittler
    {
        private readonly IAeanService _AeanImplementation;
        private readonly IAuswahlArtikelService _AuswahlArtikelService;
        private ServerParameter _ServerParameter;
        /// <summary>
        /// Delivery date and the two GLNs are copied from the header by _PruefeParameter and drive
        /// the selection-article search.
        /// </summary>
        private DateTime? _Liefertermin;
        private string _LiefGln;
        private string _HerstGln;
        private IList<Dadp> _Positionen;
        private FehlerObjekt _Fehler;

        /// <summary>
        /// Production wiring: the AEAN implementation plus a selection-article service from the
        /// shared factory.
        /// </summary>
        public DesAdvPositionsdatenErmittler():this(new AeanImplementation(), EdiFabrik.Invoke().Erzeuge<IAuswahlArtikelService>())
        {
        }
        public DesAdvPositionsdatenErmittler(IAeanService aeanImplementation, IAuswahlArtikelService service)
        {
            _AeanImplementation = aeanImplementation;
            _AuswahlArtikelService = service;
        }

        /// <summary>
        /// Invalid arguments throw before any position is touched. Errors found while looking up
        /// articles are collected and returned instead.
        /// </summary>
        public FehlerObjekt ErmittelDaten(ServerParameter serverParameter, Dadk kopf, IList<Dadp> positionen)
        {
            _PruefeParameter(serverParameter, kopf, positionen);
            _Fehler = new FehlerObjekt();
            foreach (var position in _Positionen.Where(_ArtikelNochNichtEingetragen))
            {
                _ErmittelArtikel(position);
            }
            return _Fehler;
        }

        private bool _ArtikelNochNichtEingetragen(Dadp p)
        {
            // A position counts as done only when all three keys are above 0; for example agru 5,
            // aaus 0 and pos_ref 3 is processed again.
            return !(p.dadp_key_agru.HasValue && p.dadp_key_agru > 0 && p.dadp_key_aaus.HasValue && p.dadp_key_aaus > 0 && p.dadp_pos_ref.HasValue && p.dadp_pos_ref > 0);
        }

        private void _ErmittelArtikel(Dadp position)
        {
            if (string.IsNullOrWhiteSpace(position.dadp_ean))
            {
                _Fehler.Add("Keine Ean!");
                position.dadp_status = 0;
                return;
            }

            var artikel = _AeanImplementation.HoleAlleFuer(_ServerParameter, position.dadp_ean);
            if (artikel == null || !artikel.Any())
            {
                // Only one creation attempt is made, and the second lookup runs only if the
                // takeover reported no errors.
                bool erfolg = _LegeNeuenArtikelAn(position);
                if (erfolg)
                    artikel = _AeanImplementation.HoleAlleFuer(_ServerParameter, position.dadp_ean);
            }

            if (artikel == null || !artikel.Any())
            {
                _Fehler.Add(string.Format("Für die EAN '{0}' konnte kein Artikel gefunden werden.", position.dadp_ean));
                position.dadp_status = 0;
                return;
            }

            // If several articles share the EAN, the first one returned supplies all three keys.
            var ersterArtikel = artikel.First();
            position.dadp_key_agru = ersterArtikel.aean_key_agru;
            position.dadp_key_aaus = ersterArtikel.aean_key_aaus;
            position.dadp_pos_ref = ersterArtikel.aean_pos_ref;
        }

        private bool _LegeNeuenArtikelAn(Dadp position)
        {
            // The manufacturer GLN is tried only when the supplier GLN yields nothing, either
            // because it is empty or because no usable hit was found.
            AuswahlArtikel artikel = _LadeAuswahlArtikelFuer(_LiefGln, position.dadp_ean) ?? _LadeAuswahlArtikelFuer(_HerstGln, position.dadp_ean);
            if (artikel == null)
            {
                return false;
            }

            var antwort = _AuswahlArtikelService.UebernehmeArtikel(_ServerParameter, artikel);
            return !antwort.HatFehler();
        }

        private AuswahlArtikel _LadeAuswahlArtikelFuer(string gln, string ean)
        {
            if (string.IsNullOrEmpty(gln))
            {
                return null;
            }
            var parameter = _ErstelleParameterFuer(gln, ean);
            // The search filters on the GLN and on BestNr "EAN" plus the EAN, e.g. EAN 123 becomes
            // "EAN123".
            var antwort = _AuswahlArtikelService.GetArtikelAuswahlNachFilterUndSortierung(_ServerParameter, parameter, string.Empty);
            if (!_DieEanKonnteNichtZugewiesenWerden(antwort))
            {
                return _LadeAuswahlArtikelFuerLieferzeitraum(gln, antwort.Inhalt);
            }
            return null;
        }

        private AuswahlArtikel _LadeAuswahlArtikelFuerLieferzeitraum(string gln, IList<AuswahlArtikel> artikel)
        {
            List<AuswahlArtikel> artikelFuerGln = null;
            List<AuswahlArtikel> artikelFuerZeitraum = null;
            if (!string.IsNullOrEmpty(gln))
            {
                // Exact, case-sensitive GLN match. If nothing matches, the whole result list is
                // used instead.
                artikelFuerGln = artikel.Where(x => x.LieferantenGln == gln).ToList();
            }
            if ((artikelFuerGln == null) || (!artikelFuerGln.Any()))
            {
                artikelFuerGln = artikel.ToList();
            }
            // Newest LieferbarVon first. A null date converts to DateTime.MinValue, so such
            // articles sort last.
            artikelFuerZeitraum = artikelFuerGln.OrderByDescending(y => _Wandle(y.LieferbarVon)).ToList();
            // A null _Liefertermin makes the lifted comparisons false, so no article qualifies and
            // the newest one is taken. A null LieferbarBis becomes MinValue, so that article never
            // qualifies.
            List<AuswahlArtikel> artikelGueltigImZeitraum = artikelFuerZeitraum.Where(x =>
                                                                                  _Wandle(x.LieferbarVon) <= _Liefertermin &&
                                                                                  _Wandle(x.LieferbarBis) >= _Liefertermin)
                                                                             .ToList();
            if (!_ArtikellisteIstLeer(artikelGueltigImZeitraum))
            {
                return artikelGueltigImZeitraum.FirstOrDefault();
            }
                  
            return artikelFuerZeitraum.FirstOrDefault();
        }

        

        private bool _ArtikellisteIstLeer(IEnumerable<AuswahlArtikel> artikelFuerZeitraum)
        {
            return artikelFuerZeitraum == null || !artikelFuerZeitraum.Any();
        }

        private DateTime _Wandle(string datum)
        {
            // Convert.ToDateTime parses with the current culture and throws FormatException for
            // unparsable text; nothing in this class catches it.
            return datum == null ? new DateTime() : Convert.ToDateTime(datum);
        }

        private bool _DieEanKonnteNichtZugewiesenWerden(AuswahlArtikelListeAntwortNachricht antwort)
        {
            return antwort == null || antwort.HatFehler() || antwort.Inhalt == null || !antwort.Inhalt.Any();
        }

        private ArtikelListenSuchParameter _ErstelleParameterFuer(string gln, string ean)
        {
            return new ArtikelListenSuchParameter
            {
                LiefHerstGln = gln,
                BestNr = "EAN" + ean
            };
        }

        private void _PruefeParameter(ServerParameter serverParameter, Dadk kopf, IList<Dadp> positionen)
        {
            if (serverParameter == null)
            {
                throw new ArgumentNullException("serverParameter");
            }
            if (kopf == null)
            {
                throw new ArgumentNullException("kopf");
            }
            if (positionen == null)
            {
                throw new ArgumentNullException("positionen");
            }
            // An empty list is rejected too, as ArgumentException rather than
            // ArgumentNullException.
            if (!positionen.Any())
            {
                throw new ArgumentException("positionen");
            }
            _ServerParameter = serverParameter;
            _Liefertermin = kopf.dadk_lieferdatum;
            _LiefGln = kopf.dadk_gln_lieferant;
            _HerstGln = kopf.dadk_gln_hersteller;
            _Positionen = positionen;
        }
    }
}
