/*
 * Groups a header, a list of RechnungFh entries and a footer. Two groups are equal when headers,
 * footers and the sets of entries match, ignoring order and repeats.
 */
using System.Collections.Generic;
using System.Linq;


namespace GlobaleDefinitionen
{
   public class InvoicFh
   {
      public IvodFh Kopf { get; set; }
      public IList<RechnungFh> Rechnungen { get; set; }
      public IvofFh Fuss { get; set; }

      protected bool Equals(InvoicFh other)
      {
         if (Equals(Kopf, other.Kopf))
         {
            if (Rechnungen == null || other.Rechnungen == null)
            {
               return Rechnungen == other.Rechnungen && Equals(Fuss, other.Fuss);
            }
            // Checks that each list contains every item of the other, using RechnungFh.Equals. So
            // [a, a, b] equals [b, a], since each item of one appears somewhere in the other.
            if (Rechnungen.All(other.Rechnungen.Contains))
            {
               if (other.Rechnungen.All(Rechnungen.Contains))
               {
                  return Equals(Fuss, other.Fuss);
               }
            }
         }
         return false;
      }

      public override bool Equals(object obj)
      {
         if (ReferenceEquals(null, obj))
            return false;
         if (ReferenceEquals(this, obj))
            return true;
         if (obj.GetType() != GetType())
            return false;
         return Equals((InvoicFh)obj);
      }

      public override int GetHashCode()
      {
         unchecked
         {
            var hashCode = (Kopf != null ? Kopf.GetHashCode() : 0);
            // Counts distinct entries to agree with that rule: [a, a, b] and [b, a] both give 2.
            hashCode = (hashCode * 397) ^ (Rechnungen != null ? Rechnungen.Distinct().Count() : 0);
            hashCode = (hashCode * 397) ^ (Fuss != null ? Fuss.GetHashCode() : 0);
            return hashCode;
         }
      }
   }
}
