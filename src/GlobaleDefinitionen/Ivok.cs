/*
 * Holds one Ivok row as a bindable object. Each public ivok_ property reads its private field
 * directly, and every write goes to the base class's CheckPropertyChanged along with the column
 * name, so change handling lives in AbbildungBasis rather than here. The record's identity comes
 * from _ErmittleID, which is built only from ivok_key_ivod and ivok_key_ivok. IDataErrorInfo
 * validation is delegated to ErmittleFehlermeldung, which receives one static IvokPruefung shared
 * by all Ivok objects. Kennzeichen, Schluessel and Bezeichnung return string.Empty and are
 * excluded from data-contract serialization.
 */
namespace GlobaleDefinitionen
{
    using System;
    using System.Collections.Generic;



	public class Ivok : AbbildungBasis, IAbbildung, IAbbildungBasis, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
	{
		/// <summary>
		/// Static, so every Ivok is checked against this same IvokPruefung instance. Both Error and
		/// the indexer hand it to ErmittleFehlermeldung together with the object being checked.
		/// </summary>
		private static readonly IPruefung _Pruefung = new IvokPruefung();

		/// <summary>
		/// Backing fields, one per column. The properties below return them directly but never
		/// assign them. Writes reach them only by reference through CheckPropertyChanged.
		/// </summary>
		private byte _ivok_mandant;
		private int _ivok_key_ivod;
		private short _ivok_key_ivok;
		private string _ivok_gln_lieferant;
		private int _ivok_lief_nr;
		private string _ivok_lief_name;
		private string _ivok_rechnungsnr_lief;
		private string _ivok_rechnungsnr;
		private DateTime _ivok_rechnungsdatum;
		private string _ivok_waehrung;
		/// <summary>
		/// Nullable, unlike the reduced-rate and full-rate net amounts that follow, so a missing
		/// zero-rate net amount stays null instead of becoming 0. The IvokFh field
		/// IvokNettoMwstOhne is also decimal?.
		/// </summary>
		private decimal? _ivok_umsatz_netto_mwst_ohne;
		private decimal _ivok_umsatz_netto_mwst_halb;
		private decimal _ivok_umsatz_netto_mwst_voll;
		private decimal _ivok_betrag_mwst_halb;
		private decimal _ivok_betrag_mwst_voll;
		private decimal _ivok_betrag_brutto;
		private decimal _ivok_skontierfaehiger_betrag;
		/// <summary>
		/// Nullable here, while IvokFh.IvokSkontoBetrag is a plain decimal. Assigning from that
		/// field therefore always gives a value, never null.
		/// </summary>
		private decimal? _ivok_skonto_betrag;
		private DateTime _ivok_buchungsdatum;
		private DateTime? _ivok_skontodatum;
		private decimal? _ivok_skonto_satz;
		/// <summary>
		/// Nullable here, although IvokFh.IvokValutaDatum is a non-nullable DateTime.
		/// </summary>
		private DateTime? _ivok_valutadatum;
		/// <summary>
		/// The four surcharges, ivok_mandant, the key fields, and everything from ivok_editdat to
		/// ivok_erledigt have no counterpart among the fields of the semicolon-delimited IvokFh
		/// record.
		/// </summary>
		private decimal? _ivok_abrechnungszuschlag1;
		private decimal? _ivok_abrechnungszuschlag2;
		private decimal? _ivok_abrechnungszuschlag3;
		private decimal? _ivok_abrechnungszuschlag4;
		private DateTime _ivok_editdat;
		private short _ivok_editor;
		private int _ivok_key_lief;
		private int _ivok_positionen;
		private int _ivok_menge;
		private decimal _ivok_ek_brutto;
		private decimal _ivok_ek_netto;
		private decimal _ivok_zuschlag;
		private decimal _ivok_abschlag;
		private byte _ivok_status;
		private DateTime _ivok_anlagedatum;
		private DateTime? _ivok_abgleich_datum;
		private short? _ivok_abgleich_editor;
		private bool _ivok_erledigt;

		/// <summary>
        /// 2.9.2016: Hier wird das Kennzeichen zumindest aufgrund der Vererbung bedient, damit wir dann später schauen koennen,
        /// wie es weiter geht. Wir hatten uns ja gewundert, warum es diese Abbildungen nicht auf frmStamm stehen.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMember]
        public override System.IComparable Kennzeichen
		{
            // Returns the same empty string for every instance, so sorting or comparing by
            // Kennzeichen treats all Ivok objects alike. IgnoreDataMember keeps it out of
            // data-contract serialization.
            get { return string.Empty; }
        }

        /// <summary>
        /// Like Kennzeichen, this is a constant empty value for every instance. A record's real
        /// identity has to come from _ErmittleID, not from Schluessel.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public override object Schluessel
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Also constant and unserialized: anything displaying a Bezeichnung gets an empty string
        /// for every Ivok.
        /// </summary>
        [System.Runtime.Serialization.IgnoreDataMember]
        public override string Bezeichnung
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Passes name/value pairs to ErzeugeID in sequence, each column name followed by its
        /// current value. Only ivok_key_ivod and ivok_key_ivok take part, so two objects with the
        /// same pair share an ID whatever their Mandant, amounts or dates. The key properties are
        /// read each time this runs.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
		{
			return base.ErzeugeID
			(
				"ivok_key_ivod", this.ivok_key_ivod,
				"ivok_key_ivok", this.ivok_key_ivok
			);
		}

		/// <summary>Der Mandant.</summary>
		public byte Mandant
		{
			get
			{
				return this.ivok_mandant;
			}
			// Writes through ivok_mandant instead of the field, so setting Mandant goes through
			// the same CheckPropertyChanged call under the name "ivok_mandant", not "Mandant".
			set
			{
				this.ivok_mandant = value;
			}
		}

		public byte ivok_mandant
		{
			get
			{
				return this._ivok_mandant;
			}
			set
			{
				// Passes the column name, the backing field by reference and the new value by
				// reference to the base class. Nothing is assigned here, so whether the field
				// changes is decided inside CheckPropertyChanged. Every setter below repeats this
				// pattern with its own name literal, so renaming a property means renaming that
				// string too.
				base.CheckPropertyChanged<byte>("ivok_mandant", ref this._ivok_mandant, ref value);
			}
		}

		public int ivok_key_ivod
		{
			get
			{
				return this._ivok_key_ivod;
			}
			set
			{
				// One of the two values _ErmittleID builds the identity from. Changing it on an
				// existing object gives that object a different ID.
				base.CheckPropertyChanged<int>("ivok_key_ivod", ref this._ivok_key_ivod, ref value);
			}
		}

		public short ivok_key_ivok
		{
			get
			{
				return this._ivok_key_ivok;
			}
			set
			{
				// The second identity column. Being a short, it holds values from -32768 to 32767.
				base.CheckPropertyChanged<short>("ivok_key_ivok", ref this._ivok_key_ivok, ref value);
			}
		}

		[StringLaenge(50)]
		public string ivok_gln_lieferant
		{
			get
			{
				return this._ivok_gln_lieferant;
			}
			set
			{
				base.CheckPropertyChanged<string>("ivok_gln_lieferant", ref this._ivok_gln_lieferant, ref value);
			}
		}

		public int ivok_lief_nr
		{
			get
			{
				return this._ivok_lief_nr;
			}
			set
			{
				base.CheckPropertyChanged<int>("ivok_lief_nr", ref this._ivok_lief_nr, ref value);
			}
		}

		[StringLaenge(100)]
		public string ivok_lief_name
		{
			get
			{
				return this._ivok_lief_name;
			}
			set
			{
				base.CheckPropertyChanged<string>("ivok_lief_name", ref this._ivok_lief_name, ref value);
			}
		}

		[StringLaenge(30)]
		public string ivok_rechnungsnr_lief
		{
			get
			{
				return this._ivok_rechnungsnr_lief;
			}
			set
			{
				base.CheckPropertyChanged<string>("ivok_rechnungsnr_lief", ref this._ivok_rechnungsnr_lief, ref value);
			}
		}

		[StringLaenge(20)]
		public string ivok_rechnungsnr
		{
			get
			{
				return this._ivok_rechnungsnr;
			}
			set
			{
				base.CheckPropertyChanged<string>("ivok_rechnungsnr", ref this._ivok_rechnungsnr, ref value);
			}
		}

		public DateTime ivok_rechnungsdatum
		{
			get
			{
				return this._ivok_rechnungsdatum;
			}
			set
			{
				base.CheckPropertyChanged<DateTime>("ivok_rechnungsdatum", ref this._ivok_rechnungsdatum, ref value);
			}
		}

		/// <summary>
		/// The limit of 3 fits the three-letter currency codes that IvokFh documents for the same
		/// value.
		/// </summary>
		[StringLaenge(3)]
		public string ivok_waehrung
		{
			get
			{
				return this._ivok_waehrung;
			}
			set
			{
				base.CheckPropertyChanged<string>("ivok_waehrung", ref this._ivok_waehrung, ref value);
			}
		}

		public decimal? ivok_umsatz_netto_mwst_ohne
		{
			get
			{
				return this._ivok_umsatz_netto_mwst_ohne;
			}
			set
			{
				base.CheckPropertyChanged<decimal?>("ivok_umsatz_netto_mwst_ohne", ref this._ivok_umsatz_netto_mwst_ohne, ref value);
			}
		}

		public decimal ivok_umsatz_netto_mwst_halb
		{
			get
			{
				return this._ivok_umsatz_netto_mwst_halb;
			}
			set
			{
				base.CheckPropertyChanged<decimal>("ivok_umsatz_netto_mwst_halb", ref this._ivok_umsatz_netto_mwst_halb, ref value);
			}
		}

		public decimal ivok_umsatz_netto_mwst_voll
		{
			get
			{
				return this._ivok_umsatz_netto_mwst_voll;
			}
			set
			{
				base.CheckPropertyChanged<decimal>("ivok_umsatz_netto_mwst_voll", ref this._ivok_umsatz_netto_mwst_voll, ref value);
			}
		}

		public decimal ivok_betrag_mwst_halb
		{
			get
			{
				return this._ivok_betrag_mwst_halb;
			}
			set
			{
				base.CheckPropertyChanged<decimal>("ivok_betrag_mwst_halb", ref this._ivok_betrag_mwst_halb, ref value);
			}
		}

		public decimal ivok_betrag_mwst_voll
		{
			get
			{
				return this._ivok_betrag_mwst_voll;
			}
			set
			{
				base.CheckPropertyChanged<decimal>("ivok_betrag_mwst_voll", ref this._ivok_betrag_mwst_voll, ref value);
			}
		}

		public decimal ivok_betrag_brutto
		{
			get
			{
				return this._ivok_betrag_brutto;
			}
			set
			{
				base.CheckPropertyChanged<decimal>("ivok_betrag_brutto", ref this._ivok_betrag_brutto, ref value);
			}
		}

		public decimal ivok_skontierfaehiger_betrag
		{
			get
			{
				return this._ivok_skontierfaehiger_betrag;
			}
			set
			{
				base.CheckPropertyChanged<decimal>("ivok_skontierfaehiger_betrag", ref this._ivok_skontierfaehiger_betrag, ref value);
			}
		}

		public decimal? ivok_skonto_betrag
		{
			get
			{
				return this._ivok_skonto_betrag;
			}
			set
			{
				base.CheckPropertyChanged<decimal?>("ivok_skonto_betrag", ref this._ivok_skonto_betrag, ref value);
			}
		}

		public DateTime ivok_buchungsdatum
		{
			get
			{
				return this._ivok_buchungsdatum;
			}
			set
			{
				base.CheckPropertyChanged<DateTime>("ivok_buchungsdatum", ref this._ivok_buchungsdatum, ref value);
			}
		}

		public DateTime? ivok_skontodatum
		{
			get
			{
				return this._ivok_skontodatum;
			}
			set
			{
				base.CheckPropertyChanged<DateTime?>("ivok_skontodatum", ref this._ivok_skontodatum, ref value);
			}
		}

		public decimal? ivok_skonto_satz
		{
			get
			{
				return this._ivok_skonto_satz;
			}
			set
			{
				base.CheckPropertyChanged<decimal?>("ivok_skonto_satz", ref this._ivok_skonto_satz, ref value);
			}
		}

		public DateTime? ivok_valutadatum
		{
			get
			{
				return this._ivok_valutadatum;
			}
			set
			{
				base.CheckPropertyChanged<DateTime?>("ivok_valutadatum", ref this._ivok_valutadatum, ref value);
			}
		}

		public decimal? ivok_abrechnungszuschlag1
		{
			get
			{
				return this._ivok_abrechnungszuschlag1;
			}
			set
			{
				base.CheckPropertyChanged<decimal?>("ivok_abrechnungszuschlag1", ref this._ivok_abrechnungszuschlag1, ref value);
			}
		}

		public decimal? ivok_abrechnungszuschlag2
		{
			get
			{
				return this._ivok_abrechnungszuschlag2;
			}
			set
			{
				base.CheckPropertyChanged<decimal?>("ivok_abrechnungszuschlag2", ref this._ivok_abrechnungszuschlag2, ref value);
			}
		}

		public decimal? ivok_abrechnungszuschlag3
		{
			get
			{
				return this._ivok_abrechnungszuschlag3;
			}
			set
			{
				base.CheckPropertyChanged<decimal?>("ivok_abrechnungszuschlag3", ref this._ivok_abrechnungszuschlag3, ref value);
			}
		}

		public decimal? ivok_abrechnungszuschlag4
		{
			get
			{
				return this._ivok_abrechnungszuschlag4;
			}
			set
			{
				base.CheckPropertyChanged<decimal?>("ivok_abrechnungszuschlag4", ref this._ivok_abrechnungszuschlag4, ref value);
			}
		}

		/// <summary>
		/// ivok_editdat and ivok_editor are ordinary columns. No code here sets them automatically
		/// when another property changes.
		/// </summary>
		public DateTime ivok_editdat
		{
			get
			{
				return this._ivok_editdat;
			}
			set
			{
				base.CheckPropertyChanged<DateTime>("ivok_editdat", ref this._ivok_editdat, ref value);
			}
		}

		public short ivok_editor
		{
			get
			{
				return this._ivok_editor;
			}
			set
			{
				base.CheckPropertyChanged<short>("ivok_editor", ref this._ivok_editor, ref value);
			}
		}

		public int ivok_key_lief
		{
			get
			{
				return this._ivok_key_lief;
			}
			set
			{
				base.CheckPropertyChanged<int>("ivok_key_lief", ref this._ivok_key_lief, ref value);
			}
		}

		public int ivok_positionen
		{
			get
			{
				return this._ivok_positionen;
			}
			set
			{
				base.CheckPropertyChanged<int>("ivok_positionen", ref this._ivok_positionen, ref value);
			}
		}

		public int ivok_menge
		{
			get
			{
				return this._ivok_menge;
			}
			set
			{
				base.CheckPropertyChanged<int>("ivok_menge", ref this._ivok_menge, ref value);
			}
		}

		public decimal ivok_ek_brutto
		{
			get
			{
				return this._ivok_ek_brutto;
			}
			set
			{
				base.CheckPropertyChanged<decimal>("ivok_ek_brutto", ref this._ivok_ek_brutto, ref value);
			}
		}

		public decimal ivok_ek_netto
		{
			get
			{
				return this._ivok_ek_netto;
			}
			set
			{
				base.CheckPropertyChanged<decimal>("ivok_ek_netto", ref this._ivok_ek_netto, ref value);
			}
		}

		public decimal ivok_zuschlag
		{
			get
			{
				return this._ivok_zuschlag;
			}
			set
			{
				base.CheckPropertyChanged<decimal>("ivok_zuschlag", ref this._ivok_zuschlag, ref value);
			}
		}

		public decimal ivok_abschlag
		{
			get
			{
				return this._ivok_abschlag;
			}
			set
			{
				base.CheckPropertyChanged<decimal>("ivok_abschlag", ref this._ivok_abschlag, ref value);
			}
		}

		public byte ivok_status
		{
			get
			{
				return this._ivok_status;
			}
			set
			{
				base.CheckPropertyChanged<byte>("ivok_status", ref this._ivok_status, ref value);
			}
		}

		public DateTime ivok_anlagedatum
		{
			get
			{
				return this._ivok_anlagedatum;
			}
			set
			{
				base.CheckPropertyChanged<DateTime>("ivok_anlagedatum", ref this._ivok_anlagedatum, ref value);
			}
		}

		/// <summary>
		/// Both comparison fields are nullable, so a record not yet compared can keep them null,
		/// unlike the non-nullable ivok_anlagedatum.
		/// </summary>
		public DateTime? ivok_abgleich_datum
		{
			get
			{
				return this._ivok_abgleich_datum;
			}
			set
			{
				base.CheckPropertyChanged<DateTime?>("ivok_abgleich_datum", ref this._ivok_abgleich_datum, ref value);
			}
		}

		public short? ivok_abgleich_editor
		{
			get
			{
				return this._ivok_abgleich_editor;
			}
			set
			{
				base.CheckPropertyChanged<short?>("ivok_abgleich_editor", ref this._ivok_abgleich_editor, ref value);
			}
		}

		public bool ivok_erledigt
		{
			get
			{
				return this._ivok_erledigt;
			}
			set
			{
				base.CheckPropertyChanged<bool>("ivok_erledigt", ref this._ivok_erledigt, ref value);
			}
		}

		/// <summary>
		/// Object-level message for IDataErrorInfo. Passing string.Empty as the column name asks
		/// ErmittleFehlermeldung about no single property, using the shared _Pruefung.
		/// </summary>
		public string Error
		{
			get
			{
				return base.ErmittleFehlermeldung(string.Empty, _Pruefung, this);
			}
		}

		/// <summary>
		/// Per-property message for IDataErrorInfo. columnName is handed unchanged to
		/// ErmittleFehlermeldung, with the same static IvokPruefung as Error.
		/// </summary>
		public string this[string columnName]
		{
			get
			{
				return base.ErmittleFehlermeldung(columnName, _Pruefung, this);
			}
		}
	}
}
