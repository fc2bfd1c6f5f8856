using FileHelpers;
using System;
namespace GlobaleDefinitionen
{
  /// <summary>
  /// Field order is column order in the ';'-separated line. Both sums are the last two columns.
  /// </summary>
  [DelimitedRecord(";")]
  public class IvofFh
  {
    ///<summary>
    /// Satzart des Datensatzes, Aufbau der Daten und der zugehörige Satzerkennungscode 
    /// werden in den technischen Spezifikationen bzw. Anlagen beschrieben
    ///</summary>
    public String IvofSatzart;
    /// <summary>
    /// Datum der Erstellung im Format JJJJMMTT
    /// </summary>
    [FieldConverter(ConverterKind.Date, "yyyyMMdd")]
    public DateTime IvofAnlageDatum;
    /// <summary>
    /// Kennzeichen
    /// </summary>
    public String IvofKennzeichen;
    /// <summary>
    /// Mitgliedsnummer
    /// </summary>
    public String IvofMitgliedsnummer;
    /// <summary>
    /// Ggf. Lfd.Nr.: Die Lfd.Nr. vergibt der Lieferant. Es ist die Nummer, welche die Datei 
    /// innerhalb des Lieferanten hat
    /// </summary>
    public int IvofLfdnr;

    /// <summary>
    /// Summe der einzelnen Rechnungssätze in der Übermittlung
    /// </summary>
    [FieldConverter(typeof(DecimalConverter))]
    public decimal IvofSummePositionenBetrag;

    /// <summary>
    /// Summe Brutto
    /// </summary>
    [FieldConverter(typeof(DecimalConverter))]
    public decimal IvofSummeBruttobetrag;

    protected bool Equals(IvofFh other)
    {
      // Decimal == compares by value regardless of scale, so 10.0 and 10.00 read from the file
      // count as equal.
      return string.Equals(IvofSatzart, other.IvofSatzart) && IvofAnlageDatum.Equals(other.IvofAnlageDatum) && string.Equals(IvofKennzeichen, other.IvofKennzeichen) && string.Equals(IvofMitgliedsnummer, other.IvofMitgliedsnummer) && IvofLfdnr == other.IvofLfdnr && IvofSummePositionenBetrag == other.IvofSummePositionenBetrag && IvofSummeBruttobetrag == other.IvofSummeBruttobetrag;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
        return false;
      if (ReferenceEquals(this, obj))
        return true;
      // The exact type must match, so an instance of a derived class never equals an IvofFh.
      if (obj.GetType() != this.GetType())
        return false;
      return Equals((IvofFh)obj);
    }

    public override int GetHashCode()
    {
      // Mirrors the fields of Equals. Decimal hashes agree for equal values of different scale, so
      // 10.0 and 10.00 hash alike.
      unchecked
      {
        var hashCode = IvofSatzart != null ? IvofSatzart.GetHashCode() : 0;
        hashCode = (hashCode * 397) ^ IvofAnlageDatum.GetHashCode();
        hashCode = (hashCode * 397) ^ (IvofKennzeichen != null ? IvofKennzeichen.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (IvofMitgliedsnummer != null ? IvofMitgliedsnummer.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ IvofLfdnr;
        hashCode = (hashCode * 397) ^ IvofSummePositionenBetrag.GetHashCode();
        hashCode = (hashCode * 397) ^ IvofSummeBruttobetrag.GetHashCode();
        return hashCode;
      }
    }
  }

}
