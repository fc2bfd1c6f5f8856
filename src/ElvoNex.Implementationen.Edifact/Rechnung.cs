/*
 * Groups one Kopf with its Mwst, Positionen and Rabatte lists and keeps their cross-references and
 * header totals consistent. SetzeKeyIvod writes one ivod key into the Kopf and the lists, touching
 * only elements whose Status is Unveraendert. Aktualisiere runs a fixed sequence. It copies the
 * Kopf's ivok key into unchanged children, links PR rabatte to positions and numbers the R
 * rabatte, and derives per-position charges from positive PR amounts. It then recomputes the Kopf
 * totals and stamps the edit time and editor. A null or empty list counts as absent throughout, so
 * its step is skipped or contributes 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using GlobaleDefinitionen.Extensions;
using Implementationen;

namespace GlobaleDefinitionen
{
    public class Rechnung : AbbildungBasis, IAbbildung, IEquatable<Rechnung>
    {
        #region Signalelemente: Verkaufsabrechnung

        [DataMember]
        public Ivok Kopf { get; set; }

        [DataMember]
        public IList<Ivom> Mwst { get; set; }

        [DataMember]
        public IList<Ivop> Positionen { get; set; }

        [DataMember]
        public IList<Ivor> Rabatte { get; set; }

        #endregion Signalelemente: Verkaufsabrechnung

        /// <summary>
        /// Each helper checks Status first, so elements in any other state keep their previous ivod
        /// key.
        /// </summary>
        public void SetzeKeyIvod(int key)
        {
            _TrageKeyIvodInKopfEin(key);
            _TrageKeyIvodInMwstEin(key);
            _TrageKeyIvodInPositionenEin(key);
            _TrageKeyIvodInRabatteEin(key);
        }

        private void _TrageKeyIvodInKopfEin(int key)
        {
            // A null Kopf, or one whose Status isn't Unveraendert, is left as is.
            if (Kopf == null || Kopf.Status != ElementStatus.Unveraendert) return;
            Kopf.ivok_key_ivod = key;
        }

        private void _TrageKeyIvodInMwstEin(int key)
        {
            if (!_SindMwstGueltig()) return;
            Mwst
                .Where(m => m.Status == ElementStatus.Unveraendert)
                .Each(x => x.ivom_key_ivod = key);
        }

        private void _TrageKeyIvodInPositionenEin(int key)
        {
            if (!_SindPositionenGueltig()) return;
            Positionen
                .Where(p => p.Status == ElementStatus.Unveraendert)
                .Each(x => x.ivop_key_ivod = key);
        }

        private void _TrageKeyIvodInRabatteEin(int key)
        {
            if (!_SindRabatteGueltig()) return;
            Rabatte
                .Where(r => r.Status == ElementStatus.Unveraendert)
                .Each(x => x.ivor_key_ivod = key);
        }

        /// <summary>
        /// Order matters. _SetzeKeyIvop matches rabatte to positions by ivok key, which
        /// _SetzeKeyIvok has just copied into unchanged entries. _TrageZuschlaegeInIvopEin then
        /// finds each position's PR rabatte by the ivor_key_ivop that _SetzeKeyIvop assigned.
        /// </summary>
        public void Aktualisiere(ServerParameter parameter)
        {
            _SetzeKeyIvok();
            _SetzeKeyIvop();
            _TrageZuschlaegeInIvopEin();
            _TrageSummenInIvokEin();
            _AktualisiereEditdat(parameter);
        }

        private void _SetzeKeyIvok()
        {
            // Without a Kopf there is no ivok key to copy, so the children keep theirs.
            if (Kopf == null) return;
            _TrageKeyIvokInMwstEin(Kopf.ivok_key_ivok);
            _TrageKeyIvokInPositionenEin(Kopf.ivok_key_ivok);
            _TrageKeyIvokInRabatteEin(Kopf.ivok_key_ivok);
        }

        private void _TrageKeyIvokInMwstEin(short key)
        {
            if (!_SindMwstGueltig()) return;
            Mwst
                .Where(m => m.Status == ElementStatus.Unveraendert)
                .Each(x => x.ivom_key_ivok = key);
        }

        private void _TrageKeyIvokInPositionenEin(short key)
        {
            if (!_SindPositionenGueltig()) return;
            Positionen
                .Where(p => p.Status == ElementStatus.Unveraendert)
                .Each(x => x.ivop_key_ivok = key);
        }

        private void _TrageKeyIvokInRabatteEin(short key)
        {
            if (!_SindRabatteGueltig()) return;
            Rabatte
                .Where(r => r.Status == ElementStatus.Unveraendert)
                .Each(x => x.ivor_key_ivok = key);
        }

        /// <summary>
        /// Unlike the key propagation, this pass ignores Status and touches every rabatt coded PR
        /// or R. Codes are compared exactly, so any other code or casing is left alone.
        /// </summary>
        private void _SetzeKeyIvop()
        {
            if (!_SindRabatteGueltig()) return;
            // A PR rabatt takes the ivop key of the first position with the same ivod key, ivok
            // key and position number, or 0 when none matches.
            Rabatte
                .Where(r => r.ivor_kennzeichen == "PR")
                .Each(r => r.ivor_key_ivop = _ErmittleKeyIvopFuer(r));
            // R rabatte get ivop key 0 and a running lfdnr of 1, 2, 3 in list order. The counter
            // is a byte, so past 255 entries it wraps around in the default unchecked context.
            byte i = 1;
            Rabatte
                .Where(r => r.ivor_kennzeichen == "R")
                .Each(r =>
                {
                    r.ivor_key_ivop = 0;
                    r.ivor_lfdnr = i++;
                });
        }

        private short _ErmittleKeyIvopFuer(Ivor rabatt)
        {
            // Positionen?. yields null for a missing list, and ?? then gives key 0. For example, a
            // rabatt with ivod 7, ivok 3 and positionsnummer 2 takes the ivop key of the first
            // position carrying ivod 7, ivok 3 and positionsnr 2.
            var position = Positionen?
                .FirstOrDefault(p => p.ivop_key_ivod == rabatt.ivor_key_ivod &&
                    p.ivop_key_ivok == rabatt.ivor_key_ivok && p.ivop_positionsnr == rabatt.ivor_positionsnummer);
            return (short)(position?.ivop_key_ivop ?? 0);
        }

        private void _TrageZuschlaegeInIvopEin()
        {
            if (!_SindPositionenGueltig()) return;
            Positionen
                .Each(_BerechneZuschlagFuer);
        }

        /// <summary>
        /// Adds up the positive netto amounts of the PR rabatte linked to this position by ivod,
        /// ivok and ivop key. ivop_gesamt_kosten gets the sum, and ivop_kosten gets the sum per
        /// unit, rounded to 2 places with Math.Round's default banker's rounding. Example: amounts
        /// 5.00, 2.50 and -1.00 with menge 3 give a sum of 7.50 and kosten 2.50, while 10.00 over 3
        /// gives 3.33.
        /// </summary>
        private void _BerechneZuschlagFuer(Ivop position)
        {
            // A menge of 0 would throw DivideByZeroException in the division. Positions with menge
            // 0 or below are skipped, as are all positions when Rabatte is empty, and they keep
            // their previous kosten. Any other position without matching rabatte is reset to 0.
            if (!_SindRabatteGueltig() || !_IstPositionGueltig(position)) return;
            var gesamtZuschlag = Rabatte
                .Where(r => r.ivor_key_ivod == position.ivop_key_ivod && r.ivor_key_ivok == position.ivop_key_ivok &&
                            r.ivor_key_ivop == position.ivop_key_ivop && r.ivor_kennzeichen == "PR" &&
                            r.ivor_netto_rabattbetrag > 0)
                .Sum(r => r.ivor_netto_rabattbetrag);
            position.ivop_kosten = Math.Round(gesamtZuschlag / position.ivop_menge, 2);
            position.ivop_gesamt_kosten = gesamtZuschlag;
        }

        private bool _IstPositionGueltig(Ivop position)
        {
            return position.ivop_menge > 0;
        }

        /// <summary>
        /// The totals cover every position and rabatt regardless of Status, and ivok_positionen
        /// also counts positions with menge 0.
        /// </summary>
        private void _TrageSummenInIvokEin()
        {
            if (Kopf == null) return;
            Kopf.ivok_ek_brutto = _BerechneEkBrutto();
            Kopf.ivok_ek_netto = _BerechneEkNetto();
            Kopf.ivok_menge = _BerechneMengen();
            Kopf.ivok_positionen = _BerechnePositionen();
            Kopf.ivok_zuschlag = _BerechneZuschlag();
            Kopf.ivok_abschlag = _BerechneAbschlag();
        }

        private decimal _BerechneEkBrutto()
        {
            if (!_SindPositionenGueltig()) return 0;
            // Example: brutto 10.00 times 3 plus 4.00 times 2 gives 38.00.
            return Positionen.Sum(p => p.ivop_brutto * p.ivop_menge);
        }

        private decimal _BerechneEkNetto()
        {
            if (!_SindPositionenGueltig()) return 0;
            return Positionen.Sum(p => p.ivop_netto * p.ivop_menge);
        }

        private int _BerechneMengen()
        {
            if (!_SindPositionenGueltig()) return 0;
            // Enumerable.Sum over int is checked, so a total beyond int.MaxValue throws
            // OverflowException.
            return Positionen.Sum(p => p.ivop_menge);
        }

        private int _BerechnePositionen()
        {
            if (!_SindPositionenGueltig()) return 0;
            return Positionen.Count;
        }

        /// <summary>
        /// Zuschlag and Abschlag split the same two sources by sign. The sources are R rabatte, by
        /// netto amount, and positions with menge 0, by gesamt_netto. Positive values go to
        /// Zuschlag, and zero or negative ones go to Abschlag. Example: R amounts 4.00 and -1.50
        /// plus menge-0 positions at 2.00 and -3.00 give Zuschlag 6.00 and Abschlag -4.50.
        /// </summary>
        private decimal _BerechneZuschlag()
        {
            var zuschlagAusRechnungsrabatten = _BerechneZuschlagAusRechnungsrabatten();
            var zuschlagAusRechnungspositionen = _BerechneZuschlagAusRechnungspositionen();
            return zuschlagAusRechnungsrabatten + zuschlagAusRechnungspositionen;
        }

        private decimal _BerechneZuschlagAusRechnungsrabatten()
        {
            if (!_SindRabatteGueltig()) return 0;
            return Rabatte
                .Where(r => r.ivor_kennzeichen == "R" && r.ivor_netto_rabattbetrag > 0)
                .Sum(r => r.ivor_netto_rabattbetrag);
        }

        private decimal _BerechneZuschlagAusRechnungspositionen()
        {
            if (!_SindPositionenGueltig()) return 0;
            // These are the menge-0 positions that _BerechneZuschlagFuer skips; here their
            // gesamt_netto feeds the header instead.
            var gesamtZuschlaege = Positionen
                .Where(p => p.ivop_menge == 0 && p.ivop_gesamt_netto > 0)
                .ToList();
            if (gesamtZuschlaege.Any()) return gesamtZuschlaege.Sum(p => p.ivop_gesamt_netto);
            return 0;
        }

        private decimal _BerechneAbschlag()
        {
            var abschlagAusRechnungsrabatten = _BerechneAbschlagAusRechnungsrabatten();
            var abschlagAusRechnungspositionen = _BerechneAbschlagAusRechnungspositionen();
            return abschlagAusRechnungsrabatten + abschlagAusRechnungspositionen;
        }

        private decimal _BerechneAbschlagAusRechnungsrabatten()
        {
            if (!_SindRabatteGueltig()) return 0;
            return Rabatte
                .Where(r => r.ivor_kennzeichen == "R" && r.ivor_netto_rabattbetrag <= 0)
                .Sum(r => r.ivor_netto_rabattbetrag);
        }

        private decimal _BerechneAbschlagAusRechnungspositionen()
        {
            if (!_SindPositionenGueltig()) return 0;
            var gesamtAbschlaege = Positionen
                .Where(p => p.ivop_menge == 0 && p.ivop_gesamt_netto <= 0)
                .ToList();
            if (gesamtAbschlaege.Any()) return gesamtAbschlaege.Sum(p => p.ivop_gesamt_netto);
            return 0;
        }

        /// <summary>
        /// parameter is read only when a Kopf exists, so a null parameter throws
        /// NullReferenceException as soon as Kopf is set.
        /// </summary>
        private void _AktualisiereEditdat(ServerParameter parameter)
        {
            if (Kopf == null) return;
            Kopf.ivok_editdat = DatumsBereitsteller.Jetzt();
            Kopf.ivok_editor = parameter.Editor;
        }

        /// <summary>
        /// Null and empty are treated alike, so callers skip their work or return 0 without a
        /// separate null check.
        /// </summary>
        private bool _SindPositionenGueltig()
        {
            return Positionen != null && Positionen.Any();
        }

        private bool _SindRabatteGueltig()
        {
            return Rabatte != null && Rabatte.Any();
        }

        private bool _SindMwstGueltig()
        {
            return Mwst != null && Mwst.Any();
        }

        /// <summary>
        /// Unlike Equals(object), this overload does not check the runtime type, so it accepts a
        /// derived instance.
        /// </summary>
        public bool Equals(Rechnung other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(Kopf, other.Kopf) && Mwst.IstGleich(other.Mwst) && Positionen.IstGleich(other.Positionen) && Rabatte.IstGleich(other.Rabatte);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((Rechnung) obj);
        }

        /// <summary>
        /// Only the Kopf hash and the three list sizes feed the hash, not the list elements.
        /// Instances that differ only in element values therefore share a hash, and a null list
        /// adds the same 0 as an empty one.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Kopf != null ? Kopf.GetHashCode() : 0;
                hashCode = (hashCode*397) ^ (Mwst != null ? Mwst.Count : 0);
                hashCode = (hashCode*397) ^ (Positionen != null ? Positionen.Count : 0);
                hashCode = (hashCode*397) ^ (Rabatte != null ? Rabatte.Count : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// _ErmittleID, Kennzeichen, Schluessel, Bezeichnung and the indexer all throw
        /// NotSupportedException, so any code that reads them on a Rechnung fails.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            throw new NotSupportedException();
        }

        public override IComparable Kennzeichen => throw new NotSupportedException();

        public override object Schluessel => throw new NotSupportedException();

        public override string Bezeichnung => throw new NotSupportedException();

        #region IDataErrorInfo Members
        /// <summary>
        /// A plain auto-property: writes skip any change check, and Equals and GetHashCode ignore
        /// it.
        /// </summary>
        public byte Mandant { get; set; }

        public string this[string columnName] => throw new NotSupportedException();
        public string Error { get; private set; }

        #endregion
    }
}
