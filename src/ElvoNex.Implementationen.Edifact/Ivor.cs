/*
 * Models one record as a data-contract entity with a multi-part identity, a static checker and
 * value equality. Each property reads its private backing field and hands writes to
 * CheckPropertyChanged. Equals, GetHashCode and the == and != operators all work from those
 * backing fields. _ErmittleID supplies the identity as name/value pairs to ErzeugeID. Error and
 * the string indexer pass a column name (empty for Error) together with the shared checker to
 * ErmittleFehlermeldung.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// The class attributes declare the identity columns and a read-only layout. IsReference = true
    /// makes the DataContractSerializer keep object identity, so one instance referenced twice is
    /// written once and read back as one object.
    /// </summary>
    [IDClass("mandant, ordk_key_ordk, ordk_key_ordp, lfdnr")]
    [Klassenlayout(Writeable = KlassenlayoutRights.ReadOnly)]
    [DataContract( IsReference = true )]
    public class Ivor : AbbildungBasis, IEquatable<Ivor>
    {
        /// <summary>
        /// One checker instance is created when the type is initialised and is shared by every
        /// Ivor; Error and the indexer both pass it to ErmittleFehlermeldung.
        /// </summary>
        private static readonly IPruefung _Pruefung = new IvorPruefung();

        /// <summary>
        /// Equals reads these backing fields directly rather than the properties, and so does
        /// GetHashCode for all but _ivor_rabatt_prozent.
        /// </summary>
        private byte _ivor_mandant;
        private int _ivor_key_ivod;
        private short _ivor_key_ivok;
        private string _ivor_kennzeichen;
        private short _ivor_key_ivop;
        private byte _ivor_lfdnr;
        private short _ivor_positionsnummer;
        private string _ivor_rechnungsnr;
        private string _ivor_rabattkenner;
        private decimal _ivor_netto_rabattbetrag;
        private decimal _ivor_mwst_satz;
        private string _ivor_rabatttext;
        private DateTime _ivor_editdat;
        private decimal? _ivor_rabatt_prozent;

        /// <summary>
        /// Kennzeichen, Schluessel and Bezeichnung return string.Empty for every instance;
        /// IgnoreDataMember keeps all three out of the serialized contract.
        /// </summary>
        [IgnoreDataMember]
        public override IComparable Kennzeichen
        {
            get { return string.Empty; }
        }

        [IgnoreDataMember]
        public override object Schluessel
        {
            get { return string.Empty; }
        }

        [IgnoreDataMember]
        public override string Bezeichnung
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Value equality over all fourteen fields. A null argument gives false, and the same
        /// reference gives true without comparing fields.
        /// </summary>
        public bool Equals( Ivor other )
        {
            if( ReferenceEquals( null, other ) )
            {
                return false;
            }

            if( ReferenceEquals( this, other ) )
            {
                return true;
            }

            // The static string.Equals is ordinal and case-sensitive, and two null strings count
            // as equal. For the nullable _ivor_rabatt_prozent, == is true when both are null and
            // false when only one is. The decimal == compares numeric value, so 1.5m equals 1.50m.
            return _ivor_mandant == other._ivor_mandant
                && _ivor_key_ivod == other._ivor_key_ivod
                && _ivor_key_ivok == other._ivor_key_ivok
                 && string.Equals( _ivor_kennzeichen, other._ivor_kennzeichen )
                && _ivor_key_ivop == other._ivor_key_ivop
                && _ivor_positionsnummer == other._ivor_positionsnummer
                && _ivor_lfdnr == other._ivor_lfdnr
                && string.Equals( _ivor_rechnungsnr, other._ivor_rechnungsnr )
                && string.Equals( _ivor_rabattkenner, other._ivor_rabattkenner )
                && _ivor_netto_rabattbetrag == other._ivor_netto_rabattbetrag
                && _ivor_mwst_satz == other._ivor_mwst_satz
                && string.Equals( _ivor_rabatttext, other._ivor_rabatttext )
                && _ivor_rabatt_prozent == other._ivor_rabatt_prozent
                && _ivor_editdat.Equals( other._ivor_editdat );
        }

        /// <summary>
        /// GetType() has to match exactly, so an instance of a derived type never equals a plain
        /// Ivor here unless both references are the same object.
        /// </summary>
        public override bool Equals( object obj )
        {
            if( ReferenceEquals( null, obj ) )
            {
                return false;
            }

            if( ReferenceEquals( this, obj ) )
            {
                return true;
            }

            if( obj.GetType() != GetType() )
            {
                return false;
            }

            return Equals( (Ivor)obj );
        }

        /// <summary>
        /// Folds the fields with multiply-by-397-then-XOR, substituting 0 for a null string.
        /// _ivor_rabatt_prozent is left out, so objects that are equal under Equals still get equal
        /// hashes. In the default unchecked context, overflow wraps silently.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = _ivor_mandant.GetHashCode();
            // Example: with mandant 1, the byte hash is 1; for key_ivod 5 this gives (1 * 397) ^ 5
            // = 397 ^ 5 = 392.
            hashCode = ( hashCode * 397 ) ^ _ivor_key_ivod;
            hashCode = ( hashCode * 397 ) ^ _ivor_key_ivok.GetHashCode();
            hashCode = (hashCode * 397) ^ ( _ivor_kennzeichen != null ? _ivor_kennzeichen.GetHashCode( ) : 0 );
            hashCode = ( hashCode * 397 ) ^ _ivor_key_ivop.GetHashCode();
            hashCode = ( hashCode * 397 ) ^ _ivor_positionsnummer.GetHashCode();
            hashCode = ( hashCode * 397 ) ^ _ivor_lfdnr.GetHashCode();
            hashCode = ( hashCode * 397 ) ^ ( _ivor_rechnungsnr != null ? _ivor_rechnungsnr.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ivor_rabattkenner != null ? _ivor_rabattkenner.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ _ivor_netto_rabattbetrag.GetHashCode();
            hashCode = ( hashCode * 397 ) ^ _ivor_mwst_satz.GetHashCode();
            hashCode = ( hashCode * 397 ) ^ ( _ivor_rabatttext != null ? _ivor_rabatttext.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ _ivor_editdat.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Both operators call the static two-argument Equals inherited from object. It checks for
        /// null before calling the Equals(object) override, so comparing null with null gives true.
        /// </summary>
        public static bool operator ==( Ivor left, Ivor right )
        {
            return Equals( left, right );
        }

        public static bool operator !=( Ivor left, Ivor right )
        {
            return !Equals( left, right );
        }

        /// <summary>
        /// ErzeugeID gets a flat array in which names and values alternate, so every nameof entry
        /// must stay directly in front of its value. Five pairs are passed, in the order ivod,
        /// ivok, kennzeichen, ivop, lfdnr, and ivor_mandant is not among them.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID( new object[] {
                    nameof(ivor_key_ivod), ivor_key_ivod,
                    nameof(ivor_key_ivok), ivor_key_ivok,
                    nameof(ivor_kennzeichen), ivor_kennzeichen,
                    nameof(ivor_key_ivop), ivor_key_ivop,
                    nameof(ivor_lfdnr), ivor_lfdnr
                } );
        }

        /// <summary>
        /// Zum einfacheren Verwenden des Containers. Es darf aber nur auf ivor_mandant geschrieben werden!!!
        /// </summary>
        public byte Mandant { get { return ivor_mandant; } set { ivor_mandant = value; } }

        /// <summary>
        /// Marked as both key and mandant field; the Mandant wrapper above reads and writes through
        /// this property.
        /// </summary>
        [Key]
        [DataMember]
        [FieldLayout(IsSystemReadonly = true, IsKey = true, IsMandant = true)]
        public byte ivor_mandant
        {
            get { return _ivor_mandant; }
            // The setter never assigns the field itself: it passes the property name, the backing
            // field by reference and the new value to CheckPropertyChanged. So any change to the
            // field happens inside that call.
            set { CheckPropertyChanged( nameof(ivor_mandant), ref _ivor_mandant, ref value ); }
        }

        [Mandatory]
        [DataMember]
        [FieldLayout(IsSystemReadonly = true, Mandatory = true)]
        public int ivor_key_ivod
        {
            get { return _ivor_key_ivod; }
            set { CheckPropertyChanged( nameof(ivor_key_ivod), ref _ivor_key_ivod, ref value ); }
        }

        [Mandatory]
        [DataMember]
        [FieldLayout(IsSystemReadonly = true, Mandatory = true)]
        public short ivor_key_ivok
        {
            get { return _ivor_key_ivok; }
            set { CheckPropertyChanged( nameof(ivor_key_ivok), ref _ivor_key_ivok, ref value ); }
        }

        /// <summary>
        /// Key string declared with length 2; in Equals and GetHashCode, null is kept separate from
        /// the empty string only in Equals, because both hash to 0.
        /// </summary>
        [Key]
        [StringLaenge(2)]
        [DataMember]
        [FieldLayout(IsSystemReadonly = true, IsKey = true)]
        public string ivor_kennzeichen
        {
            get { return _ivor_kennzeichen; }
            set { CheckPropertyChanged( nameof(ivor_kennzeichen), ref _ivor_kennzeichen, ref value ); }
        }
        
        [Key]
        [Mandatory]
        [DataMember]
        [FieldLayout(IsSystemReadonly = true, IsKey = true, Mandatory = true)]
        public short ivor_key_ivop
        {
            get { return _ivor_key_ivop; }
            set { CheckPropertyChanged( nameof(ivor_key_ivop), ref _ivor_key_ivop, ref value ); }
        }
        
        [Key]
        [Mandatory]
        [DataMember]
        [FieldLayout(IsSystemReadonly = true, IsKey = true, Mandatory = true)]
        public byte ivor_lfdnr
        {
            get { return _ivor_lfdnr; }
            set { CheckPropertyChanged( nameof(ivor_lfdnr), ref _ivor_lfdnr, ref value ); }
        }

        [Mandatory]
        [DataMember]
        [FieldLayout(IsSystemReadonly = true, Mandatory = true)]
        public short ivor_positionsnummer
        {
            get { return _ivor_positionsnummer; }
            set { CheckPropertyChanged( nameof(ivor_positionsnummer), ref _ivor_positionsnummer, ref value ); }
        }
        
        /// <summary>
        /// Declared with length 20, and FieldLayout marks it Mandatory.
        /// </summary>
        [StringLaenge( 20 )]
        [DataMember]
        [FieldLayout(IsSystemReadonly = true, Mandatory = true)]
        public string ivor_rechnungsnr
        {
            get { return _ivor_rechnungsnr; }
            set { CheckPropertyChanged( nameof(ivor_rechnungsnr), ref _ivor_rechnungsnr, ref value ); }
        }
        
        [StringLaenge( 300 )]
        [DataMember]
        [FieldLayout(IsSystemReadonly = true)]
        public string ivor_rabattkenner
        {
            get { return _ivor_rabattkenner; }
            set { CheckPropertyChanged( nameof(ivor_rabattkenner), ref _ivor_rabattkenner, ref value ); }
        }
        
        /// <summary>
        /// Both decimals declare Scale = 2 in FieldLayout; because they are non-nullable, an unset
        /// value is 0m.
        /// </summary>
        [DataMember]
        [FieldLayout(IsSystemReadonly = true, Scale = 2, Mandatory = true)]
        public decimal ivor_netto_rabattbetrag
        {
            get { return _ivor_netto_rabattbetrag; }
            set { CheckPropertyChanged( nameof(ivor_netto_rabattbetrag), ref _ivor_netto_rabattbetrag, ref value ); }
        }
        
        [DataMember]
        [FieldLayout(IsSystemReadonly = true, Scale = 2, Mandatory = true)]
        public decimal ivor_mwst_satz
        {
            get { return _ivor_mwst_satz; }
            set { CheckPropertyChanged( nameof(ivor_mwst_satz), ref _ivor_mwst_satz, ref value ); }
        }
        
        [StringLaenge( 300 )]
        [DataMember]
        [FieldLayout(IsSystemReadonly = true)]
        public string ivor_rabatttext
        {
            get { return _ivor_rabatttext; }
            set { CheckPropertyChanged( nameof(ivor_rabatttext), ref _ivor_rabatttext, ref value ); }
        }
        
        [DataMember]
        [FieldLayout(IsSystemReadonly = true, Mandatory = true)]
        public DateTime ivor_editdat
        {
            get { return _ivor_editdat; }
            set { CheckPropertyChanged( nameof(ivor_editdat), ref _ivor_editdat, ref value ); }
        }
        
        /// <summary>
        /// Nullable and declared with Scale = 5. It is the only field that takes part in Equals but
        /// not in GetHashCode.
        /// </summary>
        [DataMember]
        [FieldLayout(IsSystemReadonly = true, Scale = 5)]
        public decimal? ivor_rabatt_prozent
        {
            get { return _ivor_rabatt_prozent; }
            set { CheckPropertyChanged( nameof(ivor_rabatt_prozent), ref _ivor_rabatt_prozent, ref value ); }
        }

        /// <summary>
        /// Passes string.Empty as the column name along with the shared checker and this instance.
        /// </summary>
        public string Error
        {
            get { return ErmittleFehlermeldung( string.Empty, _Pruefung, this ); }
        }

        /// <summary>
        /// Same call as Error, but with the requested column name, so each property can get its own
        /// message.
        /// </summary>
        public string this[string columnName]
        {
            get { return ErmittleFehlermeldung( columnName, _Pruefung, this ); }
        }

    }
}
