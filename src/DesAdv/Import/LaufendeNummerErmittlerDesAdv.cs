/*
 * Matches the positions of a despatch advice (`Dadp`) against the open size lines of an order
 * (`Bpag` in `Auftragsdaten.Groessen`) and writes the order number, running number, branch key,
 * ordered quantity and a match status into each position. `TrageLaufendeNummernEin` is the single
 * entry point: it checks its input, computes each order line's open quantity, selects the despatch
 * positions belonging to the order and matches them one by one. The open quantity of an order line
 * is `bpag_menge` minus `bpag_eing_menge`. Matching raises `bpag_eing_menge` on the order lines,
 * so later positions see less open quantity. A position larger than the open quantity is cut down
 * and its remainder is added to the despatch advice as a new position. Copies of the touched order
 * lines are kept in `_VerarbeiteteDisposListe` across calls, so a later call on the same instance
 * resumes from the quantities already booked.
 */
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;
using Implementationen;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public class LaufendeNummerErmittlerDesAdv : ILaufendeNummerErmittlerDesAdv
    {
        /// <summary>
        /// Branch key 0, used as a fallback branch when no specific branch yields order lines.
        /// </summary>
        private const int _KeyFili0 = 0;
        private DespatchAdvice _DesAdv;
        private Auftragsdaten _Auftragsdaten;
        /// <summary>
        /// Positions selected for the current order. `_SetzeStatusFuer` sums their quantities per
        /// article, so this list must be set before any matching starts.
        /// </summary>
        private IList<Dadp> _AbzugleichendePositionen;
        private String _Kundenauftragsnummer;
        private String _Lieferantenauftragsnummer;
        private IList<Fili> _FiliListe;
        /// <summary>
        /// Copies of order lines booked in earlier calls, keyed by mandant, order number, `agru`,
        /// `aaus`, running number, `pos_ref` and branch. It persists between calls and is only
        /// replaced by `InitialisiereVerarbeiteteDisposListe`.
        /// </summary>
        private IList<Bpag> _VerarbeiteteDisposListe;

        /// <summary>
        /// Starts a fresh, empty carry-over list, so the next call computes open quantities purely
        /// from the order data passed in.
        /// </summary>
        public void InitialisiereVerarbeiteteDisposListe()
        {
            _VerarbeiteteDisposListe = new List<Bpag>();
        }

        /// <summary>
        /// Returns an empty `FehlerObjekt` on success. It returns errors when the order data, its
        /// header or its size lines are missing, when no branch list is given, or when no despatch
        /// position belongs to the order.
        /// </summary>
        public FehlerObjekt TrageLaufendeNummernEin(DespatchAdvice desAdv, Auftragsdaten auftragsdaten, String kundenauftragsnummer, String lieferantenauftragsnummer, IList<Fili> filiListe)
        {
            _UebernehmeParameter(desAdv, auftragsdaten, kundenauftragsnummer, lieferantenauftragsnummer, filiListe);
            FehlerObjekt fehler = _PruefeAuftrag(auftragsdaten);
            if (fehler.HatFehler())
            {
                return fehler;
            }

            // Open quantities are computed from the order data first, so the carry-over step that
            // follows can overwrite them for lines already booked in earlier calls. Swapping these
            // two calls would discard the carried-over values.
            _MerkeOffeneDisposInAuftragsdaten(auftragsdaten);
            _UebertrageVerarbeiteteDisposInAuftragsdaten(auftragsdaten);
            return _TrageLaufendeNummernEin();
        }

        private void _UebernehmeParameter(DespatchAdvice desAdv, Auftragsdaten auftragsdaten, String kundenauftragsnummer, String lieferantenauftragsnummer, IList<Fili> filiListe)
        {
            _DesAdv = desAdv;
            _Auftragsdaten = auftragsdaten;
            _Kundenauftragsnummer = kundenauftragsnummer;
            _Lieferantenauftragsnummer = lieferantenauftragsnummer;
            _FiliListe = filiListe;

            // The list is created lazily on first use, so an instance that never called
            // `InitialisiereVerarbeiteteDisposListe` still works.
            if (_VerarbeiteteDisposListe == null) {
                InitialisiereVerarbeiteteDisposListe();
            }
        }

        /// <summary>
        /// Both checks run, so a single result can hold two messages. The error is checked before
        /// any field of `auftragsdaten` is dereferenced.
        /// </summary>
        private FehlerObjekt _PruefeAuftrag(Auftragsdaten auftragsdaten)
        {
            FehlerObjekt fehler = new FehlerObjekt();
            if (auftragsdaten == null || auftragsdaten.Kopf == null || auftragsdaten.Groessen == null || !auftragsdaten.Groessen.Any())
            {
                fehler.AddRange(new FehlerObjekt("Auftragsdaten sind ungültig."));
            }

            if (_FiliListe == null || !_FiliListe.Any())
            {
                fehler.AddRange(new FehlerObjekt("LaufendeNummerErmittlerDesAdv: Es wurde noch keine Filiale erstellt."));
            }

            return fehler;
        }

        private void _MerkeOffeneDisposInAuftragsdaten(Auftragsdaten auftragsdaten)
        {
            // Example: `bpag_menge` 10 and `bpag_eing_menge` null gives `OffeneDispo` 10; with
            // `bpag_eing_menge` 4 it gives 6.
            auftragsdaten.Groessen.ToList().ForEach(x => x.OffeneDispo = x.bpag_menge - (x.bpag_eing_menge ?? 0));
        }

        /// <summary>
        /// Copies quantity, received quantity and open quantity from matching carry-over entries
        /// onto the current order lines. An entry matches only if all seven key fields are equal;
        /// entries without a matching line are ignored.
        /// </summary>
        private void _UebertrageVerarbeiteteDisposInAuftragsdaten(Auftragsdaten auftragsdaten)
        {
            if (_VerarbeiteteDisposListe == null)
            {
                _VerarbeiteteDisposListe = new List<Bpag>();
            }

            foreach (Bpag verarbeiteterDispo in _VerarbeiteteDisposListe)
            {
                Bpag auftragsPosition = auftragsdaten.Groessen
                    .FirstOrDefault(x => x.bpag_mandant == verarbeiteterDispo.bpag_mandant
                    && x.bpag_bestnr == verarbeiteterDispo.bpag_bestnr
                    && x.bpag_key_agru == verarbeiteterDispo.bpag_key_agru
                    && x.bpag_key_aaus == verarbeiteterDispo.bpag_key_aaus
                    && x.bpag_lfd_nr == verarbeiteterDispo.bpag_lfd_nr
                    && x.bpag_pos_ref == verarbeiteterDispo.bpag_pos_ref
                    && x.bpag_key_fili == verarbeiteterDispo.bpag_key_fili);

                if (auftragsPosition == null)
                {
                    continue;
                }

                auftragsPosition.bpag_menge = verarbeiteterDispo.bpag_menge;
                auftragsPosition.bpag_eing_menge = verarbeiteterDispo.bpag_eing_menge;
                auftragsPosition.OffeneDispo = verarbeiteterDispo.OffeneDispo;
            }
        }

        /// <summary>
        /// The order numbers used to select despatch positions come from the order data itself, not
        /// from the method's string parameters. Under order splitting, the split's own supplier
        /// order number replaces the header's.
        /// </summary>
        private FehlerObjekt _TrageLaufendeNummernEin()
        {
            String kundenauftrag = _Auftragsdaten.Kopf.bkop_auftragsnr;
            String lieferantenauftrag = _Auftragsdaten.IstAuftragsSplitting ? _Auftragsdaten.LieferantenAuftragsNr : _Auftragsdaten.Kopf.bkop_auftrag_lief;

            _AbzugleichendePositionen = _ErmittleDesAdvPositionenFuer(kundenauftrag, lieferantenauftrag);

            if (_PositionenSindLeer(_AbzugleichendePositionen))
            {
                return new FehlerObjekt($"Es wurden keine DesAdv-Positionen zu AuftragsNr-Kunde: {kundenauftrag} und AuftragsNr-Lieferant: {lieferantenauftrag} gefunden.");
            }

            // Each position is matched in list order, and each match lowers the open quantity left
            // for the positions after it.
            _GleicheDesAdvPositionenAb(_AbzugleichendePositionen);

            // Recomputes open quantity on the carry-over copies after all bookings of this call.
            // These values are what the next call copies onto its order lines.
            _AktualisiereVerarbeiteteDisposListe();

            return new FehlerObjekt();
        }

        private void _AktualisiereVerarbeiteteDisposListe()
        {
            _VerarbeiteteDisposListe.ToList().ForEach(x => x.OffeneDispo = x.bpag_menge - (x.bpag_eing_menge ?? 0));
        }

        private void _GleicheDesAdvPositionenAb(IEnumerable<Dadp> positionen)
        {
            foreach (Dadp position in positionen)
            {
                _GleicheDesAdvPositionAb(position);
            }
        }

        /// <summary>
        /// Matches one position against candidate order lines in the order returned by the branch
        /// and date search. Lines without open quantity only stamp numbers. The first line that
        /// gives the position a non-zero status ends the loop. A remainder split off along the way
        /// replaces `position` and continues with the remaining lines.
        /// </summary>
        private void _GleicheDesAdvPositionAb(Dadp position)
        {
            // A position that already carries an order number counts as done. This also stops a
            // remainder from being matched twice when `_GleicheNeueDesAdvPositionAb` retries it.
            if (_WurdenAuftragdatenInDieDesAdvPositionEingetragen(position))
            {
                return;
            }

            // Lines with open quantity are preferred; only if none exist on any branch are fully
            // received lines returned.
            IList<Bpag> auftragsPositionen = _ErmittleAuftragspositionenFuer(position);
            if (_AuftragsPositionenSindLeer(auftragsPositionen))
            {
                return;
            }

            List<Dadp> desAdvPositionenOhneDispo = new List<Dadp>();
            foreach (Bpag auftragsPosition in auftragsPositionen)
            {
                // A fully received line only lends its order and running number. The branch is
                // kept if the position already has one, and the loop goes on, so the last such
                // line's numbers remain.
                bool keineOffeneDispo = _AuftragsPositionOhneOffeneDispo(auftragsPosition);
                if (keineOffeneDispo)
                {
                    position.dadp_bestnr = auftragsPosition.bpag_bestnr;
                    position.dadp_best_lfd_nr = auftragsPosition.bpag_lfd_nr;

                    if (!position.dadp_best_key_fili.HasValue)
                    {
                        position.dadp_best_key_fili = auftragsPosition.bpag_key_fili;
                    }

                    continue;
                }

                // The position's ordered quantity grows by this line's open quantity before
                // `_SetzeStatusFuer` may overwrite it.
                _TrageAuftragsdatenEin(position, auftragsPosition);
                // Can return a new remainder position instead of the one passed in; the rest of
                // the loop then works on that remainder.
                position = _SetzeStatusFuer(position, auftragsPosition);

                // A position still unchanged with status byte 0 after status setting, such as a
                // freshly split remainder, is collected for a second pass.
                if (position.Status == ElementStatus.NichtGeaendert && position.dadp_status == 0)
                {
                    desAdvPositionenOhneDispo.Add(position);
                }

                if (_WurdePositionAbgeglichen(position))
                {
                    break;
                }
            }

            // Retries the collected remainders, but only those for which order lines with open
            // quantity still exist.
            _GleicheNeueDesAdvPositionAb(desAdvPositionenOhneDispo);
        }

        private void _GleicheNeueDesAdvPositionAb(List<Dadp> desAdvPositionen)
        {
            foreach (Dadp position in desAdvPositionen)
            {
                IList<Bpag> auftragsPositionenMitDispo = _ErmittleAuftragspositionenMitDispo(position);
                if (auftragsPositionenMitDispo != null && auftragsPositionenMitDispo.Any())
                {
                    _GleicheDesAdvPositionAb(position);                    
                }
            }
        }

        /// <summary>
        /// The two alternatives together reduce to `dadp_status != 0`, whatever `Status` holds.
        /// </summary>
        private bool _WurdePositionAbgeglichen(Dadp position)
        {
            return (position.Status == ElementStatus.NichtGeaendert && position.dadp_status != 0) || (position.Status != ElementStatus.NichtGeaendert && position.dadp_status != 0);
        }

        private bool _WurdenAuftragdatenInDieDesAdvPositionEingetragen(Dadp position)
        {
            return position.dadp_bestnr.HasValue;
        }

        private void _TrageAuftragsdatenEin(Dadp position, Bpag auftragsPosition)
        {
            position.dadp_best_key_fili = auftragsPosition.bpag_key_fili;
            position.dadp_bestnr = auftragsPosition.bpag_bestnr;
            position.dadp_best_lfd_nr = auftragsPosition.bpag_lfd_nr;
            // Adds rather than assigns, so a position filled from several lines accumulates their
            // open quantities.
            position.dadp_best_menge += auftragsPosition.bpag_menge - (auftragsPosition.bpag_eing_menge ?? 0);
            position.dadp_editdat = DatumsBereitsteller.Jetzt();
        }

        /// <summary>
        /// Compares the quantity to match with the open quantity stored on the order line at the
        /// start of the call, books received quantity, records the line in the carry-over list, and
        /// returns either the same position or a split-off remainder.
        /// </summary>
        private Dadp _SetzeStatusFuer(Dadp position, Bpag auftragsPosition)
        {
            // An unchanged position compares its own quantity. Any other position compares the sum
            // of all selected positions with the same `agru`, `aaus` and `pos_ref`. Example: two
            // such positions of 2 and 3 give 5.
            int mengeDerAbzugleichendenPositionen = position.Status == ElementStatus.NichtGeaendert ? position.dadp_menge : _AbzugleichendePositionen.
                Where(p1 => p1.dadp_key_agru == position.dadp_key_agru
                && p1.dadp_key_aaus == position.dadp_key_aaus
                && p1.dadp_pos_ref == position.dadp_pos_ref).Sum(p2 => p2.dadp_menge);

            int offeneDispoAuftrag = auftragsPosition.OffeneDispo;
            // Example: open quantity 6 and quantity 6 give `AmWarenkorb`. Quantity 4 gives
            // `TeilmengeAmWarenkorb`. Quantity 9 gives `AmWarenkorb` plus a split.
            if (mengeDerAbzugleichendenPositionen == offeneDispoAuftrag)
            {
                _SetzeStatusAuf(position, DesAdvAbgleichStatus.AmWarenkorb);
                _PasstDieBestellmengeAn(position, auftragsPosition);
            }
            else if (mengeDerAbzugleichendenPositionen < offeneDispoAuftrag)
            {
                _SetzeStatusAuf(position, DesAdvAbgleichStatus.TeilmengeAmWarenkorb);
                // Example: received 4, position 4 gives received 8. The ordered quantity becomes
                // the open quantity computed at the start of the call, for example 6, not the new
                // remainder.
                auftragsPosition.bpag_eing_menge = (auftragsPosition.bpag_eing_menge ?? 0) + position.dadp_menge;
                position.dadp_best_menge = auftragsPosition.OffeneDispo;
            }
            else if (mengeDerAbzugleichendenPositionen > offeneDispoAuftrag)
            {
                // `_Verarbeite` recomputes the open quantity from the current fields, which can
                // differ from `OffeneDispo` if earlier positions already booked onto this line.
                _SetzeStatusAuf(position, DesAdvAbgleichStatus.AmWarenkorb);
                position = _Verarbeite(position, auftragsPosition);
            }

            // The line is recorded after every status decision, so its updated received quantity
            // carries into the next call.
            _TrageAuftragsPositionInVerarbeiteteDisposListeEin(auftragsPosition);

            return position;
        }

        /// <summary>
        /// Stores a new copy of the order line, not the line itself. An existing entry with the
        /// same seven key fields only gets its quantity and received quantity updated.
        /// </summary>
        private void _TrageAuftragsPositionInVerarbeiteteDisposListeEin(Bpag auftragsPosition)
        {
            Bpag vorhandenePos = _VerarbeiteteDisposListe.FirstOrDefault(x => x.bpag_mandant == auftragsPosition.bpag_mandant
                    && x.bpag_bestnr == auftragsPosition.bpag_bestnr
                    && x.bpag_key_agru == auftragsPosition.bpag_key_agru
                    && x.bpag_key_aaus == auftragsPosition.bpag_key_aaus
                    && x.bpag_lfd_nr == auftragsPosition.bpag_lfd_nr
                    && x.bpag_pos_ref == auftragsPosition.bpag_pos_ref
                    && x.bpag_key_fili == auftragsPosition.bpag_key_fili);

            if (vorhandenePos == null)
            {
                _VerarbeiteteDisposListe.Add(new Bpag
                {
                    bpag_mandant = auftragsPosition.bpag_mandant,
                    bpag_bestnr = auftragsPosition.bpag_bestnr,
                    bpag_key_agru = auftragsPosition.bpag_key_agru,
                    bpag_key_aaus = auftragsPosition.bpag_key_aaus,
                    bpag_lfd_nr = auftragsPosition.bpag_lfd_nr,
                    bpag_pos_ref = auftragsPosition.bpag_pos_ref,
                    bpag_key_fili = auftragsPosition.bpag_key_fili,
                    bpag_menge = auftragsPosition.bpag_menge,
                    bpag_eing_menge = auftragsPosition.bpag_eing_menge
                });
            }
            else
            {
                vorhandenePos.bpag_menge = auftragsPosition.bpag_menge;
                vorhandenePos.bpag_eing_menge = auftragsPosition.bpag_eing_menge;
            }
        }

        /// <summary>
        /// Books the full position quantity only if it still fits into the line's current open
        /// quantity and the status byte is exactly `AmWarenkorb`. If `_SetzeStatusAuf` kept a
        /// higher status, nothing is booked.
        /// </summary>
        private void _PasstDieBestellmengeAn(Dadp position, Bpag auftragsPosition)
        {
            int offeneDispo = auftragsPosition.bpag_menge - (auftragsPosition.bpag_eing_menge ?? 0);
            if (position.dadp_menge > offeneDispo || position.dadp_status != (byte) DesAdvAbgleichStatus.AmWarenkorb)
            {
                return;
            }

            position.dadp_best_menge = position.dadp_menge;
            position.dadp_editdat = DatumsBereitsteller.Jetzt();
            auftragsPosition.bpag_eing_menge = (auftragsPosition.bpag_eing_menge ?? 0) + position.dadp_menge;
        }

        /// <summary>
        /// The status byte is only raised, never lowered. When the current byte is already at or
        /// above the target, neither status nor edit date changes.
        /// </summary>
        private void _SetzeStatusAuf(Dadp position, DesAdvAbgleichStatus status)
        {
            if (_StatusIstBereitsGroesser(position.dadp_status, status))
            {
                return;
            }

            position.dadp_status = (byte)status;
            position.dadp_editdat = DatumsBereitsteller.Jetzt();
        }

        private bool _StatusIstBereitsGroesser(byte statusPosition, DesAdvAbgleichStatus status)
        {
            return statusPosition >= (byte)status;
        }

        /// <summary>
        /// Example: bpag_menge 10, eing 4 gives open 6. A position of 5 is booked whole, giving
        /// eing 9. A position of 9 goes on to the split.
        /// </summary>
        private Dadp _Verarbeite(Dadp position, Bpag auftragsPosition)
        {
            int offeneDispo = auftragsPosition.bpag_menge - (auftragsPosition.bpag_eing_menge ?? 0);
            if (position.dadp_menge <= offeneDispo)
            {
                position.dadp_best_menge = position.dadp_menge;
                position.dadp_editdat = DatumsBereitsteller.Jetzt();
                auftragsPosition.bpag_eing_menge = (auftragsPosition.bpag_eing_menge ?? 0) + position.dadp_menge;
                return position;
            }

            return _AktualisierePositionUndErstelleNeuePosition(position, auftragsPosition, offeneDispo);
        }

        /// <summary>
        /// Example: open 6, position 9. Received rises by 6 and the position is cut to 6. A new
        /// position of 3 with no order data, status byte 0 and `ElementStatus.NichtGeaendert` is
        /// added and returned.
        /// </summary>
        private Dadp _AktualisierePositionUndErstelleNeuePosition(Dadp position, Bpag auftragsPosition, int offeneDispo)
        {
            auftragsPosition.bpag_eing_menge = (auftragsPosition.bpag_eing_menge ?? 0) + offeneDispo;
            
            int mengeDifferenz = position.dadp_menge - offeneDispo;
            position.dadp_menge = offeneDispo;

            Dadp neuePosition = new Dadp
            {
                dadp_mandant = position.Mandant,
                dadp_key_dadk = position.dadp_key_dadk,
                dadp_key_dadp = _ErstelleNeuenKeyDadp(),
                dadp_auftragsnummer_kunde = position.dadp_auftragsnummer_kunde,
                dadp_auftragsnummer_lieferant = position.dadp_auftragsnummer_lieferant,
                dadp_lieferscheinnummer = position.dadp_lieferscheinnummer,
                dadp_paketnummer = position.dadp_paketnummer,
                dadp_referenznummer = position.dadp_referenznummer,
                dadp_bestnr = null,
                dadp_best_lfd_nr = null,
                dadp_best_key_fili = null,
                dadp_key_agru = position.dadp_key_agru,
                dadp_key_aaus = position.dadp_key_aaus,
                dadp_pos_ref = position.dadp_pos_ref,
                dadp_ean = position.dadp_ean,
                dadp_best_menge = 0,
                dadp_we_menge = 0,
                dadp_menge = mengeDifferenz,
                dadp_status = 0,
                Status = ElementStatus.NichtGeaendert,
                dadp_editdat = DatumsBereitsteller.Jetzt()
            };

            // The remainder is added to the despatch advice's own list;
            // `_AbzugleichendePositionen` is a separate copy, so the loop over it is not
            // disturbed.
            _DesAdv.Positionen.Add(neuePosition);

            return neuePosition;
        }

        /// <summary>
        /// Next key is the highest existing key plus one. The list holds at least the position
        /// being split here, so `Max` has values to work on.
        /// </summary>
        private int _ErstelleNeuenKeyDadp()
        {
            return _DesAdv.Positionen.Max(x => x.dadp_key_dadp) + 1;
        }

        /// <summary>
        /// Fully received lines are the fallback, so a position can still get order and running
        /// numbers when every matching line is already booked in full.
        /// </summary>
        private IList<Bpag> _ErmittleAuftragspositionenFuer(Dadp position)
        {
            IList<Bpag> auftragsPositionen = _ErmittleAuftragspositionenMitDispo(position);
            if (_AuftragsPositionenSindLeer(auftragsPositionen))
            {
                return _ErmittleAuftragspositionenOhneDispo(position);
            }

            return auftragsPositionen;
        }

        /// <summary>
        /// First searches lines whose delivery date equals the despatch date; only if that finds
        /// nothing on every branch is the date ignored.
        /// </summary>
        private IList<Bpag> _ErmittleAuftragspositionenMitDispo(Dadp position)
        {
            IList<Bpag> auftragsPositionen = _ErmittleAuftragspositionenAus(position, _HoleAuftragsdatenFuerFilialeUndLiefertermin);
            if (!_AuftragsPositionenSindLeer(auftragsPositionen))
            {
                return auftragsPositionen;
            }

            return _ErmittleAuftragspositionenAus(position, _HoleAuftragsdatenFuerFiliale);
        }

        /// <summary>
        /// Tries branches in a fixed order and returns the first non-empty result: the despatch
        /// header's branch; the order's delivery branch if set and different; branch 0 if no
        /// delivery branch is set and branch-0 lines still have open quantity; every other listed
        /// branch above 0; and finally branch 0 unconditionally.
        /// </summary>
        private IList<Bpag> _ErmittleAuftragspositionenAus(Dadp position, Func<Dadp, int?, IList<Bpag>> holeAuftragspositionen)
        {
            IList<Bpag> auftragsPositionen = holeAuftragspositionen(position, _DesAdv.Kopf.dadk_key_fili);
            if (!_AuftragsPositionenSindLeer(auftragsPositionen))
            {
                return auftragsPositionen;
            }

            // When this condition is false, `auftragsPositionen` still holds the empty earlier
            // result, so the next check simply falls through.
            if (_Auftragsdaten.Kopf.bkop_key_fili_lieferort > 0
                && _Auftragsdaten.Kopf.bkop_key_fili_lieferort != _DesAdv.Kopf.dadk_key_fili)
            {
                auftragsPositionen = holeAuftragspositionen(position, _Auftragsdaten.Kopf.bkop_key_fili_lieferort);
            }

            if (!_AuftragsPositionenSindLeer(auftragsPositionen))
            {
                return auftragsPositionen;
            }

            if (_IstLieferortNichtEingetragenAberEsGibtDisposFuerFiliale0())
            {
                auftragsPositionen = holeAuftragspositionen(position, _KeyFili0);
            }

            if (!_AuftragsPositionenSindLeer(auftragsPositionen))
            {
                return auftragsPositionen;
            }

            // Branches already tried as delivery branch or header branch are skipped, and so are
            // keys of 0 or below, which the last step covers.
            foreach (Fili fili in _FiliListe.Where(x => x.fili_key_fili != _Auftragsdaten.Kopf.bkop_key_fili_lieferort && x.fili_key_fili != _DesAdv.Kopf.dadk_key_fili && x.fili_key_fili > 0))
            {
                auftragsPositionen = holeAuftragspositionen(position, fili.fili_key_fili);
                if (!_AuftragsPositionenSindLeer(auftragsPositionen))
                {
                    return auftragsPositionen;
                }
            }

            return holeAuftragspositionen(position, _KeyFili0);
        }

        /// <summary>
        /// Returns true only when no delivery branch is set (key 0 or less) and at least one
        /// branch-0 line has a quantity above its received quantity.
        /// </summary>
        private bool _IstLieferortNichtEingetragenAberEsGibtDisposFuerFiliale0()
        {
            if (_Auftragsdaten.Kopf.bkop_key_fili_lieferort > 0)
            {
                return false;
            }

            return _Auftragsdaten.Groessen.Any(g => g.bpag_key_fili == _KeyFili0 && g.bpag_menge - (g.bpag_eing_menge ?? 0) > 0);
        }

        private IList<Bpag> _ErmittleAuftragspositionenOhneDispo(Dadp position)
        {
            IList<Bpag> auftragsPositionen = _ErmittleAuftragspositionenAus(position, _HoleAuftragsdatenOhneOffeneDispoMitLiefertermin);
            if (!_AuftragsPositionenSindLeer(auftragsPositionen))
            {
                return auftragsPositionen;
            }

            return _ErmittleAuftragspositionenAus(position, _HoleAuftragsdatenOhneOffeneDispoUndLiefertermin);
        }

        /// <summary>
        /// A null branch key yields an empty list, so the caller moves on to the next branch. Lines
        /// must match branch, `agru`, `aaus` and `pos_ref`, carry the despatch date and still have
        /// open quantity; the lowest running number comes first.
        /// </summary>
        private IList<Bpag> _HoleAuftragsdatenFuerFilialeUndLiefertermin(Dadp position, int? keyFili)
        {
            if (keyFili == null)
            {
                return new List<Bpag>();
            }

            return _Auftragsdaten.Groessen
                .Where(x => x.bpag_key_fili.Equals(keyFili)
                                && x.bpag_key_agru.Equals(position.dadp_key_agru)
                                && x.bpag_key_aaus.Equals(position.dadp_key_aaus)
                                && x.bpag_pos_ref.Equals(position.dadp_pos_ref)
                                && x.bpag_liefzeit.Equals(_DesAdv.Kopf.dadk_lieferdatum)
                                && x.bpag_menge > (x.bpag_eing_menge ?? 0))
                .OrderBy(x => x.bpag_lfd_nr)
                .ToList();
        }

        /// <summary>
        /// Same filter without the delivery date. Earlier delivery dates come first, then lower
        /// running numbers.
        /// </summary>
        private IList<Bpag> _HoleAuftragsdatenFuerFiliale(Dadp position, int? keyFili)
        {
            if (keyFili == null)
            {
                return new List<Bpag>();
            }

            return _Auftragsdaten.Groessen
                .Where(x => x.bpag_key_fili.Equals(keyFili)
                                && x.bpag_key_agru.Equals(position.dadp_key_agru)
                                && x.bpag_key_aaus.Equals(position.dadp_key_aaus)
                                && x.bpag_pos_ref.Equals(position.dadp_pos_ref)
                                && x.bpag_menge > (x.bpag_eing_menge ?? 0))
                .OrderBy(x => x.bpag_liefzeit)
                .ThenBy(x => x.bpag_lfd_nr)
                .ToList();
        }

        /// <summary>
        /// Counterpart for fully received lines, where the quantity is at or below the received
        /// quantity, restricted to the despatch date.
        /// </summary>
        private IList<Bpag> _HoleAuftragsdatenOhneOffeneDispoMitLiefertermin(Dadp position, int? keyFili)
        {
            if (keyFili == null)
            {
                return new List<Bpag>();
            }

            return _Auftragsdaten.Groessen
                .Where(x => x.bpag_key_fili.Equals(keyFili)
                                && x.bpag_key_agru.Equals(position.dadp_key_agru)
                                && x.bpag_key_aaus.Equals(position.dadp_key_aaus)
                                && x.bpag_pos_ref.Equals(position.dadp_pos_ref)
                                && x.bpag_liefzeit.Equals(_DesAdv.Kopf.dadk_lieferdatum)
                                && x.bpag_menge <= (x.bpag_eing_menge ?? 0))
                .OrderBy(x => x.bpag_lfd_nr)
                .ToList();
        }

        /// <summary>
        /// Fully received lines on any delivery date, ordered by running number.
        /// </summary>
        private IList<Bpag> _HoleAuftragsdatenOhneOffeneDispoUndLiefertermin(Dadp position, int? keyFili)
        {
            if (keyFili == null)
            {
                return new List<Bpag>();
            }

            return _Auftragsdaten.Groessen
                .Where(x => x.bpag_key_fili.Equals(keyFili)
                                && x.bpag_key_agru.Equals(position.dadp_key_agru)
                                && x.bpag_key_aaus.Equals(position.dadp_key_aaus)
                                && x.bpag_pos_ref.Equals(position.dadp_pos_ref)
                                && x.bpag_menge <= (x.bpag_eing_menge ?? 0))
                .OrderBy(x => x.bpag_lfd_nr)
                .ToList();
        }

        private bool _AuftragsPositionOhneOffeneDispo(Bpag auftragsPosition) => auftragsPosition.bpag_menge <= (auftragsPosition.bpag_eing_menge ?? 0);

        private bool _AuftragsPositionenSindLeer(IEnumerable<Bpag> auftragsPositionen) => auftragsPositionen == null || !auftragsPositionen.Any();
        
        private bool _PositionenSindLeer(IEnumerable<Dadp> positionen) => positionen == null || !positionen.Any();
        
        /// <summary>
        /// Search order: the whole despatch advice if its header carries the order number and no
        /// position carries its own; then positions matched by number, retried with leading zeros
        /// stripped from the supplier number; finally positions matched by the supplier number
        /// alone.
        /// </summary>
        private IList<Dadp> _ErmittleDesAdvPositionenFuer(String auftragsnummerKunde, String auftragsnummerLieferant)
        {
            List<Dadp> alleDesAdvPositionen = null;

            if (auftragsnummerLieferant != null)
            {
                if (_AllePositionenGehoerenZumLieferantenauftrag(auftragsnummerLieferant))
                {
                    return _DesAdv.Positionen.ToList();
                }
                alleDesAdvPositionen = _ErmittleDesAdvPositionenFuerAuftragsnummer(_Kundenauftragsnummer, auftragsnummerLieferant);
                if (!alleDesAdvPositionen.Any())
                {
                    // Example of the retry: a supplier number such as 00123 is compared again as
                    // 123.
                    alleDesAdvPositionen = _ErmittleDesAdvPositionenFuerAuftragsnummer(_Kundenauftragsnummer, auftragsnummerLieferant.EntferneFuehrendeNullen());
                }
            }
            else if (_Kundenauftragsnummer != null)
            {
                if (_AllePositionenGehoerenZumKundenauftrag(_Kundenauftragsnummer))
                {
                    return _DesAdv.Positionen.ToList();
                }
                alleDesAdvPositionen = _ErmittleDesAdvPositionenFuerAuftragsnummer(_Kundenauftragsnummer, null);
            }

            if (_PositionenSindLeer(alleDesAdvPositionen))
            {
                return _ErmittleDesAdvPositionenFuerAuftragsnummer(auftragsnummerLieferant);
            }

            return alleDesAdvPositionen;
        }

        /// <summary>
        /// All positions belong to the order when the header number matches and no position carries
        /// a number of its own.
        /// </summary>
        private bool _AllePositionenGehoerenZumLieferantenauftrag(String auftragsnummerLieferant)
        {
            if (_DesAdv.Kopf.dadk_auftragsnummer_lieferant == auftragsnummerLieferant)
            {
                return _DesAdv.Positionen.All(x => String.IsNullOrEmpty(x.dadp_auftragsnummer_lieferant));
            }

            return false;
        }

        private bool _AllePositionenGehoerenZumKundenauftrag(String auftragsnummerKunde)
        {
            if (_DesAdv.Kopf.dadk_auftragsnummer_kunde == auftragsnummerKunde)
            {
                return _DesAdv.Positionen.All(x => String.IsNullOrEmpty(x.dadp_auftragsnummer_kunde));
            }

            return false;
        }

        /// <summary>
        /// Without a supplier number, either passed in or stored, matching uses the stored customer
        /// number. Without a stored customer number, it uses the supplier number. Only when both
        /// are present must a position carry both.
        /// </summary>
        private List<Dadp> _ErmittleDesAdvPositionenFuerAuftragsnummer(String auftragsnummerKunde, String auftragsnummerLieferant)
        {
            if (String.IsNullOrEmpty(auftragsnummerLieferant) || String.IsNullOrEmpty(_Lieferantenauftragsnummer))
            {
                return _ErmittleDesAdvPositionenUeberKundenauftragsnummer(_Kundenauftragsnummer);
            }

            if (String.IsNullOrEmpty(_Kundenauftragsnummer))
            {
                return _ErmittleDesAdvPositionenUeberLieferantenauftragsnummer(auftragsnummerLieferant);
            }

            return _ErmittleDesAdvPositionenUeberLieferantenUndKundenauftragsnummer(auftragsnummerKunde, auftragsnummerLieferant);
        }

        /// <summary>
        /// A position matches by its own customer number, or, when it has none, by the header's
        /// customer number.
        /// </summary>
        private List<Dadp> _ErmittleDesAdvPositionenUeberKundenauftragsnummer(String kundenauftragsnummer)
        {
            return _DesAdv.Positionen.Where(x => x.dadp_auftragsnummer_kunde == kundenauftragsnummer || (x.dadp_auftragsnummer_kunde == null && _DesAdv.Kopf.dadk_auftragsnummer_kunde == kundenauftragsnummer)).ToList();
        }

        private List<Dadp> _ErmittleDesAdvPositionenUeberLieferantenauftragsnummer(String auftragsnummerLieferant)
        {
            return _DesAdv.Positionen.Where(x => x.dadp_auftragsnummer_lieferant == auftragsnummerLieferant || (x.dadp_auftragsnummer_lieferant == null && _DesAdv.Kopf.dadk_auftragsnummer_lieferant == auftragsnummerLieferant)).ToList();
        }

        /// <summary>
        /// Both numbers must be set on the position itself; header values are not consulted here.
        /// </summary>
        private List<Dadp> _ErmittleDesAdvPositionenUeberLieferantenUndKundenauftragsnummer(String auftragsnummerKunde, String auftragsnummerLieferant)
        {
            return _DesAdv.Positionen.Where(x => x.dadp_auftragsnummer_kunde == auftragsnummerKunde && x.dadp_auftragsnummer_lieferant == auftragsnummerLieferant).ToList();
        }

        /// <summary>
        /// Last fallback, by the position's own supplier number only, first as given and then with
        /// leading zeros stripped.
        /// </summary>
        private List<Dadp> _ErmittleDesAdvPositionenFuerAuftragsnummer(String auftragsnummerLieferant)
        {
            var alleDesAdvPositionen = _DesAdv.Positionen.Where(x => x.dadp_auftragsnummer_lieferant == auftragsnummerLieferant).ToList();
            if (!alleDesAdvPositionen.Any())
            {
                alleDesAdvPositionen = _DesAdv.Positionen.Where(x => x.dadp_auftragsnummer_lieferant == auftragsnummerLieferant.EntferneFuehrendeNullen()).ToList();
            }

            return alleDesAdvPositionen;
        }
    }
}
