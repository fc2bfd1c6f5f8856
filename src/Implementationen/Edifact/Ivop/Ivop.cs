/*
 * Holds one record of 36 typed values as a mutable object. Each private backing field is exposed
 * through a property whose setter hands the property name, the field and the new value to
 * CheckPropertyChanged. Two notions of identity exist side by side. _ErmittleID builds its
 * dictionary from the three key properties only. Equals, GetHashCode and the == and != operators
 * compare all 36 fields, so records with the same keys but a different ivop_editdat are unequal
 * here. The Error property and the string indexer both pass one shared static IvopPruefung
 * instance to ErmittleFehlermeldung.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Implementationen;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// Overrides Kennzeichen, Schluessel, Bezeichnung and _ErmittleID from AbbildungBasis, and adds
    /// value equality through IEquatable&lt;Ivop&gt;.
    /// </summary>
    public class Ivop : AbbildungBasis, IEquatable<Ivop>
    {
        #region Constructors and static attributes

        /// <summary>
        /// Static and readonly, so every Ivop uses this same instance and it cannot be replaced
        /// after the type is initialized.
        /// </summary>
        private static readonly IPruefung _Pruefung = new IvopPruefung();

        #endregion

        #region Properties

        /// <summary>
        /// These three overrides return string.Empty for every instance, so they give no way to
        /// tell records apart. IgnoreDataMember keeps them out of data-contract serialization.
        /// </summary>
        [IgnoreDataMember]
        public override IComparable Kennzeichen => string.Empty;

        [IgnoreDataMember]
        public override object Schluessel => string.Empty;

        [IgnoreDataMember]
        public override string Bezeichnung => string.Empty;

        #endregion

        #region Public functions

        /// <summary>
        /// Compares all 36 backing fields directly rather than through the properties. Strings use
        /// string.Equals, which is ordinal and treats two nulls as equal. Nullable dates and keys
        /// compare equal when both have no value. Decimals compare by numeric value, so 1.0m equals
        /// 1.00m.
        /// </summary>
        public bool Equals(Ivop other)
        {
            // A null argument is never equal. The same reference returns true before the long
            // field comparison runs.
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The && chain stops at the first field that differs, starting with mandant and the
            // three keys. Any field added to the class must be added here and in GetHashCode, or
            // equal objects could hash differently.
            return _ivop_mandant == other._ivop_mandant && _ivop_key_ivod == other._ivop_key_ivod && _ivop_key_ivok == other._ivop_key_ivok && _ivop_key_ivop == other._ivop_key_ivop && _ivop_positionsnr == other._ivop_positionsnr && string.Equals(_ivop_rechnungsnr, other._ivop_rechnungsnr) && _ivop_lieferdatum.Equals(other._ivop_lieferdatum) && string.Equals(_ivop_lieferschein_nr, other._ivop_lieferschein_nr) && _ivop_lieferscheindatum.Equals(other._ivop_lieferscheindatum) && string.Equals(_ivop_lieferaderesse, other._ivop_lieferaderesse) && string.Equals(_ivop_bestellnummer, other._ivop_bestellnummer) && _ivop_bestelldatum.Equals(other._ivop_bestelldatum) && string.Equals(_ivop_auftragsnummer, other._ivop_auftragsnummer) && _ivop_auftragsdatum.Equals(other._ivop_auftragsdatum) && string.Equals(_ivop_kommision, other._ivop_kommision) && string.Equals(_ivop_ean, other._ivop_ean) && string.Equals(_ivop_artikelnr, other._ivop_artikelnr) && string.Equals(_ivop_bezeichnung, other._ivop_bezeichnung) && _ivop_gesamt_netto == other._ivop_gesamt_netto && _ivop_menge == other._ivop_menge && string.Equals(_ivop_mengeneinheit, other._ivop_mengeneinheit) && _ivop_netto == other._ivop_netto && _ivop_brutto == other._ivop_brutto && _ivop_mwst_satz == other._ivop_mwst_satz && string.Equals(_ivop_artikelspezifikation, other._ivop_artikelspezifikation) && _ivop_key_dadk == other._ivop_key_dadk && _ivop_key_dadp == other._ivop_key_dadp && _ivop_key_agru == other._ivop_key_agru && _ivop_key_aaus == other._ivop_key_aaus && _ivop_pos_ref == other._ivop_pos_ref && _ivop_status == other._ivop_status && _ivop_editdat.Equals(other._ivop_editdat) && string.Equals(_ivop_ean_bereinigt, other._ivop_ean_bereinigt) && _ivop_gesamt_ek_netto == other._ivop_gesamt_ek_netto && _ivop_gesamt_kosten == other._ivop_gesamt_kosten && _ivop_kosten == other._ivop_kosten;
        }

        /// <summary>
        /// This is the overload that the static object.Equals(object, object) reaches when the ==
        /// and != operators call it.
        /// </summary>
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

            // Requires exactly the same runtime type, so an instance of a type derived from Ivop
            // never equals a plain Ivop, even with identical fields.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The cast cannot fail after the type check above.
            return Equals((Ivop)obj);
        }

        /// <summary>
        /// Folds the same 36 fields that Equals compares, in the same order, so equal objects
        /// always get equal hashes. Because every field is mutable, the result changes whenever any
        /// property is set.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the repeated multiplication by 397 wrap around on int overflow
            // instead of throwing when the build checks arithmetic.
            unchecked
            {
                // Seeds from the mandant byte, whose hash is its own value. With mandant 1 and
                // ivop_key_ivod 5, the next step gives (1 * 397) ^ 5 = 392.
                int hashCode = _ivop_mandant.GetHashCode();
                // The int key ivop_key_ivod, and ivop_menge further down, are XORed in directly,
                // which gives the same result as calling GetHashCode on an int.
                hashCode = (hashCode * 397) ^ _ivop_key_ivod;
                hashCode = (hashCode * 397) ^ _ivop_key_ivok.GetHashCode();
                hashCode = (hashCode * 397) ^ _ivop_key_ivop.GetHashCode();
                hashCode = (hashCode * 397) ^ _ivop_positionsnr.GetHashCode();
                // A null string contributes 0, which matches Equals treating two null strings as
                // equal.
                hashCode = (hashCode * 397) ^ (_ivop_rechnungsnr != null ? _ivop_rechnungsnr.GetHashCode() : 0);
                // A nullable date with no value hashes to 0, so two unset dates agree here as they
                // do in Equals.
                hashCode = (hashCode * 397) ^ _ivop_lieferdatum.GetHashCode();
                hashCode = (hashCode * 397) ^ (_ivop_lieferschein_nr != null ? _ivop_lieferschein_nr.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _ivop_lieferscheindatum.GetHashCode();
                hashCode = (hashCode * 397) ^ (_ivop_lieferaderesse != null ? _ivop_lieferaderesse.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_ivop_bestellnummer != null ? _ivop_bestellnummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _ivop_bestelldatum.GetHashCode();
                hashCode = (hashCode * 397) ^ (_ivop_auftragsnummer != null ? _ivop_auftragsnummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _ivop_auftragsdatum.GetHashCode();
                hashCode = (hashCode * 397) ^ (_ivop_kommision != null ? _ivop_kommision.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_ivop_ean != null ? _ivop_ean.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_ivop_artikelnr != null ? _ivop_artikelnr.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_ivop_bezeichnung != null ? _ivop_bezeichnung.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _ivop_gesamt_netto.GetHashCode();
                hashCode = (hashCode * 397) ^ _ivop_menge;
                hashCode = (hashCode * 397) ^ (_ivop_mengeneinheit != null ? _ivop_mengeneinheit.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _ivop_netto.GetHashCode();
                hashCode = (hashCode * 397) ^ _ivop_brutto.GetHashCode();
                hashCode = (hashCode * 397) ^ _ivop_mwst_satz.GetHashCode();
                hashCode = (hashCode * 397) ^ (_ivop_artikelspezifikation != null ? _ivop_artikelspezifikation.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _ivop_key_dadk.GetHashCode();
                hashCode = (hashCode * 397) ^ _ivop_key_dadp.GetHashCode();
                hashCode = (hashCode * 397) ^ _ivop_key_agru.GetHashCode();
                hashCode = (hashCode * 397) ^ _ivop_key_aaus.GetHashCode();
                hashCode = (hashCode * 397) ^ _ivop_pos_ref.GetHashCode();
                hashCode = (hashCode * 397) ^ _ivop_status.GetHashCode();
                // ivop_editdat takes part in both hashing and equality, so changing only this
                // timestamp makes the object unequal to a copy taken before the change.
                hashCode = (hashCode * 397) ^ _ivop_editdat.GetHashCode();
                hashCode = (hashCode * 397) ^ (_ivop_ean_bereinigt != null ? _ivop_ean_bereinigt.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _ivop_gesamt_ek_netto.GetHashCode();
                hashCode = (hashCode * 397) ^ _ivop_gesamt_kosten.GetHashCode();
                hashCode = (hashCode * 397) ^ _ivop_kosten.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Calls the static object.Equals(object, object). Two nulls are equal and one null is not;
        /// otherwise it dispatches to the Equals(object) override, so the operator never calls
        /// itself.
        /// </summary>
        public static bool operator ==(Ivop left, Ivop right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Exact negation of the == result, including when either operand is null.
        /// </summary>
        public static bool operator !=(Ivop left, Ivop right)
        {
            return !Equals(left, right);
        }

        #endregion

        #region Protected internals functions

        /// <summary>
        /// Passes name and value pairs for ivop_key_ivod, ivop_key_ivok and ivop_key_ivop only to
        /// ErzeugeID; ivop_mandant is not among them. nameof makes the property names the
        /// dictionary keys, so renaming one of these properties changes the key text.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return this.ErzeugeID(
                nameof(ivop_key_ivod), ivop_key_ivod,
                nameof(ivop_key_ivok), ivop_key_ivok,
                nameof(ivop_key_ivop), ivop_key_ivop);
        }

        #endregion

        #region Field original interface

        /// <summary>
        /// Second name for ivop_mandant. Getter and setter both go through that property, so writes
        /// made via Mandant also reach CheckPropertyChanged under the name ivop_mandant.
        /// </summary>
        public byte Mandant
        {
            get => ivop_mandant;
            set => ivop_mandant = value;
        }

        #endregion

        #region Fields database casing

        #region Private fields

        /// <summary>
        /// Backing fields for the properties below; Equals and GetHashCode read these directly. The
        /// keys differ in width: ivod is int, while ivok and ivop are short.
        /// </summary>
        private byte _ivop_mandant;
        private int _ivop_key_ivod;
        private short _ivop_key_ivok;
        private short _ivop_key_ivop;
        private short _ivop_positionsnr;
        private string _ivop_rechnungsnr;
        private DateTime? _ivop_lieferdatum;
        private string _ivop_lieferschein_nr;
        private DateTime? _ivop_lieferscheindatum;
        private string _ivop_lieferaderesse;
        private string _ivop_bestellnummer;
        private DateTime? _ivop_bestelldatum;
        private string _ivop_auftragsnummer;
        private DateTime? _ivop_auftragsdatum;
        private string _ivop_kommision;
        private string _ivop_ean;
        private string _ivop_artikelnr;
        private string _ivop_bezeichnung;
        private decimal _ivop_gesamt_netto;
        private int _ivop_menge;
        private string _ivop_mengeneinheit;
        private decimal _ivop_netto;
        private decimal _ivop_brutto;
        private decimal _ivop_mwst_satz;
        private string _ivop_artikelspezifikation;
        /// <summary>
        /// Nullable keys: when unset, they compare equal to each other and hash to 0.
        /// </summary>
        private int? _ivop_key_dadk;
        private int? _ivop_key_dadp;
        private int? _ivop_key_agru;
        private byte? _ivop_key_aaus;
        private byte? _ivop_pos_ref;
        private byte _ivop_status;
        /// <summary>
        /// ivop_editdat is not nullable, so a new object holds DateTime.MinValue until the field is
        /// set.
        /// </summary>
        private DateTime _ivop_editdat;
        private decimal _ivop_kosten;
        private decimal _ivop_gesamt_kosten;
        private decimal _ivop_gesamt_ek_netto;
        private string _ivop_ean_bereinigt;

        #endregion

        #region Public properties

        /// <summary>
        /// Every setter passes its own name via nameof, the backing field by reference and the
        /// value to CheckPropertyChanged. No setter assigns the field itself, so the only write
        /// goes through that ref parameter. The getters return the field unchanged.
        /// </summary>
        public byte ivop_mandant
        {
            get => _ivop_mandant;
            set => CheckPropertyChanged(nameof(ivop_mandant), ref _ivop_mandant, ref value);
        }

        public int ivop_key_ivod
        {
            get => _ivop_key_ivod;
            set => CheckPropertyChanged(nameof(ivop_key_ivod), ref _ivop_key_ivod, ref value);
        }

        public short ivop_key_ivok
        {
            get => _ivop_key_ivok;
            set => CheckPropertyChanged(nameof(ivop_key_ivok), ref _ivop_key_ivok, ref value);
        }

        public short ivop_key_ivop
        {
            get => _ivop_key_ivop;
            set => CheckPropertyChanged(nameof(ivop_key_ivop), ref _ivop_key_ivop, ref value);
        }

        public short ivop_positionsnr
        {
            get => _ivop_positionsnr;
            set => CheckPropertyChanged(nameof(ivop_positionsnr), ref _ivop_positionsnr, ref value);
        }

        /// <summary>
        /// StringLaenge only annotates the property with a number. Neither this getter nor this
        /// setter checks the length, and Equals compares the full string.
        /// </summary>
        [StringLaenge(20)]
        public string ivop_rechnungsnr
        {
            get => _ivop_rechnungsnr;
            set => CheckPropertyChanged(nameof(ivop_rechnungsnr), ref _ivop_rechnungsnr, ref value);
        }

        public DateTime? ivop_lieferdatum
        {
            get => _ivop_lieferdatum;
            set => CheckPropertyChanged(nameof(ivop_lieferdatum), ref _ivop_lieferdatum, ref value);
        }

        [StringLaenge(20)]
        public string ivop_lieferschein_nr
        {
            get => _ivop_lieferschein_nr;
            set => CheckPropertyChanged(nameof(ivop_lieferschein_nr), ref _ivop_lieferschein_nr, ref value);
        }

        public DateTime? ivop_lieferscheindatum
        {
            get => _ivop_lieferscheindatum;
            set => CheckPropertyChanged(nameof(ivop_lieferscheindatum), ref _ivop_lieferscheindatum, ref value);
        }

        [StringLaenge(300)]
        public string ivop_lieferaderesse
        {
            get => _ivop_lieferaderesse;
            set => CheckPropertyChanged(nameof(ivop_lieferaderesse), ref _ivop_lieferaderesse, ref value);
        }

        [StringLaenge(300)]
        public string ivop_bestellnummer
        {
            get => _ivop_bestellnummer;
            set => CheckPropertyChanged(nameof(ivop_bestellnummer), ref _ivop_bestellnummer, ref value);
        }

        public DateTime? ivop_bestelldatum
        {
            get => _ivop_bestelldatum;
            set => CheckPropertyChanged(nameof(ivop_bestelldatum), ref _ivop_bestelldatum, ref value);
        }

        [StringLaenge(30)]
        public string ivop_auftragsnummer
        {
            get => _ivop_auftragsnummer;
            set => CheckPropertyChanged(nameof(ivop_auftragsnummer), ref _ivop_auftragsnummer, ref value);
        }

        public DateTime? ivop_auftragsdatum
        {
            get => _ivop_auftragsdatum;
            set => CheckPropertyChanged(nameof(ivop_auftragsdatum), ref _ivop_auftragsdatum, ref value);
        }

        [StringLaenge(300)]
        public string ivop_kommision
        {
            get => _ivop_kommision;
            set => CheckPropertyChanged(nameof(ivop_kommision), ref _ivop_kommision, ref value);
        }

        [StringLaenge(50)]
        public string ivop_ean
        {
            get => _ivop_ean;
            set => CheckPropertyChanged(nameof(ivop_ean), ref _ivop_ean, ref value);
        }

        [StringLaenge(50)]
        public string ivop_artikelnr
        {
            get => _ivop_artikelnr;
            set => CheckPropertyChanged(nameof(ivop_artikelnr), ref _ivop_artikelnr, ref value);
        }

        [StringLaenge(300)]
        public string ivop_bezeichnung
        {
            get => _ivop_bezeichnung;
            set => CheckPropertyChanged(nameof(ivop_bezeichnung), ref _ivop_bezeichnung, ref value);
        }

        public decimal ivop_gesamt_netto
        {
            get => _ivop_gesamt_netto;
            set => CheckPropertyChanged(nameof(ivop_gesamt_netto), ref _ivop_gesamt_netto, ref value);
        }

        public int ivop_menge
        {
            get => _ivop_menge;
            set => CheckPropertyChanged(nameof(ivop_menge), ref _ivop_menge, ref value);
        }

        [StringLaenge(10)]
        public string ivop_mengeneinheit
        {
            get => _ivop_mengeneinheit;
            set => CheckPropertyChanged(nameof(ivop_mengeneinheit), ref _ivop_mengeneinheit, ref value);
        }

        public decimal ivop_netto
        {
            get => _ivop_netto;
            set => CheckPropertyChanged(nameof(ivop_netto), ref _ivop_netto, ref value);
        }

        public decimal ivop_brutto
        {
            get => _ivop_brutto;
            set => CheckPropertyChanged(nameof(ivop_brutto), ref _ivop_brutto, ref value);
        }

        public decimal ivop_mwst_satz
        {
            get => _ivop_mwst_satz;
            set => CheckPropertyChanged(nameof(ivop_mwst_satz), ref _ivop_mwst_satz, ref value);
        }

        [StringLaenge(300)]
        public string ivop_artikelspezifikation
        {
            get => _ivop_artikelspezifikation;
            set => CheckPropertyChanged(nameof(ivop_artikelspezifikation), ref _ivop_artikelspezifikation, ref value);
        }

        public int? ivop_key_dadk
        {
            get => _ivop_key_dadk;
            set => CheckPropertyChanged(nameof(ivop_key_dadk), ref _ivop_key_dadk, ref value);
        }

        public int? ivop_key_dadp
        {
            get => _ivop_key_dadp;
            set => CheckPropertyChanged(nameof(ivop_key_dadp), ref _ivop_key_dadp, ref value);
        }

        public int? ivop_key_agru
        {
            get => _ivop_key_agru;
            set => CheckPropertyChanged(nameof(ivop_key_agru), ref _ivop_key_agru, ref value);
        }

        public byte? ivop_key_aaus
        {
            get => _ivop_key_aaus;
            set => CheckPropertyChanged(nameof(ivop_key_aaus), ref _ivop_key_aaus, ref value);
        }

        public byte? ivop_pos_ref
        {
            get => _ivop_pos_ref;
            set => CheckPropertyChanged(nameof(ivop_pos_ref), ref _ivop_pos_ref, ref value);
        }

        public byte ivop_status
        {
            get => _ivop_status;
            set => CheckPropertyChanged(nameof(ivop_status), ref _ivop_status, ref value);
        }

        public DateTime ivop_editdat
        {
            get => _ivop_editdat;
            set => CheckPropertyChanged(nameof(ivop_editdat), ref _ivop_editdat, ref value);
        }

        public decimal ivop_kosten
        {
            get => _ivop_kosten;
            set => CheckPropertyChanged(nameof(ivop_kosten), ref _ivop_kosten, ref value);
        }

        public decimal ivop_gesamt_kosten
        {
            get => _ivop_gesamt_kosten;
            set => CheckPropertyChanged(nameof(ivop_gesamt_kosten), ref _ivop_gesamt_kosten, ref value);
        }

        public decimal ivop_gesamt_ek_netto
        {
            get => _ivop_gesamt_ek_netto;
            set => CheckPropertyChanged(nameof(ivop_gesamt_ek_netto), ref _ivop_gesamt_ek_netto, ref value);
        }

        [StringLaenge(50)]
        public string ivop_ean_bereinigt
        {
            get => _ivop_ean_bereinigt;
            set => CheckPropertyChanged(nameof(ivop_ean_bereinigt), ref _ivop_ean_bereinigt, ref value);
        }

        #endregion

        #endregion

        #region Interface IDataErrorInfo

        /// <summary>
        /// Differs from the indexer below only in passing string.Empty instead of a column name. It
        /// uses the same shared checker and the current object.
        /// </summary>
        public string Error => ErmittleFehlermeldung(string.Empty, _Pruefung, this);

        /// <summary>
        /// Recomputes the message on every read; this class keeps no cached result.
        /// </summary>
        public string this[string columnName] => ErmittleFehlermeldung(columnName, _Pruefung, this);

        #endregion
    }
}
