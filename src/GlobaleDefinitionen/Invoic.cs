/*
 * Groups one Ivod header with its list of Rechnung entries, and compares two groups by header and
 * list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using GlobaleDefinitionen.Extensions;

namespace GlobaleDefinitionen
{
   public class Invoic
   {
      [DataMember]
      public Ivod Kopf { get; set; }
      [DataMember]
      public IList<Rechnung> Rechnungen { get; set; }

      protected bool Equals(Invoic other)
      {
         return Equals(Kopf, other.Kopf) && 
            Rechnungen.IstGleich(other.Rechnungen);
      }

      public override bool Equals(object obj)
      {
         if (ReferenceEquals(null, obj))
            return false;
         if (ReferenceEquals(this, obj))
            return true;
         if (obj.GetType() != GetType())
            return false;
         return Equals((Invoic) obj);
      }

      public override int GetHashCode()
      {
         unchecked
         {
            // Only the list's count enters the hash, not its items, so replacing an item leaves
            // the hash unchanged.
            return ((Kopf != null ? Kopf.GetHashCode() : 0)*397) ^ (Rechnungen != null ? Rechnungen.Count : 0);
         }
      }
   }
}
