using FileHelpers;
using System;
namespace GlobaleDefinitionen
{
  /// <summary>
  /// Columns follow field order: Satzart, Rechnungsnr, then the three tax amounts.
  /// </summary>
  [DelimitedRecord(";")]
  public class IvomFh
  {
    ///<summary>
    /// Satzart des Datensatzes, Aufbau der Daten und der zugehörige 
    /// Satzerkennungscode werden in den technischen Spezifikationen bzw. Anlagen beschrieben
    ///</summary>
    public String IvomSatzart;
    /// <summary>
    ///Rechnung enthält eine Rechnungsnr! Die Lieferanten-Rechnungsnr für den KH Rechnungskey.
    ///Sollte 1:n Verknüpfung KH und Lieferant.
    /// </summary>
    public String IvomRechnungsnr;
    /// <summary>
    /// Abgearbeitet
    /// </summary>
    [FieldConverter(typeof(DecimalConverter))]
    public Decimal IvomSteuerProzent;
    /// <summary>
    /// Abgearbeitet
    /// </summary>
    [FieldConverter(typeof(DecimalConverter))]
    public Decimal IvomSteuerNetto;
    [FieldConverter(typeof(DecimalConverter))]
    public decimal IvomSteuerBetrag;

    protected bool Equals(IvomFh other)
    {
      // All five fields must match. The decimals compare by value, so 19 and 19.00 as
      // SteuerProzent are equal.
      return string.Equals(IvomSatzart, other.IvomSatzart) && string.Equals(IvomRechnungsnr, other.IvomRechnungsnr) && IvomSteuerProzent == other.IvomSteuerProzent && IvomSteuerNetto == other.IvomSteuerNetto && IvomSteuerBetrag == other.IvomSteuerBetrag;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
        return false;
      if (ReferenceEquals(this, obj))
        return true;
      // Requires the exact runtime type, so a derived instance is never equal to an IvomFh.
      if (obj.GetType() != this.GetType())
        return false;
      return Equals((IvomFh)obj);
    }

    public override int GetHashCode()
    {
      // Hashes the same five fields Equals uses. Unchecked allows the multiply by 397 to wrap
      // silently.
      unchecked
      {
        var hashCode = IvomSatzart != null ? IvomSatzart.GetHashCode() : 0;
        hashCode = (hashCode * 397) ^ (IvomRechnungsnr != null ? IvomRechnungsnr.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ IvomSteuerProzent.GetHashCode();
        hashCode = (hashCode * 397) ^ IvomSteuerNetto.GetHashCode();
        hashCode = (hashCode * 397) ^ IvomSteuerBetrag.GetHashCode();
        return hashCode;
      }
    }
  }
}
