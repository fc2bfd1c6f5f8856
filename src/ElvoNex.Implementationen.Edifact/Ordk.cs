/*
 * Models an order header as a data-contract entity with a single integer key plus the tenant byte,
 * and a wide set of nullable and string fields. The properties store values in private fields, and
 * every write goes through CheckPropertyChanged. ErmittleJuengsteLiefertermin reduces the three
 * delivery-date fields to one date. ToString formats a short diagnostic line from selected fields.
 * Equals compares every field, while GetHashCode folds all fields except the two trailing
 * booleans. _ErmittleID reports only the order key, and Error and the indexer send validation
 * through the shared static checker.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    /// <summary>
    /// IsReference = true makes the DataContractSerializer keep shared references and cycles as
    /// single objects. The IDClass attribute names mandant and key_ordk.
    /// </summary>
    [IDClass("mandant, key_ordk")]
    [Klassenlayout()]
    [DataContract( IsReference = true )]
    public class Ordk : AbbildungBasis, IEquatable<Ordk>
    {
        /// <summary>
        /// Created once for the type and shared by all instances; only Error and the indexer use
        /// it.
        /// </summary>
        private static readonly IPruefung _Pruefung = new OrdkPruefung();

        /// <summary>
        /// Equals and GetHashCode read these fields directly. Non-nullable DateTime fields are
        /// DateTime.MinValue until they are set, because that is default(DateTime).
        /// </summary>
        private byte _ordk_mandant;
        private int _ordk_key_ordk;
        private int? _ordk_bestnr;
        private string _ordk_format;
        private string _ordk_dateiname;
        private string _ordk_ersteller;
        private string _ordk_empfaenger;
        private DateTime _ordk_erstelldatum;
        private string _ordk_nachrichtentyp;
        private string _ordk_nachrichtenid;
        private string _ordk_version;
        private string _ordk_dokumentencode;
        private DateTime? _ordk_dokumentendatum;
        private DateTime? _ordk_liefertermin;
        private DateTime? _ordk_liefertermin_von;
        private DateTime? _ordk_liefertermin_bis;
        private bool _ordk_kommissionsware;
        private DateTime? _ordk_auftragsdatum_haendler;
        private DateTime? _ordk_auftragsdatum_lieferant;
        private string _ordk_auftragsnummer_haendler;
        private string _ordk_auftragsnummer_lieferant;
        private string _ordk_vertragsnummer_haendler;
        private string _ordk_vertragsnummer_lieferant;
        private string _ordk_interne_kundennummer;
        private string _ordk_katalognr;
        private string _ordk_gln_lieferant;
        private string _ordk_gln_kunde;
        private string _ordk_gln_rechnungsempfaenger;
        private string _ordk_gln_lieferort;
        private string _ordk_gln_warenempfaenger;
        private string _ordk_gln_verbundgruppe;
        private string _ordk_gln_zentralregulierung;
        private DateTime _ordk_anlagedatum;
        private short _ordk_editor;
        private DateTime _ordk_editdat;
        private byte _ordk_status;
        private bool _ordk_vorl_auftrag;
        private bool _ordk_nos_aktiv;

        /// <summary>
        /// All three overrides return string.Empty no matter what data the instance holds, and none
        /// of them is serialized.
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
        /// Returns the latest of ordk_liefertermin, ordk_liefertermin_von and
        /// ordk_liefertermin_bis, skipping any that are null. If all three are null it returns
        /// DateTime.MinValue, so callers have to treat that value as meaning no date.
        /// </summary>
        public DateTime ErmittleJuengsteLiefertermin()
        {
            // DateTime.MinValue is the starting point, so the first non-null date always replaces
            // it.
            var juengsterTermin = DateTime.MinValue;

            if( ordk_liefertermin.HasValue )
            {
                // CompareTo < 0 means the current value is earlier, so the later date is taken.
                // Example: liefertermin null, von = T and bis = T plus two days. The result stays
                // MinValue, then becomes T, then becomes T plus two days.
                juengsterTermin = juengsterTermin.CompareTo( ordk_liefertermin.Value ) < 0 ? ordk_liefertermin.Value : juengsterTermin;
            }

            if( ordk_liefertermin_von.HasValue )
            {
                juengsterTermin = juengsterTermin.CompareTo( ordk_liefertermin_von.Value ) < 0 ? ordk_liefertermin_von.Value : juengsterTermin;
            }

            if (ordk_liefertermin_bis.HasValue)
            {
                // Written the other way round with >=, but the result is the same maximum: on a
                // tie the current value is kept, and it is identical to the other date anyway.
                juengsterTermin = juengsterTermin.CompareTo(ordk_liefertermin_bis.Value) >= 0 ? juengsterTermin : ordk_liefertermin_bis.Value;
            }

            return juengsterTermin;
        }

        /// <summary>
        /// Formats seven fields into one line. A null ordk_bestnr or a null string comes out as
        /// empty text, and ordk_status is shown as its numeric byte value.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "Key {0} BestNr {1} Status {2} GlnLieferant {3} AuftragHändler {4} AuftragLieferant {5} Datei {6}",
                ordk_key_ordk,
                ordk_bestnr,
                ordk_status,
                ordk_gln_lieferant,
                ordk_auftragsnummer_haendler,
                ordk_auftragsnummer_lieferant,
                ordk_dateiname );
        }

        /// <summary>
        /// Value equality over every field, including ordk_vorl_auftrag and ordk_nos_aktiv, which
        /// GetHashCode does not use. A null argument gives false.
        /// </summary>
        public bool Equals( Ordk other )
        {
            if( ReferenceEquals( null, other ) )
            {
                return false;
            }

            if( ReferenceEquals( this, other ) )
            {
                return true;
            }

            // For strings, the two-argument Equals treats two nulls as equal and otherwise uses
            // string's ordinal comparison. Nullable.Equals is true when both are null, or when
            // both have values that are equal. DateTime.Equals compares ticks only, so two values
            // that differ only in Kind count as equal.
            return other._ordk_mandant == _ordk_mandant &&
                   other._ordk_key_ordk == _ordk_key_ordk &&
                   other._ordk_bestnr.Equals( _ordk_bestnr ) &&
                   Equals( other._ordk_format, _ordk_format ) &&
                   Equals( other._ordk_dateiname, _ordk_dateiname ) &&
                   Equals( other._ordk_ersteller, _ordk_ersteller ) &&
                   Equals( other._ordk_empfaenger, _ordk_empfaenger ) &&
                   other._ordk_erstelldatum.Equals( _ordk_erstelldatum ) &&
                   Equals( other._ordk_nachrichtentyp, _ordk_nachrichtentyp ) &&
                   Equals( other._ordk_nachrichtenid, _ordk_nachrichtenid ) &&
                   Equals( other._ordk_version, _ordk_version ) &&
                   Equals( other._ordk_dokumentencode, _ordk_dokumentencode ) &&
                   other._ordk_dokumentendatum.Equals( _ordk_dokumentendatum ) &&
                   other._ordk_liefertermin.Equals( _ordk_liefertermin ) &&
                   other._ordk_liefertermin_von.Equals( _ordk_liefertermin_von ) &&
                   other._ordk_liefertermin_bis.Equals( _ordk_liefertermin_bis ) &&
                   other._ordk_kommissionsware.Equals( _ordk_kommissionsware ) &&
                   other._ordk_auftragsdatum_haendler.Equals( _ordk_auftragsdatum_haendler ) &&
                   other._ordk_auftragsdatum_lieferant.Equals( _ordk_auftragsdatum_lieferant ) &&
                   Equals( other._ordk_auftragsnummer_haendler, _ordk_auftragsnummer_haendler ) &&
                   Equals( other._ordk_auftragsnummer_lieferant, _ordk_auftragsnummer_lieferant ) &&
                   Equals( other._ordk_vertragsnummer_haendler, _ordk_vertragsnummer_haendler ) &&
                   Equals( other._ordk_vertragsnummer_lieferant, _ordk_vertragsnummer_lieferant ) &&
                   Equals( other._ordk_interne_kundennummer, _ordk_interne_kundennummer ) &&
                   Equals( other._ordk_katalognr, _ordk_katalognr ) &&
                   Equals( other._ordk_gln_lieferant, _ordk_gln_lieferant ) &&
                   Equals( other._ordk_gln_kunde, _ordk_gln_kunde ) &&
                   Equals( other._ordk_gln_rechnungsempfaenger, _ordk_gln_rechnungsempfaenger ) &&
                   Equals( other._ordk_gln_lieferort, _ordk_gln_lieferort ) &&
                   Equals( other._ordk_gln_warenempfaenger, _ordk_gln_warenempfaenger ) &&
                   Equals( other._ordk_gln_verbundgruppe, _ordk_gln_verbundgruppe ) &&
                   Equals( other._ordk_gln_zentralregulierung, _ordk_gln_zentralregulierung ) &&
                   other._ordk_anlagedatum.Equals( _ordk_anlagedatum ) &&
                   other._ordk_editor == _ordk_editor &&
                   other._ordk_editdat.Equals( _ordk_editdat ) &&
                   other._ordk_status == _ordk_status &&
                   other._ordk_vorl_auftrag == _ordk_vorl_auftrag &&
                   other._ordk_nos_aktiv == _ordk_nos_aktiv;
        }

        /// <summary>
        /// Unlike a GetType() comparison, this check accepts only the exact type Ordk; an object of
        /// a derived type returns false unless it is this same reference.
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

            if( obj.GetType() != typeof(Ordk) )
            {
                return false;
            }

            return Equals( (Ordk)obj );
        }

        /// <summary>
        /// Multiply-by-397-then-XOR over the fields in declaration order, with 0 for any null.
        /// ordk_vorl_auftrag and ordk_nos_aktiv are left out, which still keeps equal objects on
        /// equal hashes. Overflow wraps in the default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = _ordk_mandant.GetHashCode();
            hashCode = ( hashCode * 397 ) ^ _ordk_key_ordk;
            // The nullable int goes in as its raw value, so a null ordk_bestnr and ordk_bestnr = 0
            // both contribute 0. Equals still tells the two apart.
            hashCode = ( hashCode * 397 ) ^ ( _ordk_bestnr != null ? _ordk_bestnr.Value : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_format != null ? _ordk_format.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_dateiname != null ? _ordk_dateiname.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_ersteller != null ? _ordk_ersteller.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_empfaenger != null ? _ordk_empfaenger.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ _ordk_erstelldatum.GetHashCode();
            hashCode = ( hashCode * 397 ) ^ ( _ordk_nachrichtentyp != null ? _ordk_nachrichtentyp.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_nachrichtenid != null ? _ordk_nachrichtenid.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_version != null ? _ordk_version.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_dokumentencode != null ? _ordk_dokumentencode.GetHashCode() : 0 );
            // Each nullable date contributes the hash of its value, or 0 when it is null.
            hashCode = ( hashCode * 397 ) ^ ( _ordk_dokumentendatum != null ? _ordk_dokumentendatum.Value.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_liefertermin != null ? _ordk_liefertermin.Value.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_liefertermin_von != null ? _ordk_liefertermin_von.Value.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_liefertermin_bis != null ? _ordk_liefertermin_bis.Value.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ _ordk_kommissionsware.GetHashCode();
            hashCode = ( hashCode * 397 ) ^ ( _ordk_auftragsdatum_haendler != null ? _ordk_auftragsdatum_haendler.Value.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_auftragsdatum_lieferant != null ? _ordk_auftragsdatum_lieferant.Value.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_auftragsnummer_haendler != null ? _ordk_auftragsnummer_haendler.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_auftragsnummer_lieferant != null ? _ordk_auftragsnummer_lieferant.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_vertragsnummer_haendler != null ? _ordk_vertragsnummer_haendler.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_vertragsnummer_lieferant != null ? _ordk_vertragsnummer_lieferant.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_interne_kundennummer != null ? _ordk_interne_kundennummer.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_katalognr != null ? _ordk_katalognr.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_gln_lieferant != null ? _ordk_gln_lieferant.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_gln_kunde != null ? _ordk_gln_kunde.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_gln_rechnungsempfaenger != null ? _ordk_gln_rechnungsempfaenger.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_gln_lieferort != null ? _ordk_gln_lieferort.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_gln_warenempfaenger != null ? _ordk_gln_warenempfaenger.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_gln_verbundgruppe != null ? _ordk_gln_verbundgruppe.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ ( _ordk_gln_zentralregulierung != null ? _ordk_gln_zentralregulierung.GetHashCode() : 0 );
            hashCode = ( hashCode * 397 ) ^ _ordk_anlagedatum.GetHashCode();
            hashCode = ( hashCode * 397 ) ^ _ordk_editor.GetHashCode();
            hashCode = ( hashCode * 397 ) ^ _ordk_editdat.GetHashCode();
            hashCode = ( hashCode * 397 ) ^ _ordk_status.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Both operators use the static two-argument Equals inherited from object, which handles
        /// null operands before it calls the Equals(object) override.
        /// </summary>
        public static bool operator ==( Ordk left, Ordk right )
        {
            return Equals( left, right );
        }

        public static bool operator !=( Ordk left, Ordk right )
        {
            return !Equals( left, right );
        }

        /// <summary>
        /// Only ordk_key_ordk is passed to ErzeugeID, as one name/value pair; ordk_mandant is not
        /// included.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID( new object[] { nameof(ordk_key_ordk), ordk_key_ordk } );
        }

        /// <summary>
        /// Zum einfacheren Verwenden des Containers. Es darf aber nur auf ordk_mandant geschrieben werden!!!
        /// </summary>
        public byte Mandant { get { return ordk_mandant; } set { ordk_mandant = value; } }

        /// <summary>
        /// Key and mandant field; the Mandant wrapper above goes through this property.
        /// </summary>
        [Key]
        [DataMember]
        [FieldLayout(IsSystemReadonly = true, IsKey = true, IsMandant = true)]
        public byte ordk_mandant
        {
            get { return _ordk_mandant; }
            // As with every setter in the class, the backing field is passed by reference to
            // CheckPropertyChanged, and this setter assigns nothing itself.
            set { CheckPropertyChanged( nameof(ordk_mandant), ref _ordk_mandant, ref value ); }
        }

        /// <summary>
        /// The key field; it is the only value that _ErmittleID reports.
        /// </summary>
        [Key]
        [DataMember]
        [FieldLayout(IsSystemReadonly = true, IsKey = true)]
        public int ordk_key_ordk
        {
            get { return _ordk_key_ordk; }
            set { CheckPropertyChanged( nameof(ordk_key_ordk), ref _ordk_key_ordk, ref value ); }
        }

        /// <summary>
        /// Nullable. ToString prints it as empty when it is null, and GetHashCode treats null as 0.
        /// </summary>
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public int? ordk_bestnr
        {
            get { return _ordk_bestnr; }
            set { CheckPropertyChanged( nameof(ordk_bestnr), ref _ordk_bestnr, ref value ); }
        }

        /// <summary>
        /// Declared with length 3.
        /// </summary>
        [StringLaenge( 3 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_format
        {
            get { return _ordk_format; }
            set { CheckPropertyChanged( nameof(ordk_format), ref _ordk_format, ref value ); }
        }

        /// <summary>
        /// Declared with length 250, the longest string in the class; ToString shows it last.
        /// </summary>
        [StringLaenge( 250 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_dateiname
        {
            get { return _ordk_dateiname; }
            set { CheckPropertyChanged( nameof(ordk_dateiname), ref _ordk_dateiname, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_ersteller
        {
            get { return _ordk_ersteller; }
            set { CheckPropertyChanged( nameof(ordk_ersteller), ref _ordk_ersteller, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_empfaenger
        {
            get { return _ordk_empfaenger; }
            set { CheckPropertyChanged( nameof(ordk_empfaenger), ref _ordk_empfaenger, ref value ); }
        }

        /// <summary>
        /// Non-nullable, so an instance that has not been filled holds DateTime.MinValue, and
        /// Equals compares that value like any other date.
        /// </summary>
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public DateTime ordk_erstelldatum
        {
            get { return _ordk_erstelldatum; }
            set { CheckPropertyChanged( nameof(ordk_erstelldatum), ref _ordk_erstelldatum, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_nachrichtentyp
        {
            get { return _ordk_nachrichtentyp; }
            set { CheckPropertyChanged( nameof(ordk_nachrichtentyp), ref _ordk_nachrichtentyp, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_nachrichtenid
        {
            get { return _ordk_nachrichtenid; }
            set { CheckPropertyChanged( nameof(ordk_nachrichtenid), ref _ordk_nachrichtenid, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_version
        {
            get { return _ordk_version; }
            set { CheckPropertyChanged( nameof(ordk_version), ref _ordk_version, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_dokumentencode
        {
            get { return _ordk_dokumentencode; }
            set { CheckPropertyChanged( nameof(ordk_dokumentencode), ref _ordk_dokumentencode, ref value ); }
        }

        /// <summary>
        /// Nullable date; both Equals and GetHashCode handle the null case explicitly.
        /// </summary>
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public DateTime? ordk_dokumentendatum
        {
            get { return _ordk_dokumentendatum; }
            set { CheckPropertyChanged( nameof(ordk_dokumentendatum), ref _ordk_dokumentendatum, ref value ); }
        }

        /// <summary>
        /// This field and the two that follow are the three inputs to ErmittleJuengsteLiefertermin,
        /// and a null in any of them is skipped there.
        /// </summary>
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public DateTime? ordk_liefertermin
        {
            get { return _ordk_liefertermin; }
            set { CheckPropertyChanged( nameof(ordk_liefertermin), ref _ordk_liefertermin, ref value ); }
        }

        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public DateTime? ordk_liefertermin_von
        {
            get { return _ordk_liefertermin_von; }
            set { CheckPropertyChanged( nameof(ordk_liefertermin_von), ref _ordk_liefertermin_von, ref value ); }
        }

        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public DateTime? ordk_liefertermin_bis
        {
            get { return _ordk_liefertermin_bis; }
            set { CheckPropertyChanged( nameof(ordk_liefertermin_bis), ref _ordk_liefertermin_bis, ref value ); }
        }

        /// <summary>
        /// Plain bool that takes part in both Equals and GetHashCode.
        /// </summary>
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public bool ordk_kommissionsware
        {
            get { return _ordk_kommissionsware; }
            set { CheckPropertyChanged( nameof(ordk_kommissionsware), ref _ordk_kommissionsware, ref value ); }
        }

        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public DateTime? ordk_auftragsdatum_haendler
        {
            get { return _ordk_auftragsdatum_haendler; }
            set { CheckPropertyChanged( nameof(ordk_auftragsdatum_haendler), ref _ordk_auftragsdatum_haendler, ref value ); }
        }

        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public DateTime? ordk_auftragsdatum_lieferant
        {
            get { return _ordk_auftragsdatum_lieferant; }
            set { CheckPropertyChanged( nameof(ordk_auftragsdatum_lieferant), ref _ordk_auftragsdatum_lieferant, ref value ); }
        }

        /// <summary>
        /// The retailer's and the supplier's order numbers are both declared with length 50 and
        /// both appear in ToString.
        /// </summary>
        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_auftragsnummer_haendler
        {
            get { return _ordk_auftragsnummer_haendler; }
            set { CheckPropertyChanged( nameof(ordk_auftragsnummer_haendler), ref _ordk_auftragsnummer_haendler, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_auftragsnummer_lieferant
        {
            get { return _ordk_auftragsnummer_lieferant; }
            set { CheckPropertyChanged( nameof(ordk_auftragsnummer_lieferant), ref _ordk_auftragsnummer_lieferant, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_vertragsnummer_haendler
        {
            get { return _ordk_vertragsnummer_haendler; }
            set { CheckPropertyChanged( nameof(ordk_vertragsnummer_haendler), ref _ordk_vertragsnummer_haendler, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_vertragsnummer_lieferant
        {
            get { return _ordk_vertragsnummer_lieferant; }
            set { CheckPropertyChanged( nameof(ordk_vertragsnummer_lieferant), ref _ordk_vertragsnummer_lieferant, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_interne_kundennummer
        {
            get { return _ordk_interne_kundennummer; }
            set { CheckPropertyChanged( nameof(ordk_interne_kundennummer), ref _ordk_interne_kundennummer, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_katalognr
        {
            get { return _ordk_katalognr; }
            set { CheckPropertyChanged( nameof(ordk_katalognr), ref _ordk_katalognr, ref value ); }
        }

        /// <summary>
        /// Every gln string in this group is declared with length 50; ToString shows only
        /// ordk_gln_lieferant.
        /// </summary>
        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_gln_lieferant
        {
            get { return _ordk_gln_lieferant; }
            set { CheckPropertyChanged( nameof(ordk_gln_lieferant), ref _ordk_gln_lieferant, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_gln_kunde
        {
            get { return _ordk_gln_kunde; }
            set { CheckPropertyChanged( nameof(ordk_gln_kunde), ref _ordk_gln_kunde, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_gln_rechnungsempfaenger
        {
            get { return _ordk_gln_rechnungsempfaenger; }
            set { CheckPropertyChanged( nameof(ordk_gln_rechnungsempfaenger), ref _ordk_gln_rechnungsempfaenger, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_gln_lieferort
        {
            get { return _ordk_gln_lieferort; }
            set { CheckPropertyChanged( nameof(ordk_gln_lieferort), ref _ordk_gln_lieferort, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_gln_warenempfaenger
        {
            get { return _ordk_gln_warenempfaenger; }
            set { CheckPropertyChanged( nameof(ordk_gln_warenempfaenger), ref _ordk_gln_warenempfaenger, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_gln_verbundgruppe
        {
            get { return _ordk_gln_verbundgruppe; }
            set { CheckPropertyChanged( nameof(ordk_gln_verbundgruppe), ref _ordk_gln_verbundgruppe, ref value ); }
        }

        [StringLaenge( 50 )]
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public string ordk_gln_zentralregulierung
        {
            get { return _ordk_gln_zentralregulierung; }
            set { CheckPropertyChanged( nameof(ordk_gln_zentralregulierung), ref _ordk_gln_zentralregulierung, ref value ); }
        }

        /// <summary>
        /// Non-nullable creation date; it is MinValue until it is set.
        /// </summary>
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public DateTime ordk_anlagedatum
        {
            get { return _ordk_anlagedatum; }
            set { CheckPropertyChanged( nameof(ordk_anlagedatum), ref _ordk_anlagedatum, ref value ); }
        }

        /// <summary>
        /// Stored as a short; it takes part in Equals and GetHashCode like the other value fields.
        /// </summary>
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public short ordk_editor
        {
            get { return _ordk_editor; }
            set { CheckPropertyChanged( nameof(ordk_editor), ref _ordk_editor, ref value ); }
        }

        /// <summary>
        /// Compared by ticks in Equals and hashed with DateTime.GetHashCode.
        /// </summary>
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public DateTime ordk_editdat
        {
            get { return _ordk_editdat; }
            set { CheckPropertyChanged( nameof(ordk_editdat), ref _ordk_editdat, ref value ); }
        }

        /// <summary>
        /// A byte that ToString prints as a number.
        /// </summary>
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public byte ordk_status
        {
            get { return _ordk_status; }
            set { CheckPropertyChanged( nameof(ordk_status), ref _ordk_status, ref value ); }
        }

        /// <summary>
        /// Compared in Equals but left out of GetHashCode.
        /// </summary>
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public bool ordk_vorl_auftrag
        {
            get { return _ordk_vorl_auftrag; }
            set { CheckPropertyChanged( nameof(ordk_vorl_auftrag), ref _ordk_vorl_auftrag, ref value ); }
        }

        /// <summary>
        /// Like ordk_vorl_auftrag, it affects Equals but not the hash code.
        /// </summary>
        [DataMember]
        [FieldLayout( IsSystemReadonly = true )]
        public bool ordk_nos_aktiv
        {
            get { return _ordk_nos_aktiv; }
            set { CheckPropertyChanged( nameof(ordk_nos_aktiv), ref _ordk_nos_aktiv, ref value ); }
        }

        /// <summary>
        /// Passes string.Empty as the column name, together with the shared static checker and this
        /// instance.
        /// </summary>
        public string Error
        {
            get { return ErmittleFehlermeldung( string.Empty, _Pruefung, this ); }
        }

        /// <summary>
        /// Passes the given column name to the same ErmittleFehlermeldung call, so messages can be
        /// returned for a single field.
        /// </summary>
        public string this[string columnName]
        {
            get { return ErmittleFehlermeldung( columnName, _Pruefung, this ); }
        }
    }
}
