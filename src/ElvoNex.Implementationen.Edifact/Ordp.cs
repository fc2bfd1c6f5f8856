/*
 * Holds one ordp row. Each ordp_ property keeps its value in a private field and hands writes to
 * CheckPropertyChanged, while KeyAgru, KeyAaus, PosRef, Warengruppe and the IgnoreDataMember
 * values are plain auto-properties. _ErmittleID builds the identity from ordp_key_ordk and
 * ordp_key_ordp alone. Equals, GetHashCode and both operators compare the full field set,
 * including the values left out of serialization. Error and the indexer pass a column name to
 * ErmittleFehlermeldung together with one static OrdpPruefung that every instance shares.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ElvoNex.GlobaleDefinitionen.Artikelverwaltung.Abbildungen.Artikel;

namespace GlobaleDefinitionen
{
    public class Ordp : AbbildungBasis, IEquatable<Ordp>, IAbbildung
    {
        /// <summary>
        /// Kennzeichen, Schluessel and Bezeichnung all return an empty string, so they are the same
        /// for every Ordp and the only per-row identity here comes from _ErmittleID.
        /// </summary>
        [IgnoreDataMember]
        public override IComparable Kennzeichen => string.Empty;

        [IgnoreDataMember]
        public override object Schluessel => string.Empty;

        [IgnoreDataMember]
        public override string Bezeichnung => string.Empty;

        /// <summary>
        /// KeyAgru, KeyAaus, PosRef and Warengruppe are plain auto-properties, so writes skip
        /// CheckPropertyChanged, yet Equals and GetHashCode still include them.
        /// </summary>
        public int? KeyAgru { get; set; }

        public byte? KeyAaus { get; set; }

        public byte? PosRef { get; set; }

        public string Warengruppe { get; set; }

        /// <summary>
        /// Like the two values below and LieferantenRabatt, this is marked IgnoreDataMember, so
        /// serializers that honor the attribute leave it out. Equals still compares these members,
        /// so a serialized copy equals its source only while they are 0 and null.
        /// </summary>
        [IgnoreDataMember]
        public decimal EkBruttoInHauswaehrung { get; set; }

        [IgnoreDataMember]
        public decimal EkNettoInHauswaehrung { get; set; }

        [IgnoreDataMember]
        public decimal VkSollInHauswaehrung { get; set; }

        [IgnoreDataMember]
        public LieferantenRabatt LieferantenRabatt { get; set; }

        public override string ToString()
        {
            // Interpolation prints a null string or an empty nullable as nothing, so an unset
            // ordp_liefertermin leaves the text after Liefertermin blank.
            return $"KeyOrdk {ordp_key_ordk} KeyOrdp {ordp_key_ordp} Menge {ordp_menge} Ean {ordp_ean} KeyAgru {KeyAgru} PosRef {PosRef} EkNetto {ordp_ek_netto} Währung {ordp_ek_waer} Liefertermin {ordp_liefertermin}";
        }

        #region Gleichheit

        /// <summary>
        /// Compares the backing fields directly rather than the properties. Strings use static
        /// string.Equals, which is ordinal and case-sensitive and treats two nulls as equal.
        /// Nullable decimals and the nullable date are equal when both are null or both hold the
        /// same value. LieferantenRabatt goes through static object.Equals, so its own Equals
        /// decides once both sides are non-null.
        /// </summary>
        public bool Equals(Ordp other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return _ordp_mandant == other._ordp_mandant && _ordp_key_ordk == other._ordp_key_ordk && _ordp_key_ordp == other._ordp_key_ordp && string.Equals(_ordp_ean, other._ordp_ean) && _ordp_menge == other._ordp_menge && _ordp_liefertermin.Equals(other._ordp_liefertermin) && string.Equals(_ordp_ek_waer, other._ordp_ek_waer) && _ordp_ek_netto == other._ordp_ek_netto && _ordp_ek_brutto == other._ordp_ek_brutto && string.Equals(_ordp_vk_waer, other._ordp_vk_waer) && _ordp_vk_soll == other._ordp_vk_soll && _ordp_mwst_proz == other._ordp_mwst_proz && string.Equals(_ordp_katalognr, other._ordp_katalognr) && _ordp_editor == other._ordp_editor && _ordp_editdat.Equals(other._ordp_editdat) && string.Equals(_ordp_aktion, other._ordp_aktion) && _ordp_status == other._ordp_status && KeyAgru == other.KeyAgru && KeyAaus == other.KeyAaus && PosRef == other.PosRef && string.Equals(Warengruppe, other.Warengruppe) && EkBruttoInHauswaehrung == other.EkBruttoInHauswaehrung && EkNettoInHauswaehrung == other.EkNettoInHauswaehrung && VkSollInHauswaehrung == other.VkSollInHauswaehrung && Equals(LieferantenRabatt, other.LieferantenRabatt);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type, so an instance of a derived class never equals a
            // plain Ordp, even with identical fields.
            if (obj.GetType() != GetType()) return false;
            return Equals((Ordp)obj);
        }

        /// <summary>
        /// Folds the same 25 values that Equals compares, using multiply-by-397 and XOR. Null
        /// references and null nullables each add 0, and unchecked lets the products wrap instead
        /// of throwing. With mandant 1 and ordp_key_ordk 5, the first step gives 1*397 ^ 5 = 392.
        /// Every field is settable, so the hash changes after any write: don't mutate an Ordp while
        /// it is a key in a dictionary or set.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = _ordp_mandant.GetHashCode();
                hashCode = (hashCode * 397) ^ _ordp_key_ordk;
                hashCode = (hashCode * 397) ^ _ordp_key_ordp;
                hashCode = (hashCode * 397) ^ (_ordp_ean != null ? _ordp_ean.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _ordp_menge;
                hashCode = (hashCode * 397) ^ _ordp_liefertermin.GetHashCode();
                hashCode = (hashCode * 397) ^ (_ordp_ek_waer != null ? _ordp_ek_waer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _ordp_ek_netto.GetHashCode();
                hashCode = (hashCode * 397) ^ _ordp_ek_brutto.GetHashCode();
                hashCode = (hashCode * 397) ^ (_ordp_vk_waer != null ? _ordp_vk_waer.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _ordp_vk_soll.GetHashCode();
                hashCode = (hashCode * 397) ^ _ordp_mwst_proz.GetHashCode();
                hashCode = (hashCode * 397) ^ (_ordp_katalognr != null ? _ordp_katalognr.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _ordp_editor.GetHashCode();
                hashCode = (hashCode * 397) ^ _ordp_editdat.GetHashCode();
                hashCode = (hashCode * 397) ^ (_ordp_aktion != null ? _ordp_aktion.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ _ordp_status.GetHashCode();
                hashCode = (hashCode * 397) ^ KeyAgru.GetHashCode();
                hashCode = (hashCode * 397) ^ KeyAaus.GetHashCode();
                hashCode = (hashCode * 397) ^ PosRef.GetHashCode();
                hashCode = (hashCode * 397) ^ (Warengruppe != null ? Warengruppe.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ EkBruttoInHauswaehrung.GetHashCode();
                hashCode = (hashCode * 397) ^ EkNettoInHauswaehrung.GetHashCode();
                hashCode = (hashCode * 397) ^ VkSollInHauswaehrung.GetHashCode();
                hashCode = (hashCode * 397) ^ (LieferantenRabatt != null ? LieferantenRabatt.GetHashCode() : 0);
                return hashCode;
            }
        }

        /// <summary>
        /// Static object.Equals returns true for two nulls and false for exactly one null before
        /// calling the overridden Equals(object), so == and != never throw on null operands.
        /// </summary>
        public static bool operator ==(Ordp left, Ordp right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Ordp left, Ordp right)
        {
            return !Equals(left, right);
        }

        #endregion Gleichheit
        /// <summary>
        /// Only ordp_key_ordk and ordp_key_ordp are passed as name/value pairs, and ordp_mandant is
        /// not among them.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("ordp_key_ordk", ordp_key_ordk, "ordp_key_ordp", ordp_key_ordp);
        }

        #region Fachliche Felder

        /// <summary>
        /// Mandant is an alias for ordp_mandant, so a write through either name goes through the
        /// same change check and lands in the same field.
        /// </summary>
        public byte Mandant
        {
            get { return ordp_mandant; }
            set { ordp_mandant = value; }
        }

        /// <summary>
        /// Each ordp_ setter passes its own name, the backing field and the new value by reference
        /// to CheckPropertyChanged instead of assigning, so the field is written only there. A new
        /// column should follow this pattern and be added to Equals and GetHashCode as well.
        /// </summary>
        public byte ordp_mandant {
            get { return _ordp_mandant; }
            set {
                CheckPropertyChanged("ordp_mandant", ref _ordp_mandant, ref value);
            }
        }

        public int ordp_key_ordk {
            get { return _ordp_key_ordk; }
            set {
                CheckPropertyChanged("ordp_key_ordk", ref _ordp_key_ordk, ref value);
            }
        }

        public int ordp_key_ordp {
            get { return _ordp_key_ordp; }
            set {
                CheckPropertyChanged("ordp_key_ordp", ref _ordp_key_ordp, ref value);
            }
        }

        public string ordp_ean {
            get { return _ordp_ean; }
            set {
                CheckPropertyChanged("ordp_ean", ref _ordp_ean, ref value);
            }
        }

        public int ordp_menge {
            get { return _ordp_menge; }
            set {
                CheckPropertyChanged("ordp_menge", ref _ordp_menge, ref value);
            }
        }

        /// <summary>
        /// Null means unset, and Equals treats two unset values as equal.
        /// </summary>
        public System.Nullable<DateTime> ordp_liefertermin {
            get { return _ordp_liefertermin; }
            set {
                CheckPropertyChanged("ordp_liefertermin", ref _ordp_liefertermin, ref value);
            }
        }

        public string ordp_ek_waer {
            get { return _ordp_ek_waer; }
            set {
                CheckPropertyChanged("ordp_ek_waer", ref _ordp_ek_waer, ref value);
            }
        }

        /// <summary>
        /// The nullable decimals compare with lifted ==, where null equals only null, so 0 and null
        /// differ.
        /// </summary>
        public System.Nullable<decimal> ordp_ek_netto {
            get { return _ordp_ek_netto; }
            set {
                CheckPropertyChanged("ordp_ek_netto", ref _ordp_ek_netto, ref value);
            }
        }

        public System.Nullable<decimal> ordp_ek_brutto {
            get { return _ordp_ek_brutto; }
            set {
                CheckPropertyChanged("ordp_ek_brutto", ref _ordp_ek_brutto, ref value);
            }
        }

        public string ordp_vk_waer {
            get { return _ordp_vk_waer; }
            set {
                CheckPropertyChanged("ordp_vk_waer", ref _ordp_vk_waer, ref value);
            }
        }

        public System.Nullable<decimal> ordp_vk_soll {
            get { return _ordp_vk_soll; }
            set {
                CheckPropertyChanged("ordp_vk_soll", ref _ordp_vk_soll, ref value);
            }
        }

        public System.Nullable<decimal> ordp_mwst_proz {
            get { return _ordp_mwst_proz; }
            set {
                CheckPropertyChanged("ordp_mwst_proz", ref _ordp_mwst_proz, ref value);
            }
        }

        public string ordp_katalognr {
            get { return _ordp_katalognr; }
            set {
                CheckPropertyChanged("ordp_katalognr", ref _ordp_katalognr, ref value);
            }
        }

        public short ordp_editor {
            get { return _ordp_editor; }
            set {
                CheckPropertyChanged("ordp_editor", ref _ordp_editor, ref value);
            }
        }

        /// <summary>
        /// Unlike ordp_liefertermin this is not nullable, so a new Ordp holds default(DateTime)
        /// until it is set.
        /// </summary>
        public DateTime ordp_editdat {
            get { return _ordp_editdat; }
            set {
                CheckPropertyChanged("ordp_editdat", ref _ordp_editdat, ref value);
            }
        }

        public string ordp_aktion {
            get { return _ordp_aktion; }
            set {
                CheckPropertyChanged("ordp_aktion", ref _ordp_aktion, ref value);
            }
        }

        public byte ordp_status {
            get { return _ordp_status; }
            set {
                CheckPropertyChanged("ordp_status", ref _ordp_status, ref value);
            }
        }

        #endregion Fachliche Felder
        #region IDataErrorInfo Members

        /// <summary>
        /// Error asks ErmittleFehlermeldung with an empty column name, and the indexer asks with
        /// the requested one. Both pass the shared _Pruefung and this instance.
        /// </summary>
        public string Error
        {
            get { return ErmittleFehlermeldung(string.Empty, _Pruefung, this); }
        }

        public string this[string columnName]
        {
            get { return ErmittleFehlermeldung(columnName, _Pruefung, this); }
        }

        #endregion

        /// <summary>
        /// Leaves every field at its default: keys, quantity and status 0, strings and nullables
        /// null.
        /// </summary>
        public Ordp()
        {
        }

        #region privates Feld -Objekte-

        private byte _ordp_mandant;
        
        private int _ordp_key_ordk;
        
        private int _ordp_key_ordp;
        
        private string _ordp_ean;
        
        private int _ordp_menge;
        
        private System.Nullable<DateTime> _ordp_liefertermin;
        
        private string _ordp_ek_waer;
        
        private System.Nullable<decimal> _ordp_ek_netto;
        
        private System.Nullable<decimal> _ordp_ek_brutto;
        
        private string _ordp_vk_waer;
        
        private System.Nullable<decimal> _ordp_vk_soll;
        
        private System.Nullable<decimal> _ordp_mwst_proz;
        
        private string _ordp_katalognr;
        
        private short _ordp_editor;
        
        private DateTime _ordp_editdat;
        
        private string _ordp_aktion;
        
        private byte _ordp_status;
        


        #region static Meldungen

        /// <summary>
        /// Created once at type initialization and shared by all Ordp instances, so it must not
        /// keep per-row state.
        /// </summary>
        private static readonly IPruefung _Pruefung = new OrdpPruefung();

        #endregion

        #endregion
    }
}
