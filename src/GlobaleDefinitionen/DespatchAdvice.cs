/*
 * Despatch advice data made of one Dadk header and a list of Dadp positions, with equality by
 * value over both.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using GlobaleDefinitionen.Extensions;

namespace GlobaleDefinitionen
{
    public class DespatchAdvice : IEquatable<DespatchAdvice>
    {
        [DataMember]
        public Dadk Kopf { get; set; }
        [DataMember]
        public IList<Dadp> Positionen { get; set; }

        public bool Equals(DespatchAdvice other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // The header is compared with Equals and the positions with IstGleich.
            return Equals(Kopf, other.Kopf) && Positionen.IstGleich(other.Positionen);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((DespatchAdvice) obj);
        }

        public override int GetHashCode()
        {
            // Only the number of positions goes into the hash, not their contents. The header hash
            // is multiplied by 397 and XORed with that count.
            return ((Kopf != null ? Kopf.GetHashCode() : 0) * 397) ^ (Positionen != null ? Positionen.Count : 0);
        }
    }
}
