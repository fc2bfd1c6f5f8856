/*
 * Describes one line of a semicolon-separated IVOK file for the FileHelpers library. The public
 * fields, in declaration order, are the columns, and the attributes tell FileHelpers how to parse
 * yyyyMMdd dates and amounts. Equality comes from three methods: the typed Equals, Equals(object)
 * and GetHashCode. All three use the same subset of fields, so records can serve as keys in
 * hash-based collections. Every field is public and writable, so a record's hash can change after
 * it is created.
 */
namespace GlobaleDefinitionen
{
    using System;

    using FileHelpers;

    /// <summary>
    /// FileHelpers splits each line at ';' and assigns the pieces to the public fields in
    /// declaration order. Reordering, inserting or removing a field therefore shifts every later
    /// column. The three yyyyMMdd-converted DateTime fields always come out at midnight.
    /// </summary>
    [DelimitedRecord(";")]
    public class IvokFh : IEquatable<IvokFh>
    {
        /// <summary>Ausfüllen mit IVOK</summary>
        public string IvokSatzart;

        /// <summary>
        ///   GLN (13ziff.)
        /// </summary>
        public string IvokGlnLieferant;

        /// <summary>
        ///   Lieferantennummer i.d.R. aus der GLN, zurzeit gAAAA.
        /// </summary>
        public int IvokLiefNr;

        /// <summary>
        ///   Lieferantenname aus LIEF
        /// </summary>
        public string IvokLiefName;

        /// <summary>
        /// Rechnungsnummer des Lieferanten
        /// </summary>
        public string IvokRechnungsnrLief;

        /// <summary>
        ///   Nachgemachte Rechnungsnr im Format LIEFANUM/YJJJJ/TNR.
        /// </summary>
        public string IvokRechnungsnr;

        /// <summary>
        ///   Rechnungsdatum im Format JJJJMMTT
        /// </summary>
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime IvokRechnungsdatum;

        /// <summary>
        ///   Waehrung gemaess DIN ISO 4217
        /// </summary>
        public string IvokWaehrung;

        /// <summary>
        /// Netto-Umsatz Steuersatz 0
        /// </summary>
        [FieldConverter(typeof(DecimalConverter))]
        public decimal? IvokNettoMwstOhne;

        /// <summary>
        /// Netto-Umsatz Steuersatz 7
        /// </summary>
        [FieldConverter(typeof(DecimalConverter))]
        public decimal IvokNettoMwstHalb;

        /// <summary>
        /// MWST-Betrag zu ermäßigtem Satz
        /// </summary>
        [FieldConverter(typeof(DecimalConverter))]
        public decimal IvokMwstHalb;

        /// <summary>
        /// Netto-Umsatz Steuersatz 19
        /// </summary>
        [FieldConverter(typeof(DecimalConverter))]
        public decimal IvokNettoMwstVoll;

        /// <summary>
        /// MWST-Betrag zum vollem Satz
        /// </summary>
        [FieldConverter(typeof(DecimalConverter))]
        public decimal IvokMwstVoll;

        /// <summary>
        /// Wird nicht befüllt, sieht aber wie MWST-Betrag im ermäßigtem Satz aus
        /// </summary>
        public decimal IvokNichtbeleg1;

        /// <summary>
        /// Wird nicht befüllt, sieht aber wie MWST-Betrag im Vollsatz aus.
        /// </summary>
        public decimal IvokNichtbeleg2;

        /// <summary>
        ///   Brutto-Gesamtbetrag.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter))]
        public decimal IvokBruttoBetrag;

        /// <summary>
        ///   Skontierfaehiger Betrag brutto.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter))]
        public decimal IvokSkontierfaehigerBetrag;

        /// <summary>
        ///   Skontobetrag brutto.
        /// </summary>
        [FieldConverter(typeof(DecimalConverter))]
        public decimal IvokSkontoBetrag;

        /// <summary>
        ///   Eingabedatum der Rechnung im Format JJJJMMTT.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime IvokBuchungsdatum;

        /// <summary>
        /// Leer
        /// </summary>
        public string IvokFreifeld1;

        /// <summary>
        /// Leer
        /// </summary>
        public string IvokFreifeld2;

        /// <summary>
        /// Leer
        /// </summary>
        public string IvokFreifeld3;

        /// <summary>
        /// Leer
        /// </summary>
        public string IvokFreifeld4;

        /// <summary>
        /// Leer
        /// </summary>
        public string IvokFreifeld5;

        /// <summary>
        /// Leer
        /// </summary>
        public string IvokFreifeld6;

        /// <summary>
        /// Leer
        /// </summary>
        public string IvokFreifeld7;

        /// <summary>
        /// Leer
        /// </summary>
        public string IvokFreifeld8;

        /// <summary>
        /// Leer
        /// </summary>
        public string IvokFreifeld9;

        /// <summary>
        /// Leer
        /// </summary>
        public string IvokFreifeld10;

        /// <summary>
        ///   Skontodatum im Format JJJJMMTT.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? IvokSkontosdatum;

        /// <summary>
        /// Satz in %
        /// </summary>
        [FieldNullValue(typeof(decimal), "0")]
        [FieldConverter(typeof(DecimalConverter))]
        public decimal? IvokSkontoprozent;

        /// <summary>
        /// Das gleiche Datum wie in ivok_skontodatum
        /// </summary>
        [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime IvokValutaDatum;

        /// <summary>
        /// Compares field by field with short-circuit &amp;&amp;. Strings use static string.Equals,
        /// which accepts nulls and compares ordinally. Dates use DateTime.Equals, which compares
        /// ticks. Amounts use ==, which for decimal compares numeric value, so 1.0 equals 1.00.
        /// IvokFreifeld6 to IvokFreifeld10 are not compared, so records differing only there count
        /// as equal. GetHashCode leaves out the same five fields, which keeps equal records on
        /// equal hash codes.
        /// </summary>
        public bool Equals(IvokFh other)
        {
            // A null argument is never equal. This check also stops the field accesses on other
            // from throwing.
            if (ReferenceEquals(null, other)) {
                return false;
            }

            // The same reference is equal without comparing any field.
            if (ReferenceEquals(this, other)) {
                return true;
            }

            // For the decimal? fields IvokNettoMwstOhne and IvokSkontoprozent, == is true when
            // both are null, false when only one is, and otherwise compares values. The DateTime?
            // comparison of IvokSkontosdatum via Equals follows the same three cases.
            return string.Equals(
                       IvokSatzart,
                       other.IvokSatzart)
                   && string.Equals(
                       IvokGlnLieferant,
                       other.IvokGlnLieferant)
                   && IvokLiefNr == other.IvokLiefNr
                   && string.Equals(
                       IvokLiefName,
                       other.IvokLiefName)
                   && string.Equals(
                       IvokRechnungsnrLief,
                       other.IvokRechnungsnrLief)
                   && string.Equals(
                       IvokRechnungsnr,
                       other.IvokRechnungsnr)
                   && IvokRechnungsdatum.Equals(
                       other.IvokRechnungsdatum)
                   && string.Equals(
                       IvokWaehrung,
                       other.IvokWaehrung)
                   && IvokNettoMwstOhne == other.IvokNettoMwstOhne
                   && IvokNettoMwstHalb == other.IvokNettoMwstHalb
                   && IvokMwstHalb == other.IvokMwstHalb
                   && IvokNettoMwstVoll == other.IvokNettoMwstVoll
                   && IvokMwstVoll == other.IvokMwstVoll
                   && IvokNichtbeleg1 == other.IvokNichtbeleg1
                   && IvokNichtbeleg2 == other.IvokNichtbeleg2
                   && IvokBruttoBetrag == other.IvokBruttoBetrag
                   && IvokSkontierfaehigerBetrag
                   == other.IvokSkontierfaehigerBetrag
                   && IvokSkontoBetrag == other.IvokSkontoBetrag
                   && IvokBuchungsdatum.Equals(
                       other.IvokBuchungsdatum)
                   && string.Equals(
                       IvokFreifeld1,
                       other.IvokFreifeld1)
                   && string.Equals(
                       IvokFreifeld2,
                       other.IvokFreifeld2)
                   && string.Equals(
                       IvokFreifeld3,
                       other.IvokFreifeld3)
                   && string.Equals(
                       IvokFreifeld4,
                       other.IvokFreifeld4)
                   && string.Equals(
                       IvokFreifeld5,
                       other.IvokFreifeld5)
                   && IvokSkontosdatum.Equals(other.IvokSkontosdatum)
                   && IvokSkontoprozent == other.IvokSkontoprozent
                   && IvokValutaDatum.Equals(
                       other.IvokValutaDatum);
        }

        /// <summary>
        /// Entry point for non-generic callers such as object.Equals and untyped collections. It
        /// reaches the typed Equals only after the null, reference and runtime-type checks.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            // An exact runtime-type match, not an "is" test. An instance of a class derived from
            // IvokFh never equals a plain IvokFh, which keeps equality symmetric.
            if (obj.GetType() != this.GetType()) {
                return false;
            }

            // The cast cannot fail, because the check above has already matched obj's runtime type
            // to this one.
            return this.Equals((IvokFh)obj);
        }

        /// <summary>
        /// Folds each compared field into one int by multiplying the running value by 397 and
        /// XOR-ing the next field's hash. The fields and their order follow Equals. A null string
        /// contributes 0, as does a null decimal? or DateTime?, since Nullable's GetHashCode
        /// returns 0 without a value.
        /// </summary>
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            int hashCode = this.IvokSatzart != null
                               ? this.IvokSatzart.GetHashCode() : 0;
            hashCode = (hashCode * 397)
                       ^ (this.IvokGlnLieferant != null
                              ? this.IvokGlnLieferant.GetHashCode() : 0);
            // Example: with a running value of 1 and IvokLiefNr 5, this gives 1 * 397 = 397, then
            // 397 XOR 5 = 392. In the default unchecked context, larger products wrap around int's
            // range instead of throwing.
            hashCode = (hashCode * 397) ^ this.IvokLiefNr;
            hashCode = (hashCode * 397)
                       ^ (this.IvokLiefName != null
                              ? this.IvokLiefName.GetHashCode() : 0);
            hashCode = (hashCode * 397)
                       ^ (this.IvokRechnungsnrLief != null
                              ? this.IvokRechnungsnrLief.GetHashCode() : 0);
            hashCode = (hashCode * 397)
                       ^ (this.IvokRechnungsnr != null
                              ? this.IvokRechnungsnr.GetHashCode() : 0);
            hashCode = (hashCode * 397)
                       ^ this.IvokRechnungsdatum.GetHashCode();
            hashCode = (hashCode * 397)
                       ^ (this.IvokWaehrung != null
                              ? this.IvokWaehrung.GetHashCode() : 0);
            // decimal's hash follows its numeric value, so 1.0 and 1.00 hash alike, matching the
            // == comparison in Equals.
            hashCode = (hashCode * 397)
                       ^ this.IvokNettoMwstOhne.GetHashCode();
            hashCode = (hashCode * 397)
                       ^ this.IvokNettoMwstHalb.GetHashCode();
            hashCode = (hashCode * 397) ^ this.IvokMwstHalb.GetHashCode();
            hashCode = (hashCode * 397)
                       ^ this.IvokNettoMwstVoll.GetHashCode();
            hashCode = (hashCode * 397) ^ this.IvokMwstVoll.GetHashCode();
            hashCode = (hashCode * 397) ^ this.IvokNichtbeleg1.GetHashCode();
            hashCode = (hashCode * 397) ^ this.IvokNichtbeleg2.GetHashCode();
            hashCode = (hashCode * 397) ^ this.IvokBruttoBetrag.GetHashCode();
            hashCode = (hashCode * 397)
                       ^ this.IvokSkontierfaehigerBetrag.GetHashCode();
            hashCode = (hashCode * 397) ^ this.IvokSkontoBetrag.GetHashCode();
            hashCode = (hashCode * 397)
                       ^ this.IvokBuchungsdatum.GetHashCode();
            hashCode = (hashCode * 397)
                       ^ (this.IvokFreifeld1 != null
                              ? this.IvokFreifeld1.GetHashCode() : 0);
            hashCode = (hashCode * 397)
                       ^ (this.IvokFreifeld2 != null
                              ? this.IvokFreifeld2.GetHashCode() : 0);
            hashCode = (hashCode * 397)
                       ^ (this.IvokFreifeld3 != null
                              ? this.IvokFreifeld3.GetHashCode() : 0);
            hashCode = (hashCode * 397)
                       ^ (this.IvokFreifeld4 != null
                              ? this.IvokFreifeld4.GetHashCode() : 0);
            hashCode = (hashCode * 397)
                       ^ (this.IvokFreifeld5 != null
                              ? this.IvokFreifeld5.GetHashCode() : 0);
            hashCode = (hashCode * 397)
                       ^ this.IvokSkontosdatum.GetHashCode();
            hashCode = (hashCode * 397)
                       ^ this.IvokSkontoprozent.GetHashCode();
            hashCode = (hashCode * 397) ^ this.IvokValutaDatum.GetHashCode();
            // The result depends on public mutable fields. Changing any of them while the record
            // sits in a HashSet or serves as a dictionary key leaves it in the wrong bucket.
            return hashCode;
        }
    }
}
