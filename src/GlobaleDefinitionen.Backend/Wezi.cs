/*
 * Holds one wezi row in 17 private fields. Each field is exposed through a property whose setter
 * passes through CheckPropertyChanged of AbbildungBasis. Equals and GetHashCode compare and
 * combine all 17 fields, while _ErmittleID gives the base class an identity built from
 * wezi_key_wezi alone. The IDataErrorInfo members hand the column name to ErmittleFehlermeldung
 * together with one static WeziPruefung shared by every instance. Kennzeichen, Schluessel and
 * Bezeichnung return string.Empty.
 */
namespace GlobaleDefinitionen
{
    using System;

    /// <summary>
    /// Datenobjekt der Relation "wezi"
    /// </summary>
    public class Wezi : AbbildungBasis, IEquatable<Wezi>, System.ComponentModel.IDataErrorInfo
    {
        /// <summary>
        /// privates Attribut: wezi_mandant
        /// </summary>
        private byte _wezi_mandant;

        /// <summary>
        /// privates Attribut: wezi_key_wezi
        /// </summary>
        private int _wezi_key_wezi;

        /// <summary>
        /// privates Attribut: wezi_key_ivok
        /// </summary>
        private short _wezi_key_ivok;

        /// <summary>
        /// privates Attribut: wezi_key_ivod
        /// </summary>
        private int _wezi_key_ivod;

        /// <summary>
        /// privates Attribut: wezi_key_ivop
        /// </summary>
        private int? _wezi_key_ivop;

        /// <summary>
        /// privates Attribut: wezi_key_wkop
        /// </summary>
        private int _wezi_key_wkop;

        /// <summary>
        /// privates Attribut: wezi_key_wpar
        /// </summary>
        private short _wezi_key_wpar;

        /// <summary>
        /// privates Attribut: wezi_key_wpag
        /// </summary>
        private int _wezi_key_wpag;

        /// <summary>
        /// privates Attribut: wezi_menge
        /// </summary>
        private int _wezi_menge;

        /// <summary>
        /// privates Attribut: wezi_ek_brutto
        /// </summary>
        private decimal _wezi_ek_brutto;

        /// <summary>
        /// privates Attribut: wezi_ek_netto
        /// </summary>
        private decimal _wezi_ek_netto;

        /// <summary>
        /// privates Attribut: wezi_kosten
        /// </summary>
        private decimal _wezi_kosten;

        /// <summary>
        /// privates Attribut: wezi_rechnungsnr_lief
        /// </summary>
        private string _wezi_rechnungsnr_lief;

        /// <summary>
        /// privates Attribut: wezi_rechnungsdatum
        /// </summary>
        private DateTime _wezi_rechnungsdatum;

        /// <summary>
        /// privates Attribut: wezi_editor
        /// </summary>
        private short _wezi_editor;

        /// <summary>
        /// privates Attribut: wezi_editdat
        /// </summary>
        private DateTime _wezi_editdat;

        /// <summary>
        /// privates Attribut: wezi_anreizpraemie_betrag
        /// </summary>
        private decimal _wezi_anreizpraemie_betrag;

        #region Abbildung

        /// <summary>
        /// Gibt das "Kennzeichen" dieses Objektes zurück, falls zugewiesen.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public override IComparable Kennzeichen
        {
            // Returns string.Empty for every instance, so all Wezi objects share the same
            // Kennzeichen.
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gibt den Schussel dieses Tupels zurück.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public override object Schluessel
        {
            // Constant string.Empty for every instance; the row's key values are not used here.
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gibt das Bezeichnungsfeld zurück.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public override string Bezeichnung
        {
            // Always string.Empty, whatever the field values.
            get
            {
                return string.Empty;
            }
        }

        #endregion
        /// <summary>
        /// Diese Methode überprüft zwei Wezi-Objekte auf Gleichheit
        /// </summary>
        /// <param name="other">übergibt das zu vergleichende Modell</param>
        /// <returns>gibt wahr wenn gleich</returns>
        public bool Equals(Wezi other)
        {
            // A null argument is never equal; a reference to this same object is always equal.
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares all 17 fields, including wezi_editor and wezi_editdat, so two copies of one
            // row differ once their edit stamps differ. For the int? key, null equals null, and
            // null never equals a value. Decimal == compares by value, so 1.0m equals 1.00m.
            // DateTime.Equals compares ticks only and ignores Kind. The static string.Equals
            // accepts null on either side.
            return this._wezi_mandant == other._wezi_mandant && this._wezi_key_wezi == other._wezi_key_wezi && this._wezi_key_ivok == other._wezi_key_ivok && this._wezi_key_ivod == other._wezi_key_ivod && this._wezi_key_ivop == other._wezi_key_ivop && this._wezi_key_wkop == other._wezi_key_wkop && this._wezi_key_wpar == other._wezi_key_wpar && this._wezi_key_wpag == other._wezi_key_wpag && this._wezi_menge == other._wezi_menge && this._wezi_ek_brutto == other._wezi_ek_brutto && this._wezi_ek_netto == other._wezi_ek_netto && this._wezi_kosten == other._wezi_kosten && string.Equals(this._wezi_rechnungsnr_lief, other._wezi_rechnungsnr_lief) && this._wezi_rechnungsdatum.Equals(other._wezi_rechnungsdatum) && this._wezi_editor == other._wezi_editor && this._wezi_editdat.Equals(other._wezi_editdat) && this._wezi_anreizpraemie_betrag == other._wezi_anreizpraemie_betrag;
        }

        /// <summary>
        /// diese Methode überprüft ein Objekt auf Gleichheit
        /// </summary>
        /// <param name="obj">übergibt das zu vergleichende Objekt</param>
        /// <returns>gibt bei gleicheit <value>true</value> zurück</returns>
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

            // Requires the exact same runtime type, so an instance of a class derived from Wezi
            // never equals a plain Wezi, even with identical fields.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return this.Equals((Wezi)obj);
        }

        /// <summary>
        /// Überschreibt die GetHashCode Methode um Modell eindeutig zu identifizieren
        /// </summary>
        /// <returns>HashCode des Modells</returns>
        public override int GetHashCode()
        {
            // unchecked lets the repeated multiplication wrap on overflow instead of throwing when
            // the build checks arithmetic.
            unchecked
            {
                // Starts from the byte hash, which is the value itself, then for each field
                // multiplies by 397 and XORs. Example: mandant 1, key 5 gives 1 * 397 ^ 5 = 392.
                // It uses the same 17 fields as Equals, so equal objects hash equally. Changing
                // any property changes the hash, so an object must not be modified while it sits
                // in a hash-based collection.
                int hashCode = this._wezi_mandant.GetHashCode();
                hashCode = (hashCode * 397) ^ this._wezi_key_wezi;
                hashCode = (hashCode * 397) ^ this._wezi_key_ivok.GetHashCode();
                hashCode = (hashCode * 397) ^ this._wezi_key_ivod;
                // A null wezi_key_ivop contributes 0, since Nullable<T>.GetHashCode returns 0
                // without a value.
                hashCode = (hashCode * 397) ^ this._wezi_key_ivop.GetHashCode();
                hashCode = (hashCode * 397) ^ this._wezi_key_wkop;
                hashCode = (hashCode * 397) ^ this._wezi_key_wpar.GetHashCode();
                hashCode = (hashCode * 397) ^ this._wezi_key_wpag;
                hashCode = (hashCode * 397) ^ this._wezi_menge;
                hashCode = (hashCode * 397) ^ this._wezi_ek_brutto.GetHashCode();
                hashCode = (hashCode * 397) ^ this._wezi_ek_netto.GetHashCode();
                hashCode = (hashCode * 397) ^ this._wezi_kosten.GetHashCode();
                // A null invoice number also contributes 0 instead of throwing.
                hashCode = (hashCode * 397) ^ (this._wezi_rechnungsnr_lief != null ? this._wezi_rechnungsnr_lief.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ this._wezi_rechnungsdatum.GetHashCode();
                hashCode = (hashCode * 397) ^ this._wezi_editor.GetHashCode();
                hashCode = (hashCode * 397) ^ this._wezi_editdat.GetHashCode();
                hashCode = (hashCode * 397) ^ this._wezi_anreizpraemie_betrag.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// Die Primärschlüssel müssen im »Dictionary« einmalig vorkommen. Schlüssel mit dem 
        /// nachfolgendem Namensformat »fa_ident_...« gelten hierbei als Fremdschlüssel von 
        /// »Elementen« außerhalb der »Abbildung«. Diese werden dann in der 
        /// »Datenzugriffeebene« aufgefüllt und aus der »Plugin/View« gesetzt.
        /// </summary>
        /// <returns>Dictionary zur Ermittlung von »IElement«</returns>
        protected override System.Collections.Generic.Dictionary<string, object> _ErmittleID()
        {
            // The ID dictionary holds only wezi_key_wezi; wezi_mandant is not part of it.
            return this.ErzeugeID("wezi_key_wezi", this.wezi_key_wezi);
        }

        #region Properties
        /// <summary>
        /// Zeitlich in der DA-Ebene generierte Property
        /// </summary>
        public byte Mandant
        {
            get
            {
                return this.wezi_mandant;
            }

            set
            {
                // Writes through the wezi_mandant property rather than the field, so a change via
                // Mandant goes through CheckPropertyChanged under the name "wezi_mandant".
                this.wezi_mandant = value;
            }
        }

        /// <summary>
        /// Primärschlüssel: wezi_mandant
        /// </summary>
        public byte wezi_mandant
        {
            get
            {
                return this._wezi_mandant;
            }

            set
            {
                // Each setter hands CheckPropertyChanged a name literal, the backing field by ref
                // and the new value by ref. Renaming the property does not update the literal.
                this.CheckPropertyChanged(
                    "wezi_mandant", ref this._wezi_mandant, ref value);
            }
        }

        /// <summary>
        /// Primärschlüssel: wezi_key_wezi
        /// </summary>
        public int wezi_key_wezi
        {
            get
            {
                return this._wezi_key_wezi;
            }

            set
            {
                this.CheckPropertyChanged(
                    "wezi_key_wezi", ref this._wezi_key_wezi, ref value);
            }
        }

        /// <summary>
        /// wezi_key_ivok
        /// </summary>
        public short wezi_key_ivok
        {
            get
            {
                return this._wezi_key_ivok;
            }

            set
            {
                this.CheckPropertyChanged(
                    "wezi_key_ivok", ref this._wezi_key_ivok, ref value);
            }
        }

        /// <summary>
        /// wezi_key_ivod
        /// </summary>
        public int wezi_key_ivod
        {
            get
            {
                return this._wezi_key_ivod;
            }

            set
            {
                this.CheckPropertyChanged(
                    "wezi_key_ivod", ref this._wezi_key_ivod, ref value);
            }
        }

        /// <summary>
        /// wezi_key_ivop
        /// </summary>
        public int? wezi_key_ivop
        {
            get
            {
                return this._wezi_key_ivop;
            }

            set
            {
                // wezi_key_ivop is the only nullable field of this class.
                this.CheckPropertyChanged(
                    "wezi_key_ivop", ref this._wezi_key_ivop, ref value);
            }
        }

        /// <summary>
        /// wezi_key_wkop
        /// </summary>
        public int wezi_key_wkop
        {
            get
            {
                return this._wezi_key_wkop;
            }

            set
            {
                this.CheckPropertyChanged(
                    "wezi_key_wkop", ref this._wezi_key_wkop, ref value);
            }
        }

        /// <summary>
        /// wezi_key_wpar
        /// </summary>
        public short wezi_key_wpar
        {
            get
            {
                return this._wezi_key_wpar;
            }

            set
            {
                this.CheckPropertyChanged(
                    "wezi_key_wpar", ref this._wezi_key_wpar, ref value);
            }
        }

        /// <summary>
        /// wezi_key_wpag
        /// </summary>
        public int wezi_key_wpag
        {
            get
            {
                return this._wezi_key_wpag;
            }

            set
            {
                this.CheckPropertyChanged(
                    "wezi_key_wpag", ref this._wezi_key_wpag, ref value);
            }
        }

        /// <summary>
        /// wezi_menge
        /// </summary>
        public int wezi_menge
        {
            get
            {
                return this._wezi_menge;
            }

            set
            {
                this.CheckPropertyChanged(
                    "wezi_menge", ref this._wezi_menge, ref value);
            }
        }

        /// <summary>
        /// wezi_ek_brutto
        /// </summary>
        public decimal wezi_ek_brutto
        {
            get
            {
                return this._wezi_ek_brutto;
            }

            set
            {
                this.CheckPropertyChanged(
                    "wezi_ek_brutto", ref this._wezi_ek_brutto, ref value);
            }
        }

        /// <summary>
        /// wezi_ek_netto
        /// </summary>
        public decimal wezi_ek_netto
        {
            get
            {
                return this._wezi_ek_netto;
            }

            set
            {
                this.CheckPropertyChanged(
                    "wezi_ek_netto", ref this._wezi_ek_netto, ref value);
            }
        }

        /// <summary>
        /// wezi_kosten
        /// </summary>
        public decimal wezi_kosten
        {
            get
            {
                return this._wezi_kosten;
            }

            set
            {
                this.CheckPropertyChanged(
                    "wezi_kosten", ref this._wezi_kosten, ref value);
            }
        }

        /// <summary>
        /// wezi_rechnungsnr_lief
        /// </summary>
        [StringLaenge(30)]
        public string wezi_rechnungsnr_lief
        {
            get
            {
                return this._wezi_rechnungsnr_lief;
            }

            set
            {
                // The setter applies no length limit itself; the 30 comes only from the
                // StringLaenge attribute on the property.
                this.CheckPropertyChanged(
                    "wezi_rechnungsnr_lief", ref this._wezi_rechnungsnr_lief, ref value);
            }
        }

        /// <summary>
        /// wezi_rechnungsdatum
        /// </summary>
        public DateTime wezi_rechnungsdatum
        {
            get
            {
                return this._wezi_rechnungsdatum;
            }

            set
            {
                this.CheckPropertyChanged(
                    "wezi_rechnungsdatum", ref this._wezi_rechnungsdatum, ref value);
            }
        }

        /// <summary>
        /// wezi_editor
        /// </summary>
        public short wezi_editor
        {
            get
            {
                return this._wezi_editor;
            }

            set
            {
                this.CheckPropertyChanged(
                    "wezi_editor", ref this._wezi_editor, ref value);
            }
        }

        /// <summary>
        /// wezi_editdat
        /// </summary>
        public DateTime wezi_editdat
        {
            get
            {
                return this._wezi_editdat;
            }

            set
            {
                this.CheckPropertyChanged(
                    "wezi_editdat", ref this._wezi_editdat, ref value);
            }
        }

        /// <summary>
        /// wezi_anreizpraemie_betrag
        /// </summary>
        public decimal wezi_anreizpraemie_betrag
        {
            get
            {
                return this._wezi_anreizpraemie_betrag;
            }

            set
            {
                this.CheckPropertyChanged(
                    "wezi_anreizpraemie_betrag", ref this._wezi_anreizpraemie_betrag, ref value);
            }
        }

        public string Error
        {
            get
            {
                // Passes string.Empty as the column name, which asks about the object as a whole.
                // WeziPruefung ignores the element for an empty name.
                return this.ErmittleFehlermeldung(string.Empty, _Pruefung, this);
            }
        }

        public string this[string columnName]
        {
            get
            {
                // Passes the requested column name through to ErmittleFehlermeldung with the
                // shared checker.
                return this.ErmittleFehlermeldung(columnName, _Pruefung, this);
            }
        }

        /// <summary>
        /// static readonly, so one WeziPruefung is created when the type is initialised and serves
        /// every Wezi instance.
        /// </summary>
        private static readonly IPruefung _Pruefung = new WeziPruefung();
        #endregion
    }
}
