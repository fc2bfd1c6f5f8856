/*
 * Holds one Ivom row, identified by three keys: ivom_key_ivod, ivom_key_ivok and ivom_key_ivom. It
 * uses the same property, CheckPropertyChanged and IDataErrorInfo pattern over AbbildungBasis as
 * Ivok, validated through one static IvomPruefung. Unlike Ivok it also has value equality. Equals,
 * GetHashCode and the == and != operators all work over the nine backing fields, a wider set than
 * the three keys used for the ID.
 */
using System;

namespace GlobaleDefinitionen
{
	using System.Collections.Generic;

	public class Ivom:
		AbbildungBasis, IEquatable<Ivom>, IAbbildung, IAbbildungBasis, System.ComponentModel.INotifyPropertyChanged, System.ComponentModel.IDataErrorInfo
	{
		private static readonly IPruefung _Pruefung = new IvomPruefung();

		private byte _ivom_mandant;
		private int _ivom_key_ivod;
		private short _ivom_key_ivok;
		private byte _ivom_key_ivom;
		private string _ivom_rechnungsnr;
		private decimal _ivom_mwst_satz;
		private decimal _ivom_netto;
		private decimal _ivom_betrag_mwst;
		private DateTime _ivom_editdat;

		/// <summary>
        /// 2.9.2016: Hier wird das Kennzeichen zumindest aufgrund der Vererbung bedient, damit wir dann später schauen koennen,
        /// wie es weiter geht. Wir hatten uns ja gewundert, warum es diese Abbildungen nicht auf frmStamm stehen.
		/// </summary>
		[System.Runtime.Serialization.IgnoreDataMember]
        public override System.IComparable Kennzeichen
		{
            get { return string.Empty; }
        }

        [System.Runtime.Serialization.IgnoreDataMember]
        public override object Schluessel
        {
            get { return string.Empty; }
        }

        [System.Runtime.Serialization.IgnoreDataMember]
        public override string Bezeichnung
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Reads the other object's private fields directly, which C# allows within the same class,
        /// so no property getter runs. ivom_editdat is compared as well, so two objects with the
        /// same keys and amounts stop being equal once their edit timestamps differ.
        /// </summary>
        public bool Equals(Ivom other)
        {
            if (ReferenceEquals(null, other)) {
                return false;
            }

            if (ReferenceEquals(this, other)) {
                return true;
            }

            return this._ivom_mandant == other._ivom_mandant
                   && this._ivom_key_ivod == other._ivom_key_ivod
                   && this._ivom_key_ivok == other._ivom_key_ivok
                   && this._ivom_key_ivom == other._ivom_key_ivom
                   && string.Equals(
                       this._ivom_rechnungsnr,
                       other._ivom_rechnungsnr)
                   && this._ivom_mwst_satz == other._ivom_mwst_satz
                   && this._ivom_netto == other._ivom_netto
                   && this._ivom_betrag_mwst == other._ivom_betrag_mwst
                   && this._ivom_editdat.Equals(other._ivom_editdat);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            // An exact runtime-type match keeps an instance of a derived class from ever equaling
            // a plain Ivom.
            if (obj.GetType() != this.GetType()) {
                return false;
            }

            return this.Equals((Ivom)obj);
        }

        // ReSharper disable NonReadonlyMemberInGetHashCode
        public override int GetHashCode()
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            int hashCode = this._ivom_mandant.GetHashCode();
            // Uses the same multiply-by-397-then-XOR fold as IvokFh over the same nine fields as
            // Equals, starting from the mandant byte. Setting any property changes the hash, so an
            // Ivom must not be modified while it is a key in a hash-based collection.
            hashCode = (hashCode * 397) ^ this._ivom_key_ivod;
            hashCode = (hashCode * 397) ^ this._ivom_key_ivok.GetHashCode();
            hashCode = (hashCode * 397) ^ this._ivom_key_ivom.GetHashCode();
            hashCode = (hashCode * 397)
                       ^ (this._ivom_rechnungsnr != null
                              ? this._ivom_rechnungsnr.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ this._ivom_mwst_satz.GetHashCode();
            hashCode = (hashCode * 397) ^ this._ivom_netto.GetHashCode();
            hashCode = (hashCode * 397)
                       ^ this._ivom_betrag_mwst.GetHashCode();
            hashCode = (hashCode * 397) ^ this._ivom_editdat.GetHashCode();
            return hashCode;
        }

        /// <summary>
        /// Delegates to the static object.Equals. That returns true for two nulls and false for one
        /// null, and otherwise calls the overridden Equals. Writing left == right here would call
        /// this operator again and recurse.
        /// </summary>
        public static bool operator ==(Ivom left, Ivom right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// The exact negation of ==, so the two operators always agree, including for nulls.
        /// </summary>
        public static bool operator !=(Ivom left, Ivom right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// The ID uses only the three key columns, in this order. Mandant, amounts and edit date
        /// are left out even though Equals compares them, so two objects can share an ID without
        /// being equal.
        /// </summary>
        protected override Dictionary<string, object> _ErmittleID()
		{
			return base.ErzeugeID
			(
				"ivom_key_ivod", this.ivom_key_ivod,
                "ivom_key_ivok", this.ivom_key_ivok,
                "ivom_key_ivom", this.ivom_key_ivom
            );
		}

		/// <summary>Der Mandant.</summary>
		public byte Mandant
		{
			get
			{
				return this.ivom_mandant;
			}
			set
			{
				// Writes through ivom_mandant, so the change reaches CheckPropertyChanged under
				// the name "ivom_mandant".
				this.ivom_mandant = value;
			}
		}

		public byte ivom_mandant
		{
			get
			{
				return this._ivom_mandant;
			}
			set
			{
				// Like every setter here, this leaves storing the value to the base class's
				// CheckPropertyChanged, which receives the backing field by reference.
				base.CheckPropertyChanged<byte>("ivom_mandant", ref this._ivom_mandant, ref value);
			}
		}

		public int ivom_key_ivod
		{
			get
			{
				return this._ivom_key_ivod;
			}
			set
			{
				base.CheckPropertyChanged<int>("ivom_key_ivod", ref this._ivom_key_ivod, ref value);
			}
		}

		public short ivom_key_ivok
		{
			get
			{
				return this._ivom_key_ivok;
			}
			set
			{
				base.CheckPropertyChanged<short>("ivom_key_ivok", ref this._ivom_key_ivok, ref value);
			}
		}

		public byte ivom_key_ivom
		{
			get
			{
				return this._ivom_key_ivom;
			}
			set
			{
				base.CheckPropertyChanged<byte>("ivom_key_ivom", ref this._ivom_key_ivom, ref value);
			}
		}

		[StringLaenge(20)]
		public string ivom_rechnungsnr
		{
			get
			{
				return this._ivom_rechnungsnr;
			}
			set
			{
				base.CheckPropertyChanged<string>("ivom_rechnungsnr", ref this._ivom_rechnungsnr, ref value);
			}
		}

		public decimal ivom_mwst_satz
		{
			get
			{
				return this._ivom_mwst_satz;
			}
			set
			{
				base.CheckPropertyChanged<decimal>("ivom_mwst_satz", ref this._ivom_mwst_satz, ref value);
			}
		}

		public decimal ivom_netto
		{
			get
			{
				return this._ivom_netto;
			}
			set
			{
				base.CheckPropertyChanged<decimal>("ivom_netto", ref this._ivom_netto, ref value);
			}
		}

		public decimal ivom_betrag_mwst
		{
			get
			{
				return this._ivom_betrag_mwst;
			}
			set
			{
				base.CheckPropertyChanged<decimal>("ivom_betrag_mwst", ref this._ivom_betrag_mwst, ref value);
			}
		}

		public DateTime ivom_editdat
		{
			get
			{
				return this._ivom_editdat;
			}
			set
			{
				base.CheckPropertyChanged<DateTime>("ivom_editdat", ref this._ivom_editdat, ref value);
			}
		}

		public string Error
		{
			get
			{
				// Object-level IDataErrorInfo message, requested with an empty column name from
				// the shared IvomPruefung.
				return base.ErmittleFehlermeldung(string.Empty, _Pruefung, this);
			}
		}

		public string this[string columnName]
		{
			get
			{
				// Per-property message; columnName is passed through unchanged to
				// ErmittleFehlermeldung.
				return base.ErmittleFehlermeldung(columnName, _Pruefung, this);
			}
		}
	}
}
