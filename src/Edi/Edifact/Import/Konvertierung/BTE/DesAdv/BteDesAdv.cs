/*
 * Holds a parsed BTE DESADV message, made up of its header line, its packaging data and its
 * positions, with value equality over all three parts.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public class BteDesAdv : IBteImport, IEquatable<BteDesAdv>
    {
        public BteDesAdvKopf Kopf;

        public List<BteDesAdvVerpackungsdaten> Verpackungsdaten;

        public List<BteDesAdvPosition> Positionen;

        public bool Equals(BteDesAdv other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The header is compared with its own Equals, and both lists are compared with
            // IstGleich.
            return Equals(Kopf, other.Kopf) && Verpackungsdaten.IstGleich(other.Verpackungsdaten) && Positionen.IstGleich(other.Positionen);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact runtime type, so an instance of a subclass never equals a
            // BteDesAdv.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((BteDesAdv) obj);
        }

        /// <summary>
        /// The lists contribute only their element counts, not their contents. Each step multiplies
        /// by 397, and unchecked lets the products wrap around instead of throwing.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (Kopf != null ? Kopf.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Verpackungsdaten != null ? Verpackungsdaten.Count : 0);
                hashCode = (hashCode * 397) ^ (Positionen != null ? Positionen.Count : 0);
                return hashCode;
            }
        }
    }
}
