using System;
using FileHelpers;

namespace GlobaleDefinitionen
{
  /// <summary>
  /// Same layout as IvoprFh, plus MwstSatz as an extra column between Positionsbetrag and
  /// Rabattprozent. Field order is column order.
  /// </summary>
  [DelimitedRecord(";")]
  public class IvorFh : IEquatable<IvorFh>
  {
    /// <summary>
    ///  Satzart des Datensatzes, Aufbau der Daten und der zugehörige 
    ///  Satzerkennungscode werden in den technischen Spezifikationen bzw. Anlagen beschrieben
    /// </summary>
    public String IvorSatzart;
    public Int16 IvorPositionsnummer;
    /// <summary>
    ///Rechnung enthält eine Rechnungsnr! Die Lieferanten-Rechnungsnr für den KH Rechnungskey.
    ///Sollte 1:n Verknüpfung KH und Lieferant.
    /// </summary>
    public String IvorRechnungsnr;
    /// <summary>
    /// kennzeichnet Art der Rabattierung (s. technische Spez./Beilage)
    /// </summary>
    public String IvorRabattkenner;
    /// <summary>
    /// Rechnungsbetrag zur jeweilige Position netto
    /// </summary>
    [FieldConverter(typeof(DecimalConverter))]
    public decimal IvorPositionsbetrag;
    /// <summary>
    /// Abgearbeitet
    /// </summary>
    [FieldConverter(typeof(DecimalConverter))]
    public decimal IvorMwstSatz;
    /// <summary>
    /// Abgearbeitet
    /// </summary>
    [FieldConverter(typeof(DecimalConverter))]
    public decimal IvorRabattprozent;
    /// <summary>
    /// optionaler Freitext
    /// </summary>
    public String IvorRabatttext;
    /// <summary>
    /// Indicates whether the current object is equal to another object of the same type.
    /// </summary>
    /// <returns>
    /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
    /// </returns>
    /// <param name="other">An object to compare with this object.</param>
    public bool Equals(IvorFh other)
    {
      // A null argument is never equal. The same instance is equal without comparing fields.
      if (ReferenceEquals(null, other))
        return false;
      if (ReferenceEquals(this, other))
        return true;
      // All eight fields, including MwstSatz, must match. Decimals compare by value regardless of
      // scale.
      return string.Equals(IvorSatzart, other.IvorSatzart) && IvorPositionsnummer == other.IvorPositionsnummer && string.Equals(IvorRechnungsnr, other.IvorRechnungsnr) && string.Equals(IvorRabattkenner, other.IvorRabattkenner) && IvorPositionsbetrag == other.IvorPositionsbetrag && IvorMwstSatz == other.IvorMwstSatz && IvorRabattprozent == other.IvorRabattprozent && string.Equals(IvorRabatttext, other.IvorRabatttext);
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
        return false;
      if (ReferenceEquals(this, obj))
        return true;
      if (obj.GetType() != this.GetType())
        return false;
      return Equals((IvorFh)obj);
    }

    public override int GetHashCode()
    {
      // Mirrors the fields of Equals so equal records hash alike. Unchecked lets the multiply by
      // 397 wrap.
      unchecked
      {
        var hashCode = IvorSatzart != null ? IvorSatzart.GetHashCode() : 0;
        hashCode = (hashCode * 397) ^ IvorPositionsnummer.GetHashCode();
        hashCode = (hashCode * 397) ^ (IvorRechnungsnr != null ? IvorRechnungsnr.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (IvorRabattkenner != null ? IvorRabattkenner.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ IvorPositionsbetrag.GetHashCode();
        hashCode = (hashCode * 397) ^ IvorMwstSatz.GetHashCode();
        hashCode = (hashCode * 397) ^ IvorRabattprozent.GetHashCode();
        hashCode = (hashCode * 397) ^ (IvorRabatttext != null ? IvorRabatttext.GetHashCode() : 0);
        return hashCode;
      }
    }
    /// <summary>
    /// The static object.Equals handles null on either side, so null == null is true. Writing left
    /// == null here would call this operator again and recurse endlessly.
    /// </summary>
    public static bool operator ==(IvorFh left, IvorFh right)
    {
      return Equals(left, right);
    }

    /// <summary>
    /// Defined as the exact negation of ==, so the two operators can never disagree.
    /// </summary>
    public static bool operator !=(IvorFh left, IvorFh right)
    {
      return !Equals(left, right);
    }
  }
}
