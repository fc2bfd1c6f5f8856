/*
 * Maps one row of the table Dadk onto an object whose fields each mirror one column. Every public
 * column property stores its value through the base class's CheckPropertyChanged, passing a lambda
 * that names the property. Validation goes through IDataErrorInfo: Error and the column indexer
 * both hand the shared static _Pruefung instance to the base class's ErmittleFehlermeldung.
 * Equality and the hash code cover every field, including the editor and edit-date columns. The
 * identifying dictionary from _ErmittleID contains only dadk_key_dadk.
 */
namespace GlobaleDefinitionen
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;


    /// <summary>
    /// Abbildung zur Tabelle Dadk
    /// </summary>
    public class Dadk : AbbildungBasis, IEquatable<Dadk>, IDataErrorInfo
    {
        /// <summary>
        /// One DadkPruefung instance is created once and shared by all Dadk objects, so any state
        /// it holds is shared as well; Error and the indexer pass it to ErmittleFehlermeldung
        /// together with the object under test.
        /// </summary>
        private static readonly IPruefung _Pruefung = new DadkPruefung();

        #region Felder

        /// <summary>
        /// A byte holds 0 to 255; Mandant and dadk_mandant both read and write this field.
        /// </summary>
        private byte _dadk_mandant;
        /// <summary>
        /// _ErmittleID passes only this value to ErzeugeID, but Equals and GetHashCode also compare
        /// every other field.
        /// </summary>
        private int _dadk_key_dadk;
        /// <summary>
        /// The string fields may be null. The static string.Equals used in Equals compares
        /// ordinally and is case-sensitive, so null matches only null, and "" does not equal null.
        /// </summary>
        private string _dadk_nachrichtenid;
        private string _dadk_nachrichtentyp;
        private string _dadk_version;
        private string _dadk_gln_ersteller;
        private string _dadk_auftragsnummer_lieferant;
        private string _dadk_auftragsnummer_kunde;
        private string _dadk_lieferscheinnummer;
        private string _dadk_referenznummer;
        /// <summary>
        /// Both dates are nullable, so an unset date stays null rather than DateTime.MinValue; in
        /// Equals two nulls compare equal, and a null never equals a value.
        /// </summary>
        private DateTime? _dadk_lieferdatum;
        private DateTime? _dadk_erstelldatum;
        private string _dadk_gln_lieferant;
        private string _dadk_gln_hersteller;
        private string _dadk_gln_kaeufer;
        private string _dadk_gln_empfaenger;
        private string _dadk_gln_filiale;
        private string _dadk_gln_rechnungsempfaenger;
        private string _dadk_gln_zentralregulierer;
        private string _dadk_vertragsnummer;
        private string _dadk_dateiname;
        /// <summary>
        /// Status is a byte (0 to 255) that enters equality and the hash like any other column.
        /// </summary>
        private byte _dadk_status;
        /// <summary>
        /// Nullable keys: the lifted == in Equals treats null == null as true, and
        /// Nullable.GetHashCode yields 0 for null.
        /// </summary>
        private int? _dadk_key_fili;
        private int? _dadk_key_lief;
        /// <summary>
        /// Editor and edit date take part in equality, so two objects that differ only in these
        /// fields are not equal. Until it is set, _dadk_editdat holds default(DateTime).
        /// </summary>
        private byte _dadk_editor;
        private DateTime _dadk_editdat;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Liefert das Eindeutige Kennzeichen
        /// </summary>
        /// <remarks>
        /// Primaerschluessel: Dadk_key_dadk
        /// </remarks>
        [IgnoreDataMember]
        public override IComparable Kennzeichen
        {
            // Returns the same empty string for every instance, whatever the field values, so this
            // value does not tell two records apart.
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Liefert den Schlüssel
        /// </summary>
        [IgnoreDataMember]
        public override object Schluessel
        {
            // Like Kennzeichen, this yields an empty string for every instance; the key columns
            // are exposed through _ErmittleID instead.
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Liefert die Interne Bezeichnung
        /// </summary>
        [IgnoreDataMember]
        public override string Bezeichnung
        {
            // Every instance returns an empty string here.
            get
            {
                return string.Empty;
            }
        }

        #endregion

        #region Equality

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "RKH1020: Die Datei 'BBRE' enthaelt einen regulaeren Ausdruck im Quelltext, dessen Analyse sehr viel Zeit in Anspruch nimmt", Justification = "Von FENNEBEX so gewollt.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "RKH1119: Dateityp in Datei 'BBRE' sollte Methode 'Equals' ueberschreiben (Objekt)", Justification = "Von FENNEBEX so gewollt.")]
        public bool Equals(Dadk other)
        {
            // A null argument is never equal, and returning here keeps the field accesses below
            // from dereferencing null.
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            // The same instance is equal to itself without comparing all the fields.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares all the fields in declaration order with short-circuit &&, so the first
            // mismatch ends the check. The fields compared match those mixed into GetHashCode,
            // which keeps equal objects on equal hash codes.
            return _dadk_mandant == other._dadk_mandant
            && _dadk_key_dadk == other._dadk_key_dadk
            && string.Equals(_dadk_nachrichtenid, other._dadk_nachrichtenid)
            && string.Equals(_dadk_nachrichtentyp, other._dadk_nachrichtentyp)
            && string.Equals(_dadk_version, other._dadk_version)
            && string.Equals(_dadk_gln_ersteller, other._dadk_gln_ersteller)
            && string.Equals(_dadk_auftragsnummer_lieferant, other._dadk_auftragsnummer_lieferant)
            && string.Equals(_dadk_auftragsnummer_kunde, other._dadk_auftragsnummer_kunde)
            && string.Equals(_dadk_lieferscheinnummer, other._dadk_lieferscheinnummer)
            && string.Equals(_dadk_referenznummer, other._dadk_referenznummer)
            && _dadk_lieferdatum.Equals(other._dadk_lieferdatum)
            && _dadk_erstelldatum.Equals(other._dadk_erstelldatum)
            && string.Equals(_dadk_gln_lieferant, other._dadk_gln_lieferant)
            && string.Equals(_dadk_gln_hersteller, other._dadk_gln_hersteller)
            && string.Equals(_dadk_gln_kaeufer, other._dadk_gln_kaeufer)
            && string.Equals(_dadk_gln_empfaenger, other._dadk_gln_empfaenger)
            && string.Equals(_dadk_gln_filiale, other._dadk_gln_filiale)
            && string.Equals(_dadk_gln_rechnungsempfaenger, other._dadk_gln_rechnungsempfaenger)
            && string.Equals(_dadk_gln_zentralregulierer, other._dadk_gln_zentralregulierer)
            && string.Equals(_dadk_vertragsnummer, other._dadk_vertragsnummer)
            && string.Equals(_dadk_dateiname, other._dadk_dateiname)
            && _dadk_status == other._dadk_status
            && _dadk_key_fili == other._dadk_key_fili
            && _dadk_key_lief == other._dadk_key_lief
            && _dadk_editor == other._dadk_editor
            && _dadk_editdat.Equals(other._dadk_editdat);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="obj"/> parameter; otherwise, false.
        /// </returns>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "RKH1020: Die Datei 'BBRE' enthaelt einen regulaeren Ausdruck im Quelltext, dessen Analyse sehr viel Zeit in Anspruch nimmt", Justification = "Von FENNEBEX so gewollt.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "RKH1119: Dateityp in Datei 'BBRE' sollte Methode 'Equals' ueberschreiben (Objekt)", Justification = "Von FENNEBEX so gewollt.")]
        public override bool Equals(object obj)
        {
            // Null handling for the object overload, matching the typed Equals.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so an instance of a class derived from Dadk
            // never equals a plain Dadk, even with identical fields. This keeps the comparison
            // symmetric.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            // The type check above guarantees this cast succeeds; the field comparison is left to
            // the typed overload.
            return this.Equals((Dadk) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The multiplications overflow Int32 for almost any data; unchecked lets them wrap
            // around instead of throwing an OverflowException in a checked build.
            unchecked
            {
                // Starts from the mandant byte, whose hash is its own value, so mandant 1 gives 1.
                var hashCode = _dadk_mandant.GetHashCode();
                // An int's hash is the int itself, so it is XORed in directly. Example: mandant 1,
                // key 5 gives (1 * 397) ^ 5 = 397 ^ 5 = 392.
                hashCode = (hashCode * 397) ^ _dadk_key_dadk;
                // Null strings contribute 0 rather than throwing, which matches Equals treating
                // two nulls as equal.
                hashCode = (hashCode * 397) ^ (_dadk_nachrichtenid != null ? _dadk_nachrichtenid.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_nachrichtentyp != null ? _dadk_nachrichtentyp.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_version != null ? _dadk_version.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_gln_ersteller != null ? _dadk_gln_ersteller.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_auftragsnummer_lieferant != null ? _dadk_auftragsnummer_lieferant.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_auftragsnummer_kunde != null ? _dadk_auftragsnummer_kunde.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_lieferscheinnummer != null ? _dadk_lieferscheinnummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_referenznummer != null ? _dadk_referenznummer.GetHashCode() : 0);
                // For a nullable date the null test gives the same 0 that Nullable.GetHashCode
                // returns when there is no value.
                hashCode = (hashCode * 397) ^ (_dadk_lieferdatum != null ? _dadk_lieferdatum.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_erstelldatum != null ? _dadk_erstelldatum.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_gln_lieferant != null ? _dadk_gln_lieferant.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_gln_hersteller != null ? _dadk_gln_hersteller.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_gln_kaeufer != null ? _dadk_gln_kaeufer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_gln_empfaenger != null ? _dadk_gln_empfaenger.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_gln_filiale != null ? _dadk_gln_filiale.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_gln_rechnungsempfaenger != null ? _dadk_gln_rechnungsempfaenger.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_gln_zentralregulierer != null ? _dadk_gln_zentralregulierer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_vertragsnummer != null ? _dadk_vertragsnummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadk_dateiname != null ? _dadk_dateiname.GetHashCode() : 0);
                // Value-type fields and nullable ints call GetHashCode directly; a nullable
                // without a value yields 0 without throwing.
                hashCode = (hashCode * 397) ^ _dadk_status.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadk_key_fili.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadk_key_lief.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadk_editor.GetHashCode();
                // The edit date enters the hash too, so changing it after the object is placed in
                // a hash set or used as a dictionary key leaves it under a stale hash.
                hashCode = (hashCode * 397) ^ _dadk_editdat.GetHashCode();
                // Each step multiplies the running value by 397 before XORing in the next field,
                // so field order matters: swapping two fields' values generally changes the
                // result.
                return hashCode;
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Ermittelt den Index
        /// </summary>
        /// <returns>Index</returns>
        protected override Dictionary<string, object> _ErmittleID()
        {
            // Hands the column name together with the current key value to the base class's
            // ErzeugeID, which returns the dictionary; Dadk is identified by this single column.
            return base.ErzeugeID("dadk_key_dadk", this.dadk_key_dadk);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Ermittelt den Fehler des Objektes
        /// </summary>
        /// <returns>Fehlermeldung</returns>
        public string Error
        {
            get
            {
                // Passing string.Empty as the column name asks ErmittleFehlermeldung for the
                // object-wide message rather than one column's message.
                return base.ErmittleFehlermeldung(string.Empty, _Pruefung, this);
            }
        }

        /// <summary>
        /// Ermittelt den Fehler einer Eigenschaft
        /// </summary>
        /// <param name="columnName">Name der Eigenschaft</param>
        /// <returns>Fehlermeldung</returns>
        public string this[string columnName]
        {
            get
            {
                // IDataErrorInfo calls this with a property name; the name is passed on to
                // ErmittleFehlermeldung together with the shared _Pruefung and this object.
                return base.ErmittleFehlermeldung(columnName, _Pruefung, this);
            }
        }

        /// <summary>
        /// Alias für dadk_mandant
        /// </summary>
        public byte Mandant
        {
            // Mandant reads and writes through dadk_mandant, so a change made through the alias
            // runs CheckPropertyChanged with the lambda that names dadk_mandant, not Mandant.
            get { return dadk_mandant; }
            set { dadk_mandant = value; }
        }

        /// <summary>
        /// Mandant
        /// </summary>
        public byte dadk_mandant
        {
            get { return _dadk_mandant; }
            // Each setter passes a lambda naming its own property, the backing field by ref, and
            // the new value, so the base class can change the field itself.
            set { base.CheckPropertyChanged(() => dadk_mandant, ref _dadk_mandant, value); }
        }

        /// <summary>
        /// Schluessel_dadk
        /// </summary>
        public int dadk_key_dadk
        {
            get { return _dadk_key_dadk; }
            // A key change also changes the dictionary from _ErmittleID and the hash code, so an
            // object stored in a hash-based collection should not have its key changed.
            set { base.CheckPropertyChanged(() => dadk_key_dadk, ref _dadk_key_dadk, value); }
        }

        /// <summary>
        /// Nachrichtenid
        /// </summary>
        [StringLaenge(50)]
        public string dadk_nachrichtenid
        {
            get { return _dadk_nachrichtenid; }
            // StringLaenge(50) only marks the length limit on the property; the setter itself does
            // not check the length.
            set { base.CheckPropertyChanged(() => dadk_nachrichtenid, ref _dadk_nachrichtenid, value); }
        }

        /// <summary>
        /// Nachrichtentyp
        /// </summary>
        [StringLaenge(50)]
        public string dadk_nachrichtentyp
        {
            get { return _dadk_nachrichtentyp; }
            set { base.CheckPropertyChanged(() => dadk_nachrichtentyp, ref _dadk_nachrichtentyp, value); }
        }

        /// <summary>
        /// Version
        /// </summary>
        [StringLaenge(50)]
        public string dadk_version
        {
            get { return _dadk_version; }
            set { base.CheckPropertyChanged(() => dadk_version, ref _dadk_version, value); }
        }

        /// <summary>
        /// Gln_ersteller
        /// </summary>
        [StringLaenge(50)]
        public string dadk_gln_ersteller
        {
            get { return _dadk_gln_ersteller; }
            set { base.CheckPropertyChanged(() => dadk_gln_ersteller, ref _dadk_gln_ersteller, value); }
        }
        
        /// <summary>
        /// Auftragsnummer_lieferant
        /// </summary>
        [StringLaenge(50)]
        public string dadk_auftragsnummer_lieferant
        {
            get { return _dadk_auftragsnummer_lieferant; }
            set { base.CheckPropertyChanged(() => dadk_auftragsnummer_lieferant, ref _dadk_auftragsnummer_lieferant, value); }
        }

        /// <summary>
        /// Auftragsnummer_kunde
        /// </summary>
        [StringLaenge(50)]
        public string dadk_auftragsnummer_kunde
        {
            get { return _dadk_auftragsnummer_kunde; }
            set { base.CheckPropertyChanged(() => dadk_auftragsnummer_kunde, ref _dadk_auftragsnummer_kunde, value); }
        }

        /// <summary>
        /// Lieferscheinnummer
        /// </summary>
        [StringLaenge(50)]
        public string dadk_lieferscheinnummer
        {
            get { return _dadk_lieferscheinnummer; }
            set { base.CheckPropertyChanged(() => dadk_lieferscheinnummer, ref _dadk_lieferscheinnummer, value); }
        }

        /// <summary>
        /// Referenznummer
        /// </summary>
        [StringLaenge(50)]
        public string dadk_referenznummer
        {
            get { return _dadk_referenznummer; }
            set { base.CheckPropertyChanged(() => dadk_referenznummer, ref _dadk_referenznummer, value); }
        }

        /// <summary>
        /// Lieferdatum
        /// </summary>
        public DateTime? dadk_lieferdatum
        {
            get { return _dadk_lieferdatum; }
            // The nullable date can be cleared by assigning null.
            set { base.CheckPropertyChanged(() => dadk_lieferdatum, ref _dadk_lieferdatum, value); }
        }

        /// <summary>
        /// Erstelldatum
        /// </summary>
        public DateTime? dadk_erstelldatum
        {
            get { return _dadk_erstelldatum; }
            set { base.CheckPropertyChanged(() => dadk_erstelldatum, ref _dadk_erstelldatum, value); }
        }

        /// <summary>
        /// Gln_lieferant
        /// </summary>
        [StringLaenge(50)]
        public string dadk_gln_lieferant
        {
            get { return _dadk_gln_lieferant; }
            set { base.CheckPropertyChanged(() => dadk_gln_lieferant, ref _dadk_gln_lieferant, value); }
        }

        /// <summary>
        /// Gln_hersteller
        /// </summary>
        [StringLaenge(50)]
        public string dadk_gln_hersteller
        {
            get { return _dadk_gln_hersteller; }
            set { base.CheckPropertyChanged(() => dadk_gln_hersteller, ref _dadk_gln_hersteller, value); }
        }

        /// <summary>
        /// Gln_kaeufer
        /// </summary>
        [StringLaenge(50)]
        public string dadk_gln_kaeufer
        {
            get { return _dadk_gln_kaeufer; }
            set { base.CheckPropertyChanged(() => dadk_gln_kaeufer, ref _dadk_gln_kaeufer, value); }
        }

        /// <summary>
        /// Gln_empfaenger
        /// </summary>
        [StringLaenge(50)]
        public string dadk_gln_empfaenger
        {
            get { return _dadk_gln_empfaenger; }
            set { base.CheckPropertyChanged(() => dadk_gln_empfaenger, ref _dadk_gln_empfaenger, value); }
        }

        /// <summary>
        /// Gln_filiale
        /// </summary>
        [StringLaenge(50)]
        public string dadk_gln_filiale
        {
            get { return _dadk_gln_filiale; }
            set { base.CheckPropertyChanged(() => dadk_gln_filiale, ref _dadk_gln_filiale, value); }
        }

        /// <summary>
        /// Gln_rechnungsempfaenger
        /// </summary>
        [StringLaenge(50)]
        public string dadk_gln_rechnungsempfaenger
        {
            get { return _dadk_gln_rechnungsempfaenger; }
            set { base.CheckPropertyChanged(() => dadk_gln_rechnungsempfaenger, ref _dadk_gln_rechnungsempfaenger, value); }
        }

        /// <summary>
        /// Gln_zentralregulierer
        /// </summary>
        [StringLaenge(50)]
        public string dadk_gln_zentralregulierer
        {
            get { return _dadk_gln_zentralregulierer; }
            set { base.CheckPropertyChanged(() => dadk_gln_zentralregulierer, ref _dadk_gln_zentralregulierer, value); }
        }

        /// <summary>
        /// Vertragsnummer
        /// </summary>
        [StringLaenge(50)]
        public string dadk_vertragsnummer
        {
            get { return _dadk_vertragsnummer; }
            set { base.CheckPropertyChanged(() => dadk_vertragsnummer, ref _dadk_vertragsnummer, value); }
        }

        /// <summary>
        /// Dateiname
        /// </summary>
        [StringLaenge(100)]
        public string dadk_dateiname
        {
            get { return _dadk_dateiname; }
            // The file name carries StringLaenge(100), the only string column here whose mark is
            // not 50.
            set { base.CheckPropertyChanged(() => dadk_dateiname, ref _dadk_dateiname, value); }
        }

        /// <summary>
        /// Status
        /// </summary>
        public byte dadk_status
        {
            get { return _dadk_status; }
            // Status accepts any byte value here.
            set { base.CheckPropertyChanged(() => dadk_status, ref _dadk_status, value); }
        }

        /// <summary>
        /// Key_fili
        /// </summary>
        public int? dadk_key_fili
        {
            get { return _dadk_key_fili; }
            // Accepts null for no branch key.
            set { base.CheckPropertyChanged(() => dadk_key_fili, ref _dadk_key_fili, value); }
        }

        /// <summary>
        /// Key_lief
        /// </summary>
        public int? dadk_key_lief
        {
            get { return _dadk_key_lief; }
            set { base.CheckPropertyChanged(() => dadk_key_lief, ref _dadk_key_lief, value); }
        }

        /// <summary>
        /// Editor
        /// </summary>
        public byte dadk_editor
        {
            get { return _dadk_editor; }
            // Editor is a byte here, so values above 255 cannot be stored.
            set { base.CheckPropertyChanged(() => dadk_editor, ref _dadk_editor, value); }
        }

        /// <summary>
        /// Editdat
        /// </summary>
        public DateTime dadk_editdat
        {
            get { return _dadk_editdat; }
            // The edit date is not nullable.
            set { base.CheckPropertyChanged(() => dadk_editdat, ref _dadk_editdat, value); }
        }

        #endregion
    }
}
