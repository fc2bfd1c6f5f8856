/*
 * Holds a thirteen-field record as a bindable entity with value equality. Public properties read
 * private backing fields and write through CheckPropertyChanged, while Equals and GetHashCode work
 * on the backing fields directly. The base class gets its identity from ivod_key_ivod only, and
 * validation messages come from one IvodPruefung that all instances share.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
  public partial class Ivod : AbbildungBasis,IEquatable<Ivod>, System.ComponentModel.IDataErrorInfo
  {
    /// <summary>
    /// "kompatibel" zu Kennzeichen in 3-schichtigen Anwendungen Kennzeichen der Schablone
    /// </summary>
    [IgnoreDataMember]
    public override System.IComparable Kennzeichen
    {
      // All three overrides return an empty string whatever the fields hold. This Kennzeichen is
      // not tied to the ivod_kennzeichen field.
      get { return string.Empty; }
    }

    [IgnoreDataMember]
    public override object Schluessel
    {
      get { return string.Empty; }
    }
    /// <summary>
    /// Bezeichnung des Datensatzobjektes
    /// </summary>
    [IgnoreDataMember]
    public override string Bezeichnung
    {
      get { return string.Empty; }
    }

    private byte _ivod_mandant;
    private int _ivod_key_ivod;
    private string _ivod_dateiname;
    private DateTime _ivod_anlagedatum;
    private string _ivod_kennzeichen;
    private int _ivod_mitgliedsnummer;
    private int _ivod_lfdnr;
    private string _ivod_version;
    private string _ivod_abrechnungsnummer;
    private decimal _ivod_positionssumme;
    private decimal _ivod_bruttosumme;
    private byte _ivod_status;
    private DateTime _ivod_editdat;
    /// <summary>
    /// Compares all thirteen fields. Decimals compare by value, so a sum of 10.0 equals one of
    /// 10.00. DateTime.Equals compares ticks and ignores Kind. ivod_editdat is included, so the
    /// same record with a different edit time is unequal.
    /// </summary>
    public bool Equals(Ivod other)
    {
      if (ReferenceEquals(null, other))
        return false;
      if (ReferenceEquals(this, other))
        return true;
      return _ivod_mandant == other._ivod_mandant && _ivod_key_ivod == other._ivod_key_ivod && string.Equals(_ivod_dateiname, other._ivod_dateiname) && _ivod_anlagedatum.Equals(other._ivod_anlagedatum) && string.Equals(_ivod_kennzeichen, other._ivod_kennzeichen) && _ivod_mitgliedsnummer == other._ivod_mitgliedsnummer && _ivod_lfdnr == other._ivod_lfdnr && string.Equals(_ivod_version, other._ivod_version) && string.Equals(_ivod_abrechnungsnummer, other._ivod_abrechnungsnummer) && _ivod_positionssumme == other._ivod_positionssumme && _ivod_bruttosumme == other._ivod_bruttosumme && _ivod_status == other._ivod_status && _ivod_editdat.Equals(other._ivod_editdat);
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
        return false;
      if (ReferenceEquals(this, obj))
        return true;
      if (obj.GetType() != this.GetType())
        return false;
      return Equals((Ivod)obj);
    }

    /// <summary>
    /// Starts from the mandant byte's hash, which is the byte value itself. For each further field
    /// it multiplies by 397 and XORs the field in, and overflow wraps in the unchecked block; a
    /// null string adds 0. Example: mandant 2 and key 7 give 2 * 397 = 794, then 794 ^ 7 = 797. All
    /// fields are settable, so an instance must not change while it is a key in a hash-based
    /// collection.
    /// </summary>
    public override int GetHashCode()
    {
      unchecked
      {
        var hashCode = _ivod_mandant.GetHashCode();
        hashCode = (hashCode * 397) ^ _ivod_key_ivod;
        hashCode = (hashCode * 397) ^ (_ivod_dateiname != null ? _ivod_dateiname.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ _ivod_anlagedatum.GetHashCode();
        hashCode = (hashCode * 397) ^ (_ivod_kennzeichen != null ? _ivod_kennzeichen.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ _ivod_mitgliedsnummer;
        hashCode = (hashCode * 397) ^ _ivod_lfdnr;
        hashCode = (hashCode * 397) ^ (_ivod_version != null ? _ivod_version.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (_ivod_abrechnungsnummer != null ? _ivod_abrechnungsnummer.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ _ivod_positionssumme.GetHashCode();
        hashCode = (hashCode * 397) ^ _ivod_bruttosumme.GetHashCode();
        hashCode = (hashCode * 397) ^ _ivod_status.GetHashCode();
        hashCode = (hashCode * 397) ^ _ivod_editdat.GetHashCode();
        return hashCode;
      }
    }

    /// <summary>
    /// Null-safe through static object.Equals, under which two nulls are equal.
    /// </summary>
    public static bool operator ==(Ivod left, Ivod right)
    {
      return Equals(left, right);
    }

    public static bool operator !=(Ivod left, Ivod right)
    {
      return !Equals(left, right);
    }

    #region überschrieben


    /// <summary>
    /// Only ivod_key_ivod forms the ID, so ID and Equals can disagree. The same key with other
    /// differing fields gives one ID but unequal objects.
    /// </summary>
    protected override Dictionary<string, object> _ErmittleID()
    {
      return this.ErzeugeID(new object[] { "ivod_key_ivod", this.ivod_key_ivod });
    }


    /// <summary>
    /// Hilfsproperty
    /// </summary>
    public byte Mandant
    {
      // ReSharper disable once ConvertToAutoProperty
      get { return ivod_mandant; }
      // Setting Mandant goes through ivod_mandant's setter, so it reaches CheckPropertyChanged
      // under the name ivod_mandant.
      set { ivod_mandant = value; }
    }

    /// <summary>
    /// Static and readonly, so every Ivod uses this one IvodPruefung for Error and for the column
    /// indexer.
    /// </summary>
    private static readonly IPruefung _Pruefung = new IvodPruefung();



    #region Implementierung IDataErrorInfo

    public string Error
    {
      // An empty column name requests the whole-object message.
      get { return ErmittleFehlermeldung(string.Empty, _Pruefung, this); }
    }

    public string this[string columnName]
    {
      get
      {
          // Looks up the message for the given column name through the same shared check.
          return ErmittleFehlermeldung(columnName, _Pruefung, this);
      }
    }
    #endregion
    #endregion

    #region für Datenbindung



    public byte ivod_mandant
    {
      get { return _ivod_mandant; }
      // Each setter leaves the assignment to CheckPropertyChanged. It passes the property name as
      // a literal and the field and value by ref. Keep the literal in step when renaming.
      set { CheckPropertyChanged("ivod_mandant", ref this._ivod_mandant, ref value); }
    }

    public int ivod_key_ivod
    {
      get { return _ivod_key_ivod; }
      set { CheckPropertyChanged("ivod_key_ivod", ref this._ivod_key_ivod, ref value); }
    }

    /// <summary>
    /// The StringLaenge values are declared on the properties: 50 here, then 2, 10 and 15 below.
    /// This setter passes any length on to CheckPropertyChanged.
    /// </summary>
    [global::GlobaleDefinitionen.StringLaenge(50)]
    public string ivod_dateiname
    {
      get { return _ivod_dateiname; }
      set { CheckPropertyChanged("ivod_dateiname", ref this._ivod_dateiname, ref value); }
    }

    public DateTime ivod_anlagedatum
    {
      get { return _ivod_anlagedatum; }
      set { CheckPropertyChanged("ivod_anlagedatum", ref this._ivod_anlagedatum, ref value); }
    }

    [global::GlobaleDefinitionen.StringLaenge(2)]
    public string ivod_kennzeichen
    {
      get { return _ivod_kennzeichen; }
      set { CheckPropertyChanged("ivod_kennzeichen", ref this._ivod_kennzeichen, ref value); }
    }

    public int ivod_mitgliedsnummer
    {
      get { return _ivod_mitgliedsnummer; }
      set { CheckPropertyChanged("ivod_mitgliedsnummer", ref this._ivod_mitgliedsnummer, ref value); }
    }

    public int ivod_lfdnr
    {
      get { return _ivod_lfdnr; }
      set { CheckPropertyChanged("ivod_lfdnr", ref this._ivod_lfdnr, ref value); }
    }

    [global::GlobaleDefinitionen.StringLaenge(10)]
    public string ivod_version
    {
      get { return _ivod_version; }
      set { CheckPropertyChanged("ivod_version", ref this._ivod_version, ref value); }
    }

    [global::GlobaleDefinitionen.StringLaenge(15)]
    public string ivod_abrechnungsnummer
    {
      get { return _ivod_abrechnungsnummer; }
      set { CheckPropertyChanged("ivod_abrechnungsnummer", ref this._ivod_abrechnungsnummer, ref value); }
    }

    public decimal ivod_positionssumme
    {
      get { return _ivod_positionssumme; }
      set { CheckPropertyChanged("ivod_positionssumme", ref this._ivod_positionssumme, ref value); }
    }

    public decimal ivod_bruttosumme
    {
      get { return _ivod_bruttosumme; }
      set { CheckPropertyChanged("ivod_bruttosumme", ref this._ivod_bruttosumme, ref value); }
    }

    public byte ivod_status
    {
      get { return _ivod_status; }
      set { CheckPropertyChanged("ivod_status", ref this._ivod_status, ref value); }
    }

    public DateTime ivod_editdat
    {
      get { return _ivod_editdat; }
      set { CheckPropertyChanged("ivod_editdat", ref this._ivod_editdat, ref value); }
    }

    #endregion //für Datenbindung
  }
}
