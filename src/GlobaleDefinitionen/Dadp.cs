/*
 * Maps one row of the table Dadp onto an object whose fields mirror its columns; each row also
 * holds dadp_key_dadk, the key value of a Dadk row. Setters store values through the base class's
 * CheckPropertyChanged. IDataErrorInfo is answered by ErmittleFehlermeldung using a single shared
 * DadpPruefung. Equality and the hash code cover every field. _ErmittleID identifies a row by the
 * pair dadp_key_dadp and dadp_key_dadk, and ToString renders a subset of the fields.
 */
namespace GlobaleDefinitionen
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;


    /// <summary>
    /// Abbildung zur Tabelle Dadp
    /// </summary>
    public class Dadp : AbbildungBasis, IEquatable<Dadp>, IDataErrorInfo
    {
        /// <summary>
        /// Created once per type and shared by every Dadp, so any state it carries is shared across
        /// all objects.
        /// </summary>
        private static readonly IPruefung _Pruefung = new DadpPruefung();

        #region Felder

        private byte _dadp_mandant;
        /// <summary>
        /// Together with _dadp_key_dadk, this forms the two-column identity returned by
        /// _ErmittleID.
        /// </summary>
        private int _dadp_key_dadp;
        /// <summary>
        /// Holds a key value of a Dadk row and is the second identity column passed to ErzeugeID.
        /// </summary>
        private int _dadp_key_dadk;
        /// <summary>
        /// String columns may be null; Equals uses the ordinal, case-sensitive static
        /// string.Equals, so null equals only null.
        /// </summary>
        private string _dadp_auftragsnummer_lieferant;
        private string _dadp_auftragsnummer_kunde;
        private string _dadp_lieferscheinnummer;
        private string _dadp_referenznummer;
        private string _dadp_ean;
        private string _dadp_paketnummer;
        /// <summary>
        /// Non-nullable quantities default to 0 and are XORed into the hash directly, because an
        /// int's hash is its own value.
        /// </summary>
        private int _dadp_we_menge;
        private int _dadp_menge;
        /// <summary>
        /// Nullable keys and references: the lifted == treats two nulls as equal and null against a
        /// value as unequal, and their hash is 0 when empty.
        /// </summary>
        private int? _dadp_key_agru;
        /// <summary>
        /// A byte? holds null or 0 to 255.
        /// </summary>
        private byte? _dadp_key_aaus;
        private byte? _dadp_pos_ref;
        private int? _dadp_bestnr;
        private int _dadp_best_menge;
        private short? _dadp_best_lfd_nr;
        private int? _dadp_best_key_fili;
        /// <summary>
        /// An unset date stays null rather than DateTime.MinValue.
        /// </summary>
        private DateTime? _dadp_nachlieferdatum;
        private int? _dadp_mengenabweichung;
        /// <summary>
        /// A three-state flag (null, true, false), compared with Nullable.Equals, which is true
        /// only when both are null or both hold the same value.
        /// </summary>
        private bool? _dadp_nachlieferung;
        private int? _dadp_key_wkop;
        private short? _dadp_key_wpar;
        private int? _dadp_key_wpag;
        private byte _dadp_status;
        /// <summary>
        /// Editor is a short here (-32768 to 32767), wider than a byte.
        /// </summary>
        private short _dadp_editor;
        private DateTime _dadp_editdat;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Liefert das Eindeutige Kennzeichen
        /// </summary>
        /// <remarks>
        /// Primaerschluessel: Dadp_key_dadp
        /// </remarks>
        [IgnoreDataMember]
        public override IComparable Kennzeichen
        {
            // Returns the same empty string for every Dadp, whatever the field values.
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
            // An empty string for every instance; the key columns come from _ErmittleID.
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

        #region Methoden

        /// <summary>
        /// Erzeugt einen Tekst
        /// </summary>
        /// <returns>Objektdaten als Text</returns>
        public override string ToString()
        {
            // string.Format renders null nullable fields as nothing. Example: KeyDadk 7, KeyDadp
            // 3, Ean null, Menge 4, WE-Menge 2 gives "KeyDadk: 7, KeyDadp: 3, Ean: , ..." ending
            // in "Menge 4 WE-Menge 2". Several columns, such as the order and delivery numbers, do
            // not appear in the text.
            return string.Format("KeyDadk: {0}, KeyDadp: {1}, Ean: {2}, KeyAgru: {3}, KeyAaus: {4}, PosRef: {5}, BestNr: {6}, LfdNr: {7} BestFili: {8} Menge {9} WE-Menge {10}", this.dadp_key_dadk, this.dadp_key_dadp, this.dadp_ean, this.dadp_key_agru, this.dadp_key_aaus, this.dadp_pos_ref, this.dadp_bestnr, this.dadp_best_lfd_nr, this.dadp_best_key_fili, this.dadp_menge, this.dadp_we_menge);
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
        public bool Equals(Dadp other)
        {
            // A null argument is never equal, which also protects the field accesses below.
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            // The same instance is equal to itself without comparing the fields.
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Short-circuit comparison of every field, in the same order as the hash; the first
            // mismatch returns false. Quantities, status, editor and edit date all count, so the
            // same key pair with a different quantity is not equal.
            return _dadp_mandant == other._dadp_mandant
                   && _dadp_key_dadp == other._dadp_key_dadp
                   && _dadp_key_dadk == other._dadp_key_dadk
                   && string.Equals(_dadp_auftragsnummer_lieferant, other._dadp_auftragsnummer_lieferant)
                   && string.Equals(_dadp_auftragsnummer_kunde, other._dadp_auftragsnummer_kunde)
                   && string.Equals(_dadp_lieferscheinnummer, other._dadp_lieferscheinnummer)
                   && string.Equals(_dadp_referenznummer, other._dadp_referenznummer)
                   && string.Equals(_dadp_ean, other._dadp_ean)
                   && string.Equals(_dadp_paketnummer, other._dadp_paketnummer)
                   && _dadp_we_menge == other._dadp_we_menge
                   && _dadp_menge == other._dadp_menge
                   && _dadp_key_agru == other._dadp_key_agru
                   && _dadp_key_aaus == other._dadp_key_aaus
                   && _dadp_pos_ref == other._dadp_pos_ref
                   && _dadp_bestnr == other._dadp_bestnr
                   && _dadp_best_menge == other._dadp_best_menge
                   && _dadp_best_lfd_nr == other._dadp_best_lfd_nr
                   && _dadp_best_key_fili == other._dadp_best_key_fili
                   && _dadp_nachlieferdatum.Equals(other._dadp_nachlieferdatum)
                   && _dadp_mengenabweichung == other._dadp_mengenabweichung
                   && _dadp_nachlieferung.Equals(other._dadp_nachlieferung)
                   && _dadp_key_wkop == other._dadp_key_wkop
                   && _dadp_key_wpar == other._dadp_key_wpar
                   && _dadp_key_wpag == other._dadp_key_wpag
                   && _dadp_status == other._dadp_status
                   && _dadp_editor == other._dadp_editor
                   && _dadp_editdat.Equals(other._dadp_editdat);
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
            // Null handling for the object overload, mirroring the typed one.
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The exact runtime type must match, so a derived class never equals a plain Dadp;
            // this keeps equality symmetric.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            // This cast cannot fail after the type check above.
            return this.Equals((Dadp) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // Multiplying by 397 overflows quickly; unchecked makes it wrap instead of throwing in
            // a checked build.
            unchecked
            {
                // The byte hash is the mandant value itself, for example 2 for mandant 2.
                var hashCode = _dadp_mandant.GetHashCode();

                // Example: mandant 2, key 10 gives (2 * 397) ^ 10 = 794 ^ 10 = 784.
                hashCode = (hashCode * 397) ^ _dadp_key_dadp;
                hashCode = (hashCode * 397) ^ _dadp_key_dadk;
                // A null string contributes 0, consistent with Equals treating two nulls as equal.
                hashCode = (hashCode * 397) ^ (_dadp_auftragsnummer_lieferant != null ? _dadp_auftragsnummer_lieferant.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadp_auftragsnummer_kunde != null ? _dadp_auftragsnummer_kunde.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadp_lieferscheinnummer != null ? _dadp_lieferscheinnummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadp_referenznummer != null ? _dadp_referenznummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadp_ean != null ? _dadp_ean.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (_dadp_paketnummer != null ? _dadp_paketnummer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _dadp_we_menge;
                hashCode = (hashCode * 397) ^ _dadp_menge;
                // Nullable.GetHashCode returns 0 when empty, so no null test is needed for the
                // nullable value fields.
                hashCode = (hashCode * 397) ^ _dadp_key_agru.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadp_key_aaus.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadp_pos_ref.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadp_bestnr.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadp_best_menge;
                hashCode = (hashCode * 397) ^ _dadp_best_lfd_nr.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadp_best_key_fili.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadp_nachlieferdatum.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadp_mengenabweichung.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadp_nachlieferung.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadp_key_wkop.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadp_key_wpar.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadp_key_wpag.GetHashCode();
                hashCode = (hashCode * 397) ^ _dadp_status.GetHashCode();
                // The short editor's hash depends only on its value, so equal editors hash alike.
                hashCode = (hashCode * 397) ^ _dadp_editor.GetHashCode();
                // Because the edit date and the quantities are hashed, changing them while the
                // object sits in a hash set or is used as a dictionary key leaves it under a stale
                // hash.
                hashCode = (hashCode * 397) ^ _dadp_editdat.GetHashCode();
                // The final value depends on field order, since each step first multiplies the
                // previous result by 397.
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
            // Passes two name/value pairs to ErzeugeID, so the returned dictionary identifies a
            // row by both the dadp key and the dadk key.
            return base.ErzeugeID("dadp_key_dadp", this.dadp_key_dadp, "dadp_key_dadk", this.dadp_key_dadk);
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
                // string.Empty asks ErmittleFehlermeldung for the object-wide message.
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
                // The property name from IDataErrorInfo is passed through unchanged, together with
                // the shared _Pruefung.
                return base.ErmittleFehlermeldung(columnName, _Pruefung, this);
            }
        }

        /// <summary>
        /// Alias für dadp_mandant
        /// </summary>
        public byte Mandant
        {
            // The alias routes through dadp_mandant, so CheckPropertyChanged runs with the lambda
            // naming dadp_mandant, not Mandant.
            get { return dadp_mandant; }
            set { dadp_mandant = value; }
        }

        /// <summary>
        /// Feld Mandant
        /// </summary>
        public byte dadp_mandant
        {
            get { return _dadp_mandant; }
            // Each setter hands a lambda naming its property, the backing field by ref, and the
            // new value to the base class, which changes the field itself.
            set { base.CheckPropertyChanged(() => dadp_mandant, ref _dadp_mandant, value); }
        }

        /// <summary>
        /// Schluessel_dadp
        /// </summary>
        public int dadp_key_dadp
        {
            get { return _dadp_key_dadp; }
            // Changing either key also changes the _ErmittleID result and the hash code.
            set { base.CheckPropertyChanged(() => dadp_key_dadp, ref _dadp_key_dadp, value); }
        }

        /// <summary>
        /// Schluessel_dadk
        /// </summary>
        public int dadp_key_dadk
        {
            get { return _dadp_key_dadk; }
            // Assigning a different dadk key moves the row's identity, because this value is part
            // of the _ErmittleID pair.
            set { base.CheckPropertyChanged(() => dadp_key_dadk, ref _dadp_key_dadk, value); }
        }

        /// <summary>
        /// Auftragsnummer_lieferant
        /// </summary>
        [StringLaenge(50)]
        public string dadp_auftragsnummer_lieferant
        {
            get { return _dadp_auftragsnummer_lieferant; }
            // StringLaenge(50) only marks the limit; the setter stores any length.
            set { base.CheckPropertyChanged(() => dadp_auftragsnummer_lieferant, ref _dadp_auftragsnummer_lieferant, value); }
        }

        /// <summary>
        /// Auftragsnummer_kunde
        /// </summary>
        [StringLaenge(50)]
        public string dadp_auftragsnummer_kunde
        {
            get { return _dadp_auftragsnummer_kunde; }
            set { base.CheckPropertyChanged(() => dadp_auftragsnummer_kunde, ref _dadp_auftragsnummer_kunde, value); }
        }

        /// <summary>
        /// Lieferscheinnummer
        /// </summary>
        [StringLaenge(50)]
        public string dadp_lieferscheinnummer
        {
            get { return _dadp_lieferscheinnummer; }
            set { base.CheckPropertyChanged(() => dadp_lieferscheinnummer, ref _dadp_lieferscheinnummer, value); }
        }

        /// <summary>
        /// Referenznummer
        /// </summary>
        [StringLaenge(50)]
        public string dadp_referenznummer
        {
            get { return _dadp_referenznummer; }
            set { base.CheckPropertyChanged(() => dadp_referenznummer, ref _dadp_referenznummer, value); }
        }

        /// <summary>
        /// EAN
        /// </summary>
        [StringLaenge(50)]
        public string dadp_ean
        {
            get { return _dadp_ean; }
            set { base.CheckPropertyChanged(() => dadp_ean, ref _dadp_ean, value); }
        }

        /// <summary>
        /// Paketnummer
        /// </summary>
        [StringLaenge(35)]
        public string dadp_paketnummer
        {
            get { return _dadp_paketnummer; }
            // The package number is marked StringLaenge(35), shorter than the other string
            // columns.
            set { base.CheckPropertyChanged(() => dadp_paketnummer, ref _dadp_paketnummer, value); }
        }

        /// <summary>
        /// WE_Menge
        /// </summary>
        public int dadp_we_menge
        {
            get { return _dadp_we_menge; }
            // WE_Menge and Menge are separate non-nullable ints and are not linked to each other
            // by any code in this class.
            set { base.CheckPropertyChanged(() => dadp_we_menge, ref _dadp_we_menge, value); }
        }

        /// <summary>
        /// Menge
        /// </summary>
        public int dadp_menge
        {
            get { return _dadp_menge; }
            set { base.CheckPropertyChanged(() => dadp_menge, ref _dadp_menge, value); }
        }

        /// <summary>
        /// Key_agru
        /// </summary>
        public int? dadp_key_agru
        {
            get { return _dadp_key_agru; }
            set { base.CheckPropertyChanged(() => dadp_key_agru, ref _dadp_key_agru, value); }
        }

        /// <summary>
        /// Key_aaus
        /// </summary>
        public byte? dadp_key_aaus
        {
            get { return _dadp_key_aaus; }
            set { base.CheckPropertyChanged(() => dadp_key_aaus, ref _dadp_key_aaus, value); }
        }

        /// <summary>
        /// Pos_ref
        /// </summary>
        public byte? dadp_pos_ref
        {
            get { return _dadp_pos_ref; }
            set { base.CheckPropertyChanged(() => dadp_pos_ref, ref _dadp_pos_ref, value); }
        }

        /// <summary>
        /// Bestnr
        /// </summary>
        public int? dadp_bestnr
        {
            get { return _dadp_bestnr; }
            set { base.CheckPropertyChanged(() => dadp_bestnr, ref _dadp_bestnr, value); }
        }

        /// <summary>
        /// Best_menge
        /// </summary>
        public int dadp_best_menge
        {
            get { return _dadp_best_menge; }
            // The ordered quantity is not nullable, so it is 0 rather than null when unset.
            set { base.CheckPropertyChanged(() => dadp_best_menge, ref _dadp_best_menge, value); }
        }

        /// <summary>
        /// Best_lfd_nr
        /// </summary>
        public short? dadp_best_lfd_nr
        {
            get { return _dadp_best_lfd_nr; }
            set { base.CheckPropertyChanged(() => dadp_best_lfd_nr, ref _dadp_best_lfd_nr, value); }
        }

        /// <summary>
        /// Best_key_fili
        /// </summary>
        public int? dadp_best_key_fili
        {
            get { return _dadp_best_key_fili; }
            set { base.CheckPropertyChanged(() => dadp_best_key_fili, ref _dadp_best_key_fili, value); }
        }

        /// <summary>
        /// Nachlieferdatum
        /// </summary>
        public DateTime? dadp_nachlieferdatum
        {
            get { return _dadp_nachlieferdatum; }
            // Assigning null clears the re-delivery date.
            set { base.CheckPropertyChanged(() => dadp_nachlieferdatum, ref _dadp_nachlieferdatum, value); }
        }

        /// <summary>
        /// Mengenabweichung
        /// </summary>
        public int? dadp_mengenabweichung
        {
            get { return _dadp_mengenabweichung; }
            // The nullable deviation accepts negative values like any int.
            set { base.CheckPropertyChanged(() => dadp_mengenabweichung, ref _dadp_mengenabweichung, value); }
        }

        /// <summary>
        /// Nachlieferung
        /// </summary>
        public bool? dadp_nachlieferung
        {
            get { return _dadp_nachlieferung; }
            // Accepts null as well as true and false.
            set { base.CheckPropertyChanged(() => dadp_nachlieferung, ref _dadp_nachlieferung, value); }
        }

        /// <summary>
        /// Key_wkop
        /// </summary>
        public int? dadp_key_wkop
        {
            get { return _dadp_key_wkop; }
            set { base.CheckPropertyChanged(() => dadp_key_wkop, ref _dadp_key_wkop, value); }
        }

        /// <summary>
        /// Key_wpar
        /// </summary>
        public short? dadp_key_wpar
        {
            get { return _dadp_key_wpar; }
            set { base.CheckPropertyChanged(() => dadp_key_wpar, ref _dadp_key_wpar, value); }
        }

        /// <summary>
        /// Key_wpag
        /// </summary>
        public int? dadp_key_wpag
        {
            get { return _dadp_key_wpag; }
            set { base.CheckPropertyChanged(() => dadp_key_wpag, ref _dadp_key_wpag, value); }
        }

        /// <summary>
        /// Status
        /// </summary>
        public byte dadp_status
        {
            get { return _dadp_status; }
            // Status accepts any byte.
            set { base.CheckPropertyChanged(() => dadp_status, ref _dadp_status, value); }
        }

        /// <summary>
        /// Editor
        /// </summary>
        public short dadp_editor
        {
            get { return _dadp_editor; }
            // The editor accepts any short, including negative values.
            set { base.CheckPropertyChanged(() => dadp_editor, ref _dadp_editor, value); }
        }

        /// <summary>
        /// Editdat
        /// </summary>
        public DateTime dadp_editdat
        {
            get { return _dadp_editdat; }
            // The edit date is not nullable and reads default(DateTime) until it is set.
            set { base.CheckPropertyChanged(() => dadp_editdat, ref _dadp_editdat, value); }
        }

        #endregion
    }
}
