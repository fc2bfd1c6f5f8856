/*
 * Maps one position line of a semicolon-separated BTE order response onto typed fields and gives
 * it value equality over every field. FileHelpers fills the fields in declaration order, so each
 * field's place in the class is its column number. It converts dates from yyyyMMdd and numbers to
 * int or decimal. BteOrdRsp compares its position lists by Equals, and the Ordk and Ordp
 * converters read these fields to build order records.
 */
using System;
using FileHelpers;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    /// <summary>
    /// Empty lines are skipped, and every field below is one column between semicolons. Adding or
    /// moving a field changes which column every later field reads.
    /// </summary>
    [IgnoreEmptyLines]
    [DelimitedRecord(";")]
    public class BteOrdRspPosition : IStandardImportZeile
    {
        [FieldTrim(TrimMode.Both)]
        public string Schluessel;
        [FieldTrim(TrimMode.Both)]
        public string Nummer;
        [FieldTrim(TrimMode.Both)]
        public string Funktion;
        /// <summary>
        /// Unlike the two delivery dates this is not nullable. Surrounding blanks are trimmed
        /// first, then the text is read as four digits of year, two of month and two of day.
        /// </summary>
        [FieldTrim(TrimMode.Both), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime Datum;
        [FieldTrim(TrimMode.Both)]
        public string AuftragsnummerLieferant;
        [FieldTrim(TrimMode.Both)]
        public string AuftragsnummerMobi;
        [FieldTrim(TrimMode.Both)]
        public string AuftragsnummerKaeufer;
        /// <summary>
        /// Nullable, so it can hold no value. The Ordp converter uses it as the delivery date and
        /// falls back on LieferdatumBis, then on today's date. The Ordk converter copies it into
        /// both ordk_liefertermin and ordk_liefertermin_von, taking it from the first position
        /// only.
        /// </summary>
        [FieldTrim(TrimMode.Both), FieldConverter(ConverterKind.Date, "yyyyMMdd")]
        public DateTime? LieferdatumVon;
        /// <summary>
        /// Uses the same converter and trimming as LieferdatumVon; the attribute order differs but
        /// has no effect.
        /// </summary>
        [FieldConverter(ConverterKind.Date, "yyyyMMdd"), FieldTrim(TrimMode.Both)]
        public DateTime? LieferdatumBis;
        [FieldTrim(TrimMode.Both)]
        public string GlnKaeufer;
        [FieldTrim(TrimMode.Both)]
        public string GlnLieferant;
        [FieldTrim(TrimMode.Both)]
        public string GlnWarenempfaenger;
        [FieldTrim(TrimMode.Both)]
        public string GlnRechnungsempfaenger;
        [FieldTrim(TrimMode.Both)]
        public string GlnRechnungssteller;
        [FieldTrim(TrimMode.Both)]
        public string Waehrung;
        [FieldTrim(TrimMode.Both)]
        public string NummerWerbeaktion;
        [FieldTrim(TrimMode.Both)]
        public string NummerPreisliste;
        /// <summary>
        /// Read from the file but not used for the Ordp key, which the Ordp converter numbers by
        /// list position starting at 1.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public int Positionsnummer;
        [FieldTrim(TrimMode.Both)]
        public string KennzeichenHauptOderUnterposition;
        [FieldTrim(TrimMode.Both)]
        public string Aktivitaet;
        /// <summary>
        /// Copied into ordp_ean by the Ordp converter.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public string Gtin;
        [FieldTrim(TrimMode.Both)]
        public string ArtikelnummerLieferant;
        [FieldTrim(TrimMode.Both)]
        public string ArtikelnummerKaeufer;
        [FieldTrim(TrimMode.Both)]
        public string Groesse;
        [FieldTrim(TrimMode.Both)]
        public string Farbnummer;
        [FieldTrim(TrimMode.Both)]
        public string Farbbezeichnung;
        [FieldTrim(TrimMode.Both)]
        public string Artikelbeschreibung;
        /// <summary>
        /// Copied unchanged into ordp_menge by the Ordp converter.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public int Bestellmenge;
        [FieldTrim(TrimMode.Both)]
        public string Masseinheit;
        /// <summary>
        /// Nullable, unlike Bestellmenge, so it can hold no value at all; Equals treats two missing
        /// values as equal.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public int? Mengenabweichung;
        [FieldTrim(TrimMode.Both)]
        public string Liefermengenabweichungsgrund;
        [FieldTrim(TrimMode.Both)]
        public string Aenderungsgrund;
        /// <summary>
        /// Kept as the raw number from the file. The Ordp converter divides it by 100 for
        /// ordp_ek_netto, so 1999 becomes 19.99, and a missing value stays null.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public decimal? Nettopreis;
        /// <summary>
        /// Handled like Nettopreis: divided by 100 into ordp_vk_soll, so 2500 becomes 25.00, or
        /// null when absent.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public decimal? VkPreisEmpf;
        [FieldTrim(TrimMode.Both)]
        public string Stornogrund;
        /// <summary>
        /// Becomes ordk_gln_lieferort in the Ordk converter, taken from the first position only.
        /// </summary>
        [FieldTrim(TrimMode.Both)]
        public string GlnFiliale;
        [FieldTrim(TrimMode.Both)]
        public string FreierText;
        [FieldTrim(TrimMode.Both)]
        public string Preisbasis;
        /// <summary>
        /// This field and the next are optional, so lines that end after Preisbasis still parse and
        /// leave both null. FileHelpers accepts optional fields only at the end, so any field added
        /// after these must also be optional.
        /// </summary>
        [FieldOptional]
        public string GeschaeftsmodellVariante;
        [FieldOptional]
        public string ReferenzPositionsnummerAuftrag;
        #region Interface
        /// <summary>
        /// Interface field for IStandardImportZeile. It is an optional column after all the data
        /// columns, so it stays null unless the line has extra columns.
        /// </summary>
        [FieldOptional]
        private string _Original;
        public string Original
        {
            get { return _Original; }
            set { _Original = value; }
        }

        /// <summary>
        /// Same as _Original: an optional trailing column that is null unless the line carries it.
        /// </summary>
        [FieldOptional]
        private string _Fehler;
        public string Fehler
        {
            get { return _Fehler; }
            set { _Fehler = value; }
        }
        #endregion

        /// <summary>
        /// Compares every field, the two interface fields included. Strings are compared ordinally
        /// with null equal to null, and dates and ints by value. Nullable values match when both
        /// are missing, but a missing and a present value don't match. Decimals compare by value,
        /// so 19.9 and 19.90 are equal. Any new field must be added here and in GetHashCode, or
        /// BteOrdRsp will treat positions that differ only in that field as the same.
        /// </summary>
        protected bool Equals(BteOrdRspPosition other)
        {
            return string.Equals(_Fehler, other._Fehler)
                   && string.Equals(_Original, other._Original)
                   && string.Equals(Aenderungsgrund, other.Aenderungsgrund)
                   && string.Equals(Aktivitaet, other.Aktivitaet)
                   && string.Equals(Artikelbeschreibung, other.Artikelbeschreibung)
                   && string.Equals(ArtikelnummerKaeufer, other.ArtikelnummerKaeufer)
                   && string.Equals(ArtikelnummerLieferant, other.ArtikelnummerLieferant)
                   && string.Equals(AuftragsnummerKaeufer, other.AuftragsnummerKaeufer)
                   && string.Equals(AuftragsnummerLieferant, other.AuftragsnummerLieferant)
                   && string.Equals(AuftragsnummerMobi, other.AuftragsnummerMobi)
                   && Bestellmenge == other.Bestellmenge
                   && Datum.Equals(other.Datum)
                   && string.Equals(Farbbezeichnung, other.Farbbezeichnung)
                   && string.Equals(Farbnummer, other.Farbnummer)
                   && string.Equals(FreierText, other.FreierText)
                   && string.Equals(Funktion, other.Funktion)
                   && string.Equals(GeschaeftsmodellVariante, other.GeschaeftsmodellVariante)
                   && string.Equals(GlnFiliale, other.GlnFiliale)
                   && string.Equals(GlnKaeufer, other.GlnKaeufer)
                   && string.Equals(GlnLieferant, other.GlnLieferant)
                   && string.Equals(GlnRechnungsempfaenger, other.GlnRechnungsempfaenger)
                   && string.Equals(GlnRechnungssteller, other.GlnRechnungssteller)
                   && string.Equals(GlnWarenempfaenger, other.GlnWarenempfaenger)
                   && string.Equals(Groesse, other.Groesse)
                   && string.Equals(Gtin, other.Gtin)
                   && string.Equals(KennzeichenHauptOderUnterposition, other.KennzeichenHauptOderUnterposition)
                   && LieferdatumBis.Equals(other.LieferdatumBis)
                   && LieferdatumVon.Equals(other.LieferdatumVon)
                   && string.Equals(Liefermengenabweichungsgrund, other.Liefermengenabweichungsgrund)
                   && string.Equals(Masseinheit, other.Masseinheit)
                   && Mengenabweichung == other.Mengenabweichung
                   && Nettopreis == other.Nettopreis
                   && string.Equals(Nummer, other.Nummer)
                   && string.Equals(NummerPreisliste, other.NummerPreisliste)
                   && string.Equals(NummerWerbeaktion, other.NummerWerbeaktion)
                   && Positionsnummer == other.Positionsnummer
                   && string.Equals(Preisbasis, other.Preisbasis)
                   && string.Equals(ReferenzPositionsnummerAuftrag, other.ReferenzPositionsnummerAuftrag)
                   && string.Equals(Schluessel, other.Schluessel)
                   && string.Equals(Stornogrund, other.Stornogrund)
                   && VkPreisEmpf == other.VkPreisEmpf
                   && string.Equals(Waehrung, other.Waehrung);
        }

        /// <summary>
        /// Requires the exact same runtime type, so an instance of a subclass never equals a
        /// BteOrdRspPosition.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((BteOrdRspPosition) obj);
        }

        /// <summary>
        /// Folds the same fields as Equals into one value. Each step multiplies the running hash by
        /// 397 and XORs in the next field's hash, and inside unchecked an overflow wraps instead of
        /// throwing. Null strings add 0, and nullable values without a value also hash to 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (_Fehler != null ? _Fehler.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (_Original != null ? _Original.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Aenderungsgrund != null ? Aenderungsgrund.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Aktivitaet != null ? Aktivitaet.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Artikelbeschreibung != null ? Artikelbeschreibung.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (ArtikelnummerKaeufer != null ? ArtikelnummerKaeufer.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (ArtikelnummerLieferant != null ? ArtikelnummerLieferant.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (AuftragsnummerKaeufer != null ? AuftragsnummerKaeufer.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (AuftragsnummerLieferant != null ? AuftragsnummerLieferant.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (AuftragsnummerMobi != null ? AuftragsnummerMobi.GetHashCode() : 0);
                // Ints are XORed in directly as their own hash.
                hashCode = (hashCode*397) ^ Bestellmenge;
                hashCode = (hashCode*397) ^ Datum.GetHashCode();
                hashCode = (hashCode*397) ^ (Farbbezeichnung != null ? Farbbezeichnung.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Farbnummer != null ? Farbnummer.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (FreierText != null ? FreierText.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Funktion != null ? Funktion.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (GeschaeftsmodellVariante != null ? GeschaeftsmodellVariante.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (GlnFiliale != null ? GlnFiliale.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (GlnKaeufer != null ? GlnKaeufer.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (GlnLieferant != null ? GlnLieferant.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (GlnRechnungsempfaenger != null ? GlnRechnungsempfaenger.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (GlnRechnungssteller != null ? GlnRechnungssteller.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (GlnWarenempfaenger != null ? GlnWarenempfaenger.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Groesse != null ? Groesse.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Gtin != null ? Gtin.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (KennzeichenHauptOderUnterposition != null ? KennzeichenHauptOderUnterposition.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (LieferdatumBis.GetHashCode());
                hashCode = (hashCode*397) ^ (LieferdatumVon.GetHashCode());
                hashCode = (hashCode*397) ^ (Liefermengenabweichungsgrund != null ? Liefermengenabweichungsgrund.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Masseinheit != null ? Masseinheit.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Mengenabweichung.GetHashCode());
                hashCode = (hashCode*397) ^ Nettopreis.GetHashCode();
                hashCode = (hashCode*397) ^ (Nummer != null ? Nummer.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (NummerPreisliste != null ? NummerPreisliste.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (NummerWerbeaktion != null ? NummerWerbeaktion.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ Positionsnummer;
                hashCode = (hashCode*397) ^ (Preisbasis != null ? Preisbasis.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (ReferenzPositionsnummerAuftrag != null ? ReferenzPositionsnummerAuftrag.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Schluessel != null ? Schluessel.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (Stornogrund != null ? Stornogrund.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ VkPreisEmpf.GetHashCode();
                hashCode = (hashCode*397) ^ (Waehrung != null ? Waehrung.GetHashCode() : 0);
                // Equal positions hash alike because exactly the fields compared in Equals are
                // combined here.
                return hashCode;
            }
        }
    }
}
