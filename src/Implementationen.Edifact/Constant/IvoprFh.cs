using System;
using FileHelpers;

namespace GlobaleDefinitionen
{
   /// <summary>
   /// Implementing IEquatable lets EqualityComparer&lt;IvoprFh&gt;.Default, and so Contains and
   /// Distinct, call the typed Equals. Columns follow field order.
   /// </summary>
   [DelimitedRecord(";")]
   public class IvoprFh : IEquatable<IvoprFh>
   {
      ///<summary>
      /// Satzart des Datensatzes, Aufbau der Daten und der zugehörige Satzerkennungscode 
      /// werden in den technischen Spezifikationen bzw. Anlagen beschrieben
      /// </summary>
      public String IvoprSatzart;
      public Int16 IvoprPositionsnummer;

      ///<summary>
      ///Rechnung enthält eine Rechnungsnr! Die Lieferanten-Rechnungsnr für den KH Rechnungskey.
      ///Sollte 1:n Verknüpfung KH und Lieferant.
      /// </summary>
      public String IvoprRechnungsnr;

      ///<summary>
      /// kennzeichnet Art der Rabattierung (s. technische Spez./Beilage)
      /// </summary>
      public String IvoprRabattkenner;

      ///<summary>
      /// Rechnungsbetrag zur jeweilige Position netto
      /// </summary>
      [FieldConverter(typeof(DecimalConverter))]
      public decimal IvoprPositionsbetrag;

      /// <summary>
      /// Abgearbeitet
      /// </summary>
      [FieldConverter(typeof(DecimalConverter))]
      public decimal IvoprRabattprozent;
      /// <summary>
      /// optionaler Freitext
      /// </summary>
      public String IvoprRabatttext;

      /// <summary>
      /// Unlike Equals(object), this overload does not check the exact runtime type before
      /// comparing fields.
      /// </summary>
      public bool Equals(IvoprFh other)
      {
         if (ReferenceEquals(null, other))
            return false;
         if (ReferenceEquals(this, other))
            return true;
         // All seven fields must match. String fields compare ordinally, so a difference in case
         // or a trailing space makes records unequal.
         return string.Equals(IvoprSatzart, other.IvoprSatzart) &&
            IvoprPositionsnummer == other.IvoprPositionsnummer &&
            string.Equals(IvoprRechnungsnr, other.IvoprRechnungsnr) &&
            string.Equals(IvoprRabattkenner, other.IvoprRabattkenner) &&
            IvoprPositionsbetrag == other.IvoprPositionsbetrag &&
            IvoprRabattprozent == other.IvoprRabattprozent &&
            string.Equals(IvoprRabatttext, other.IvoprRabatttext);
      }

      public override bool Equals(object obj)
      {
         if (ReferenceEquals(null, obj))
            return false;
         if (ReferenceEquals(this, obj))
            return true;
         if (obj.GetType() != GetType())
            return false;
         return Equals((IvoprFh)obj);
      }

      public override int GetHashCode()
      {
         // Uses the same fields as Equals, keeping equal records hash-equal. Unchecked lets the
         // multiply by 397 wrap on overflow.
         unchecked
         {
            var hashCode = IvoprSatzart != null ? IvoprSatzart.GetHashCode() : 0;
            // Int16 is hashed via GetHashCode rather than XORed directly, so the result stays an
            // int.
            hashCode = (hashCode * 397) ^ IvoprPositionsnummer.GetHashCode();
            hashCode = (hashCode * 397) ^ (IvoprRechnungsnr != null ? IvoprRechnungsnr.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (IvoprRabattkenner != null ? IvoprRabattkenner.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ IvoprPositionsbetrag.GetHashCode();
            hashCode = (hashCode * 397) ^ IvoprRabattprozent.GetHashCode();
            hashCode = (hashCode * 397) ^ (IvoprRabatttext != null ? IvoprRabatttext.GetHashCode() : 0);
            return hashCode;
         }
      }
   }
}
