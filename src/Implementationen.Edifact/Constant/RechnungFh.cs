/*
 * Bundles an IvokFh head with lists of IvomFh, IvopFh and IvorFh records, and compares bundles
 * field by field. InvoicFh relies on this Equals and GetHashCode for its Contains and Distinct
 * calls.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen.Extensions;

namespace GlobaleDefinitionen
{
  public class RechnungFh : IEquatable<RechnungFh>
  {
    public IvokFh Kopf { get; set; }
    public IList<IvomFh> Mwst { get; set; }
    public IList<IvopFh> Positionen { get; set; }
    public IList<IvorFh> Rabatte { get; set; }

    public bool Equals(RechnungFh other)
    {
      if (ReferenceEquals(null, other))
        return false;
      if (ReferenceEquals(this, other))
        return true;
      return Equals(Kopf, other.Kopf) &&
        Mwst.IstGleich(other.Mwst) &&
        Positionen.IstGleich(other.Positionen) &&
        Rabatte.IstGleich(other.Rabatte);
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj))
        return false;
      if (ReferenceEquals(this, obj))
        return true;
      if (obj.GetType() != GetType())
        return false;
      return Equals((RechnungFh)obj);
    }

    /// <summary>
    /// Uses only the list counts, so bundles whose lists hold different records of the same length
    /// share a hash. Any change to the list comparison must keep equal bundles at equal counts.
    /// </summary>
    public override int GetHashCode()
    {
      unchecked
      {
        var hashCode = (Kopf != null ? Kopf.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ (Mwst != null ? Mwst.Count : 0);
        hashCode = (hashCode * 397) ^ (Positionen != null ? Positionen.Count : 0);
        hashCode = (hashCode * 397) ^ (Rabatte != null ? Rabatte.Count : 0);
        return hashCode;
      }
    }
  }
}
