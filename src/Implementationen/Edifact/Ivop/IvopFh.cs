/*
 * Describes one line of a semicolon-separated text file for the FileHelpers engine. Its 22 public
 * fields are the columns, with dates in yyyyMMdd form and numbers read through custom converters.
 * Equals and GetHashCode compare and fold all 22 fields, giving value equality between parsed
 * lines. Unlike Ivop, it carries a record-type string and no mandant or key fields. It defines no
 * == operator, so == between two IvopFh compares references.
 */
using System;
using ElvoNex.Basis.FileHelper.Converter;
using FileHelpers;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// DelimitedRecord makes each semicolon-separated column fill the next field in declaration
    /// order, so inserting, removing or reordering a field shifts every later column.
    /// </summary>
    [DelimitedRecord(";")]
    public class IvopFh: IEquatable<IvopFh>
    {
        /// <summary>
        /// First column, held as a string with no converter.
        /// </summary>
        public string IvopSatzart;

        public short IvopPositionsnr;

        public string IvopRechnungsnr;

        /// <summary>
        /// Uses the exact pattern yyyyMMdd: a four-digit year, a two-digit month and a two-digit
        /// day with no separators. The same pattern applies to the other three date columns.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? IvopLieferdatum;

        public string IvopLieferscheinNr;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? IvopLieferscheindatum;

        public string IvopLieferaderesse;

        public string IvopBestellnummer;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? IvopBestelldatum;

        public string IvopAuftragsnummer;

        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? IvopAuftragsdatum;

        public string IvopKommision;

        public string IvopEan;

        public string IvopArtikelnr;

        public string IvopArtikelBezeichnung;

        /// <summary>
        /// Uses the custom DecimalConverter without an argument, as IvopMwstSatz does.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter))]
        public decimal IvopPositionsbetrag;

        /// <summary>
        /// IvopMenge and the two unit prices below pass "4" to their converters, while
        /// IvopPositionsbetrag and IvopMwstSatz pass nothing. Changing one argument therefore
        /// affects only that column.
        /// </summary>
        [FieldConverter(typeof(IntegerConverter), "4")]
        public int IvopMenge;

        public string IvopMengeneinheit;

        [FieldConverter(typeof(DecimalConverter), "4")]
        public decimal IvopEinzelpreisNetto;

        [FieldConverter(typeof(DecimalConverter), "4")]
        public decimal IvopEinzelpreisBrutto;

        [FieldConverter(typeof(DecimalConverter))]
        public decimal IvopMwstSatz;

        public string IvopArtikelspezifikation;

        /// <summary>
        /// Compares all 22 columns field by field. Strings compare ordinally with null equal to
        /// null, nullable dates compare equal when both are empty, and decimals compare by numeric
        /// value.
        /// </summary>
        public bool Equals(IvopFh other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return string.Equals(IvopSatzart, other.IvopSatzart) && IvopPositionsnr == other.IvopPositionsnr && string.Equals(IvopRechnungsnr, other.IvopRechnungsnr) && IvopLieferdatum.Equals(other.IvopLieferdatum) && string.Equals(IvopLieferscheinNr, other.IvopLieferscheinNr) && IvopLieferscheindatum.Equals(other.IvopLieferscheindatum) && string.Equals(IvopLieferaderesse, other.IvopLieferaderesse) && string.Equals(IvopBestellnummer, other.IvopBestellnummer) && IvopBestelldatum.Equals(other.IvopBestelldatum) && string.Equals(IvopAuftragsnummer, other.IvopAuftragsnummer) && IvopAuftragsdatum.Equals(other.IvopAuftragsdatum) && string.Equals(IvopKommision, other.IvopKommision) && string.Equals(IvopEan, other.IvopEan) && string.Equals(IvopArtikelnr, other.IvopArtikelnr) && string.Equals(IvopArtikelBezeichnung, other.IvopArtikelBezeichnung) && IvopPositionsbetrag == other.IvopPositionsbetrag && IvopMenge == other.IvopMenge && string.Equals(IvopMengeneinheit, other.IvopMengeneinheit) && IvopEinzelpreisNetto == other.IvopEinzelpreisNetto && IvopEinzelpreisBrutto == other.IvopEinzelpreisBrutto && IvopMwstSatz == other.IvopMwstSatz && string.Equals(IvopArtikelspezifikation, other.IvopArtikelspezifikation);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires an exact runtime-type match, so an instance of a derived record type never
            // equals an IvopFh.
            if (obj.GetType() != GetType()) return false;
            return Equals((IvopFh) obj);
        }

        /// <summary>
        /// Uses the same 397 multiply-and-XOR fold as Ivop over the 22 fields, in the order Equals
        /// uses. Null strings and empty dates add 0, and unchecked lets overflow wrap.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = IvopSatzart != null ? IvopSatzart.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ IvopPositionsnr.GetHashCode();
                hashCode = (hashCode * 397) ^ (IvopRechnungsnr != null ? IvopRechnungsnr.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IvopLieferdatum.GetHashCode();
                hashCode = (hashCode * 397) ^ (IvopLieferscheinNr != null ? IvopLieferscheinNr.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IvopLieferscheindatum.GetHashCode();
                hashCode = (hashCode * 397) ^ (IvopLieferaderesse != null ? IvopLieferaderesse.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (IvopBestellnummer != null ? IvopBestellnummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IvopBestelldatum.GetHashCode();
                hashCode = (hashCode * 397) ^ (IvopAuftragsnummer != null ? IvopAuftragsnummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IvopAuftragsdatum.GetHashCode();
                hashCode = (hashCode * 397) ^ (IvopKommision != null ? IvopKommision.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (IvopEan != null ? IvopEan.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (IvopArtikelnr != null ? IvopArtikelnr.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (IvopArtikelBezeichnung != null ? IvopArtikelBezeichnung.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IvopPositionsbetrag.GetHashCode();
                // The int quantity is XORed in directly, which gives the same result as its
                // GetHashCode.
                hashCode = (hashCode * 397) ^ IvopMenge;
                hashCode = (hashCode * 397) ^ (IvopMengeneinheit != null ? IvopMengeneinheit.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ IvopEinzelpreisNetto.GetHashCode();
                hashCode = (hashCode * 397) ^ IvopEinzelpreisBrutto.GetHashCode();
                hashCode = (hashCode * 397) ^ IvopMwstSatz.GetHashCode();
                hashCode = (hashCode * 397) ^ (IvopArtikelspezifikation != null ? IvopArtikelspezifikation.GetHashCode() : 0);
                return hashCode;
            }
        }

    }
}
