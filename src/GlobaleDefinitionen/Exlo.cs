/*
 * Holds a twelve-field record as a bindable entity with value equality. Public properties read
 * private backing fields and write through CheckPropertyChanged, while Equals and GetHashCode read
 * the backing fields directly, so both cover the same twelve fields. The base class gets its
 * identity from exlo_key_exlo alone, and error messages come from the shared _Pruefung in the
 * other part of this partial class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
   public partial class Exlo : IEquatable<Exlo>, System.ComponentModel.IDataErrorInfo
   {
      /// <summary>
      /// Kennzeichen, Schluessel and Bezeichnung all return an empty string, and IgnoreDataMember
      /// keeps them out of data-contract serialization, so no instance can be told apart by them.
      /// </summary>
      [IgnoreDataMember]
      public override System.IComparable Kennzeichen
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

      private int _exlo_key_exlo;
      private byte _exlo_mandant;
      private int _exlo_bkor_nummer_bis;
      private DateTime _exlo_sendedatum;
      private DateTime _exlo_zeitraum_von;
      private DateTime _exlo_zeitraum_bis;
      private string _exlo_empfaenger;
      private string _exlo_lieferant;
      private int _exlo_nachrichtennr;
      private int _exlo_dateinr;
      private string _exlo_exporttyp;
      private string _exlo_exportgruppe;
      /// <summary>
      /// Compares all twelve fields. DateTime.Equals compares ticks only, so dates that differ only
      /// in Kind count as equal. Static string.Equals is ordinal and treats two nulls as equal.
      /// </summary>
      public bool Equals(Exlo other)
      {
         if (ReferenceEquals(null, other))
            return false;
         if (ReferenceEquals(this, other))
            return true;
         return _exlo_key_exlo == other._exlo_key_exlo && _exlo_mandant == other._exlo_mandant && _exlo_bkor_nummer_bis == other._exlo_bkor_nummer_bis && _exlo_sendedatum.Equals(other._exlo_sendedatum) && _exlo_zeitraum_von.Equals(other._exlo_zeitraum_von) && _exlo_zeitraum_bis.Equals(other._exlo_zeitraum_bis) && string.Equals(_exlo_empfaenger, other._exlo_empfaenger) && string.Equals(_exlo_lieferant, other._exlo_lieferant) && _exlo_nachrichtennr == other._exlo_nachrichtennr && _exlo_dateinr == other._exlo_dateinr && string.Equals(_exlo_exporttyp, other._exlo_exporttyp) && string.Equals(_exlo_exportgruppe, other._exlo_exportgruppe);
      }

      public override bool Equals(object obj)
      {
         if (ReferenceEquals(null, obj))
            return false;
         if (ReferenceEquals(this, obj))
            return true;
         if (obj.GetType() != this.GetType())
            return false;
         return Equals((Exlo)obj);
      }

      /// <summary>
      /// Folds the same twelve fields as Equals: it multiplies by 397 and XORs in each next value,
      /// and unchecked lets overflow wrap; a null string adds 0. Example: key 5 and mandant 1 give
      /// 5 * 397 = 1985, then 1985 ^ 1 = 1984. Every field is settable, so changing a property of
      /// an instance that is a dictionary key or hash set member changes its hash and strands it
      /// there.
      /// </summary>
      public override int GetHashCode()
      {
         unchecked
         {
            var hashCode = _exlo_key_exlo;
            hashCode = (hashCode * 397) ^ _exlo_mandant.GetHashCode();
            hashCode = (hashCode * 397) ^ _exlo_bkor_nummer_bis;
            hashCode = (hashCode * 397) ^ _exlo_sendedatum.GetHashCode();
            hashCode = (hashCode * 397) ^ _exlo_zeitraum_von.GetHashCode();
            hashCode = (hashCode * 397) ^ _exlo_zeitraum_bis.GetHashCode();
            hashCode = (hashCode * 397) ^ (_exlo_empfaenger != null ? _exlo_empfaenger.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (_exlo_lieferant != null ? _exlo_lieferant.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ _exlo_nachrichtennr;
            hashCode = (hashCode * 397) ^ _exlo_dateinr;
            hashCode = (hashCode * 397) ^ (_exlo_exporttyp != null ? _exlo_exporttyp.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (_exlo_exportgruppe != null ? _exlo_exportgruppe.GetHashCode() : 0);
            return hashCode;
         }
      }

      /// <summary>
      /// Static object.Equals returns true for two nulls and false when only one side is null;
      /// otherwise it calls the overridden Equals(object).
      /// </summary>
      public static bool operator ==(Exlo left, Exlo right)
      {
         return Equals(left, right);
      }

      public static bool operator !=(Exlo left, Exlo right)
      {
         return !Equals(left, right);
      }

      #region überschrieben


      /// <summary>
      /// Builds the identity from exlo_key_exlo alone, passed as a name/value pair. Two records
      /// with the same key but other differing fields share an ID yet are unequal under Equals.
      /// </summary>
      protected override Dictionary<string, object> _ErmittleID()
      {
         return this.ErzeugeID(new object[] { "exlo_key_exlo", this.exlo_key_exlo });
      }


      /// <summary>
      /// Hilfsproperty
      /// </summary>
      public byte Mandant
      {
         // ReSharper disable once ConvertToAutoProperty
         get { return exlo_mandant; }
         // Goes through the exlo_mandant property rather than the field, so it takes the same
         // CheckPropertyChanged path under that property's name.
         set { exlo_mandant = value; }
      }




      #region Implementierung IDataErrorInfo

      public string Error
      {
         // An empty column name asks ErmittleFehlermeldung for the object-level message, which
         // IDataErrorInfo.Error stands for.
         get { return ErmittleFehlermeldung(string.Empty, _Pruefung, this); }
      }

      public string this[string columnName]
      {
         get
         {
            // Passes the bound property name, so the message is looked up for that column through
            // the shared _Pruefung.
            return ErmittleFehlermeldung(columnName, _Pruefung, this);
         }
      }
      #endregion
      #endregion

      #region für Datenbindung

      public int exlo_key_exlo
      {
         get { return _exlo_key_exlo; }
         // Each setter leaves the assignment to CheckPropertyChanged. It passes the property name
         // as a literal, the backing field by ref and the new value. Keep the literal in step if a
         // property is renamed.
         set { CheckPropertyChanged("exlo_key_exlo", ref _exlo_key_exlo, ref value); }
      }

      public byte exlo_mandant
      {
         get { return _exlo_mandant; }
         set { CheckPropertyChanged("exlo_mandant", ref _exlo_mandant, ref value); }
      }

      public int exlo_bkor_nummer_bis
      {
         get { return _exlo_bkor_nummer_bis; }
         set { CheckPropertyChanged("exlo_bkor_nummer_bis", ref _exlo_bkor_nummer_bis, ref value); }
      }

      public DateTime exlo_sendedatum
      {
         get { return _exlo_sendedatum; }
         set { CheckPropertyChanged("exlo_sendedatum", ref _exlo_sendedatum, ref value); }
      }

      public DateTime exlo_zeitraum_von
      {
         get { return _exlo_zeitraum_von; }
         set { CheckPropertyChanged("exlo_zeitraum_von", ref _exlo_zeitraum_von, ref value); }
      }

      public DateTime exlo_zeitraum_bis
      {
         get { return _exlo_zeitraum_bis; }
         set { CheckPropertyChanged("exlo_zeitraum_bis", ref _exlo_zeitraum_bis, ref value); }
      }

      public string exlo_empfaenger
      {
         get { return _exlo_empfaenger; }
         set { CheckPropertyChanged("exlo_empfaenger", ref _exlo_empfaenger, ref value); }
      }

      public string exlo_lieferant
      {
         get { return _exlo_lieferant; }
         set { CheckPropertyChanged("exlo_lieferant", ref _exlo_lieferant, ref value); }
      }

      public int exlo_nachrichtennr
      {
         get { return _exlo_nachrichtennr; }
         set { CheckPropertyChanged("exlo_nachrichtennr", ref _exlo_nachrichtennr, ref value); }
      }

      public int exlo_dateinr
      {
         get { return _exlo_dateinr; }
         set { CheckPropertyChanged("exlo_dateinr", ref _exlo_dateinr, ref value); }
      }

      public string exlo_exporttyp
      {
         get { return _exlo_exporttyp; }
         set { CheckPropertyChanged("exlo_exporttyp", ref _exlo_exporttyp, ref value); }
      }

      public string exlo_exportgruppe
      {
         get { return _exlo_exportgruppe; }
         set { CheckPropertyChanged("exlo_exportgruppe", ref _exlo_exportgruppe, ref value); }
      }

      #endregion
   }
}
