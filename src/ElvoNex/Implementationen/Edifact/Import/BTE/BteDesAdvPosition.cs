/*
 * Describes one semicolon-separated position line for FileHelpers and gives it value equality.
 * FileHelpers fills the fields in declaration order from the columns of a line, trimming each
 * value and parsing the three date columns with the pattern yyyyMMdd, so reordering the fields
 * changes which column lands in which field. VerpackungsdatenKey is optional in the line and is
 * stamped by BteDesAdvPositionenZerleger while parsing. Equals and GetHashCode cover every field,
 * so two positions with identical values count as equal in hash-based collections.
 */
using System;
using FileHelpers;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    /// <summary>
    /// FileHelpers skips empty lines and splits each remaining line at ';' into the fields below,
    /// in the order they are declared.
    /// </summary>
    [IgnoreEmptyLines]
    [DelimitedRecord(";")]
    public class BteDesAdvPosition : IEquatable<BteDesAdvPosition>
    {
        [FieldTrim(TrimMode.Both)] public string Satzschluessel;

        /// <summary>
        /// Must be a whole number after trimming; a non-numeric column makes the conversion fail
        /// for the whole line.
        /// </summary>
        [FieldTrim(TrimMode.Both)] public int Positionsnummer;

        [FieldTrim(TrimMode.Both)] public string AuftragsnummerLieferant;

        [FieldTrim(TrimMode.Both)] public string Lieferscheinnummer;

        /// <summary>
        /// Non-nullable date, so the column must hold eight digits in yyyyMMdd form; unlike
        /// Versanddatum and Auftragsdatum, it cannot stay without a value.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime Lieferscheindatum;

        /// <summary>
        /// Nullable, so equality and hashing treat a missing date as its own value: two missing
        /// dates are equal, and a missing date never equals a set one.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? Versanddatum;

        [FieldTrim(TrimMode.Both)] public string AuftragsnummerKaeufer;

        [FieldTrim(TrimMode.Both)] public string PositionsnummerAuftrag;

        [FieldTrim(TrimMode.Both)]
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? Auftragsdatum;

        [FieldTrim(TrimMode.Both)] public string GlnKaeufer;

        [FieldTrim(TrimMode.Both)] public string GlnLieferant;
        [FieldTrim(TrimMode.Both)] public string GlnWarenempfaenger;
        [FieldTrim(TrimMode.Both)] public string Gtin;
        [FieldTrim(TrimMode.Both)] public string LieferantenArtikelnummer;
        [FieldTrim(TrimMode.Both)] public string Groesse;
        [FieldTrim(TrimMode.Both)] public string Farbnummer;
        [FieldTrim(TrimMode.Both)] public string Farbbezeichnung;
        [FieldTrim(TrimMode.Both)] public string Artikelbeschreibung;
        /// <summary>
        /// Parsed as a whole number, so a fractional quantity in this column cannot be stored here.
        /// </summary>
        [FieldTrim(TrimMode.Both)] public int Liefermenge;
        [FieldTrim(TrimMode.Both)] public string Masseinheit;
        [FieldTrim(TrimMode.Both)] public string NummerDerBestellbestaetigung;
        [FieldTrim(TrimMode.Both)] public string KaeuferArtikelnummer;
        [FieldTrim(TrimMode.Both)] public string GlnDerVertriebsschiene;
        [FieldTrim(TrimMode.Both)] public string ZusaetzlichePartneridLieferant;

        [FieldTrim(TrimMode.Both)] public string GlnFiliale;

        [FieldTrim(TrimMode.Both)] public string GlnSpediteur;

        [FieldTrim(TrimMode.Both)] public string Einkaufsabteilung;

        [FieldTrim(TrimMode.Both)] public string Epc;

        [FieldTrim(TrimMode.Both)] public decimal? Ek;
        
        /// <summary>
        /// Marked optional so a line may end before this column; the position parser assigns it
        /// from its VERPAC counter, leaving it null for positions read before any VERPAC line.
        /// </summary>
        [FieldOptional]
        public int? VerpackungsdatenKey;
        /// <summary>
        /// _Original and _Fehler are optional trailing columns held in private fields and exposed
        /// through the Original and Fehler properties below; both take part in equality, so two
        /// positions with the same data but different Fehler text are not equal.
        /// </summary>
        [FieldOptional]
        private string _Original;

        [FieldOptional]
        private string _Fehler;
        public string Original
        {
            get { return _Original; }
            set { _Original = value; }
        }

        public string Fehler
        {
            get { return _Fehler; }
            set { _Fehler = value; }
        }

        /// <summary>
        /// Compares every field. Strings use ordinal string.Equals, which treats two nulls as
        /// equal; the nullable dates, Ek and VerpackungsdatenKey count null against null as equal
        /// and null against a value as unequal. The reference checks make a null argument false and
        /// the same instance true without walking the fields.
        /// </summary>
        public bool Equals(BteDesAdvPosition other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return string.Equals(Satzschluessel, other.Satzschluessel) && Positionsnummer == other.Positionsnummer && string.Equals(AuftragsnummerLieferant, other.AuftragsnummerLieferant) && string.Equals(Lieferscheinnummer, other.Lieferscheinnummer) && Lieferscheindatum.Equals(other.Lieferscheindatum) && Versanddatum.Equals(other.Versanddatum) && string.Equals(AuftragsnummerKaeufer, other.AuftragsnummerKaeufer) && string.Equals(PositionsnummerAuftrag, other.PositionsnummerAuftrag) && Auftragsdatum.Equals(other.Auftragsdatum) && string.Equals(GlnKaeufer, other.GlnKaeufer) && string.Equals(GlnLieferant, other.GlnLieferant) && string.Equals(GlnWarenempfaenger, other.GlnWarenempfaenger) && string.Equals(Gtin, other.Gtin) && string.Equals(LieferantenArtikelnummer, other.LieferantenArtikelnummer) && string.Equals(Groesse, other.Groesse) && string.Equals(Farbnummer, other.Farbnummer) && string.Equals(Farbbezeichnung, other.Farbbezeichnung) && string.Equals(Artikelbeschreibung, other.Artikelbeschreibung) && Liefermenge == other.Liefermenge && string.Equals(Masseinheit, other.Masseinheit) && string.Equals(NummerDerBestellbestaetigung, other.NummerDerBestellbestaetigung) && string.Equals(KaeuferArtikelnummer, other.KaeuferArtikelnummer) && string.Equals(GlnDerVertriebsschiene, other.GlnDerVertriebsschiene) && string.Equals(ZusaetzlichePartneridLieferant, other.ZusaetzlichePartneridLieferant) && string.Equals(GlnFiliale, other.GlnFiliale) && string.Equals(GlnSpediteur, other.GlnSpediteur) && string.Equals(Einkaufsabteilung, other.Einkaufsabteilung) && string.Equals(Epc, other.Epc) && Ek == other.Ek && VerpackungsdatenKey == other.VerpackungsdatenKey && string.Equals(_Original, other._Original) && string.Equals(_Fehler, other._Fehler);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // The exact type must match, so an instance of a derived type is never equal to a
            // BteDesAdvPosition, even with identical fields.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((BteDesAdvPosition) obj);
        }

        /// <summary>
        /// Hashes the same fields that Equals compares, so equal positions always get equal hash
        /// codes.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the repeated multiplication by 397 wrap around on overflow instead of
            // throwing when checked arithmetic is on.
            unchecked
            {
                // Worked example: with Satzschluessel null the start value is 0; Positionsnummer 5
                // gives (0*397)^5 = 5; a null AuftragsnummerLieferant then gives (5*397)^0 = 1985,
                // and so on. Each null string contributes 0.
                int hashCode = Satzschluessel != null ? Satzschluessel.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ Positionsnummer;
                hashCode = (hashCode * 397) ^ (AuftragsnummerLieferant != null ? AuftragsnummerLieferant.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Lieferscheinnummer != null ? Lieferscheinnummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Lieferscheindatum.GetHashCode();
                // A nullable without a value hashes to 0, which fits Equals treating two missing
                // dates as equal.
                hashCode = (hashCode * 397) ^ Versanddatum.GetHashCode();
                hashCode = (hashCode * 397) ^ (AuftragsnummerKaeufer != null ? AuftragsnummerKaeufer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (PositionsnummerAuftrag != null ? PositionsnummerAuftrag.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Auftragsdatum.GetHashCode();
                hashCode = (hashCode * 397) ^ (GlnKaeufer != null ? GlnKaeufer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (GlnLieferant != null ? GlnLieferant.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (GlnWarenempfaenger != null ? GlnWarenempfaenger.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Gtin != null ? Gtin.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (LieferantenArtikelnummer != null ? LieferantenArtikelnummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Groesse != null ? Groesse.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Farbnummer != null ? Farbnummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Farbbezeichnung != null ? Farbbezeichnung.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Artikelbeschreibung != null ? Artikelbeschreibung.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Liefermenge;
                hashCode = (hashCode * 397) ^ (Masseinheit != null ? Masseinheit.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (NummerDerBestellbestaetigung != null ? NummerDerBestellbestaetigung.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (KaeuferArtikelnummer != null ? KaeuferArtikelnummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (GlnDerVertriebsschiene != null ? GlnDerVertriebsschiene.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ZusaetzlichePartneridLieferant != null ? ZusaetzlichePartneridLieferant.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (GlnFiliale != null ? GlnFiliale.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (GlnSpediteur != null ? GlnSpediteur.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Einkaufsabteilung != null ? Einkaufsabteilung.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Epc != null ? Epc.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Ek.GetHashCode();
                hashCode = (hashCode * 397) ^ VerpackungsdatenKey.GetHashCode();
                hashCode = (hashCode * 397) ^ (_Original != null ? _Original.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_Fehler != null ? _Fehler.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
