using FileHelpers;
using System;
namespace GlobaleDefinitionen
{
  /// <summary>
  /// FileHelpers maps fields in declaration order to ';'-separated columns, so reordering or
  /// inserting fields changes the expected file layout.
  /// </summary>
  [DelimitedRecord(";")]
  public class IvodFh
  {
    /// <summary>
    ///  Satzart des Datensatzes, Aufbau der Daten und der zugehörige Satzerkennungscode 
    ///  werden in den technischen Spezifikationen bzw. Anlagen beschrieben
    /// </summary>
    public String IvodSatzart;
    /// <summary>
    /// Datum der Erstellung im Format JJJJMMTT 
    /// </summary>
    [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
    public DateTime IvodAnlagedatum;
    /// <summary>
    /// Erkennungszeichen für die erste Abrechnung aller Abrechnungsarten
    /// </summary>
    public String IvodKennzeichen;
    public int IvodMitgliedsnummer;

    /// <summary>
    /// Die Lfd.Nr. vergibt der Lieferant. Es ist die Nummer, welche die Datei innerhalb des Lieferanten hat
    /// </summary>
    public int IvodLfdnr;
    public string IvodVersion;

    protected bool Equals(IvodFh other)
    {
      // Every mapped field takes part. The date is compared as a full DateTime, so it only matches
      // if the time parts match too.
      return string.Equals(IvodSatzart, other.IvodSatzart) && IvodAnlagedatum.Equals(other.IvodAnlagedatum) && string.Equals(IvodKennzeichen, other.IvodKennzeichen) && IvodMitgliedsnummer == other.IvodMitgliedsnummer && IvodLfdnr == other.IvodLfdnr && string.Equals(IvodVersion, other.IvodVersion);
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
        return false;
      if (ReferenceEquals(this, obj))
        return true;
      if (obj.GetType() != this.GetType())
        return false;
      return Equals((IvodFh)obj);
    }

    public override int GetHashCode()
    {
      // Uses the same fields as Equals, so equal records hash alike. Unchecked lets the multiply
      // by 397 wrap on overflow instead of throwing.
      unchecked
      {
        var hashCode = IvodSatzart != null ? IvodSatzart.GetHashCode() : 0;
        hashCode = (hashCode * 397) ^ IvodAnlagedatum.GetHashCode();
        hashCode = (hashCode * 397) ^ (IvodKennzeichen != null ? IvodKennzeichen.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ IvodMitgliedsnummer;
        hashCode = (hashCode * 397) ^ IvodLfdnr;
        hashCode = (hashCode * 397) ^ (IvodVersion != null ? IvodVersion.GetHashCode() : 0);
        return hashCode;
      }
    }
  }

}
