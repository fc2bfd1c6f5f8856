/*
 * Holds one semicolon-delimited packaging-data record for FileHelpers; every field is trimmed on
 * both sides and empty lines are skipped. Columns map to the public fields in declaration order.
 * Numeric fields are nullable, so an empty column gives null instead of failing the line. Besides
 * the parsed columns the record carries a hidden key and two optional trailing string columns,
 * _Original and _Fehler, exposed through properties. Equality and hashing cover every one of these
 * fields.
 */
using System;
using FileHelpers;
using JetBrains.Annotations;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    [DelimitedRecord(";")]
    [IgnoreEmptyLines]
    public class BteDesAdvVerpackungsdaten : IEquatable<BteDesAdvVerpackungsdaten>
    {
        [FieldTrim(TrimMode.Both)]
        public string Satzschluessel;

        [FieldTrim(TrimMode.Both)]
        public string Identifikationsnummer;

        /// <summary>
        /// Trimmed before conversion, so " 3 " reads as 3 and an empty column as null.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public int? AnzahlPackstuecke;

        [FieldTrim(TrimMode.Both)]
        public string Verpackungsart;

        [FieldTrim(TrimMode.Both)]
        public decimal? GesamtNettogewicht;

        [FieldTrim(TrimMode.Both)]
        public decimal? GesamtBruttogewicht;

        [FieldTrim(TrimMode.Both)]
        public string MasseinheitGewicht;

        [FieldTrim(TrimMode.Both)]
        public decimal? Laenge;

        [FieldTrim(TrimMode.Both)]
        public decimal? Breite;

        [FieldTrim(TrimMode.Both)]
        public decimal? Hoehe;

        [FieldTrim(TrimMode.Both)]
        public string MasseinheitAbmessungen;

        [FieldTrim(TrimMode.Both)]
        public string Markierungshinweis;

        [FieldTrim(TrimMode.Both)]
        public string IdentifikationsnummerNveVon;

        [FieldTrim(TrimMode.Both)]
        public string IdentifikationsnummerNveBis;

        /// <summary>
        /// FieldHidden keeps this key off the line in both directions, so after parsing it holds
        /// the default 0.
        /// </summary>
        [FieldHidden]
        public int VerpackungsdatenKey;

        /// <summary>
        /// Optional, so a line ending after IdentifikationsnummerNveBis still parses and leaves
        /// this field null; _Fehler below follows the same rule as the next column.
        /// </summary>
        [FieldOptional]
        [UsedImplicitly]
        private string _Original;

        [FieldOptional]
        [UsedImplicitly]
        private string _Fehler;

        #region Eigenschaften

        /// <summary>
        /// FileHelpers fills the private fields; these properties give other code read and write
        /// access to them.
        /// </summary>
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

        #endregion

        /// <summary>
        /// Compares field by field. Nullable numbers are equal when both are null or both hold
        /// equal values, and strings compare ordinally and case-sensitively.
        /// </summary>
        public bool Equals(BteDesAdvVerpackungsdaten other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return string.Equals(Satzschluessel, other.Satzschluessel) && string.Equals(Identifikationsnummer, other.Identifikationsnummer) && AnzahlPackstuecke == other.AnzahlPackstuecke && string.Equals(Verpackungsart, other.Verpackungsart) && GesamtNettogewicht == other.GesamtNettogewicht && GesamtBruttogewicht == other.GesamtBruttogewicht && string.Equals(MasseinheitGewicht, other.MasseinheitGewicht) && Laenge == other.Laenge && Breite == other.Breite && Hoehe == other.Hoehe && string.Equals(MasseinheitAbmessungen, other.MasseinheitAbmessungen) && string.Equals(Markierungshinweis, other.Markierungshinweis) && string.Equals(IdentifikationsnummerNveVon, other.IdentifikationsnummerNveVon) && string.Equals(IdentifikationsnummerNveBis, other.IdentifikationsnummerNveBis) && VerpackungsdatenKey == other.VerpackungsdatenKey && string.Equals(_Original, other._Original) && string.Equals(_Fehler, other._Fehler);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a derived instance never equals a base
            // instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((BteDesAdvVerpackungsdaten) obj);
        }

        /// <summary>
        /// Folds every field that Equals compares, using multiply-by-397 and XOR. Null strings and
        /// empty nullables contribute 0. unchecked lets the multiplication wrap instead of throwing
        /// on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (Satzschluessel != null ? Satzschluessel.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Identifikationsnummer != null ? Identifikationsnummer.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ AnzahlPackstuecke.GetHashCode();
                hashCode = (hashCode*397) ^ (Verpackungsart != null ? Verpackungsart.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ GesamtNettogewicht.GetHashCode();
                hashCode = (hashCode*397) ^ GesamtBruttogewicht.GetHashCode();
                hashCode = (hashCode*397) ^ (MasseinheitGewicht != null ? MasseinheitGewicht.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Laenge.GetHashCode();
                hashCode = (hashCode*397) ^ Breite.GetHashCode();
                hashCode = (hashCode*397) ^ Hoehe.GetHashCode();
                hashCode = (hashCode*397) ^ (MasseinheitAbmessungen != null ? MasseinheitAbmessungen.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Markierungshinweis != null ? Markierungshinweis.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (IdentifikationsnummerNveVon != null ? IdentifikationsnummerNveVon.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (IdentifikationsnummerNveBis != null ? IdentifikationsnummerNveBis.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ VerpackungsdatenKey;
                hashCode = (hashCode*397) ^ (_Original != null ? _Original.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (_Fehler != null ? _Fehler.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
