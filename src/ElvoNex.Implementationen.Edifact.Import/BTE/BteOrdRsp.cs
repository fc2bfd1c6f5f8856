/*
 * Holds one parsed BTE order response, a head record plus its position records, and gives it value
 * equality. Positions are compared as a set, so list order and repeated entries don't matter. The
 * hash is built from the head hash and the number of distinct positions, so two objects that are
 * equal in this way also hash alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FileHelpers;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
	public class BteOrdRsp : IBteImport
	{
		public BteOrdRspKopf Kopf;
        public IList<BteOrdRspPosition> Positionen;

        public bool Equals(BteOrdRsp other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return _VergleicheListen(Positionen, other.Positionen)
                    && Equals(Kopf, other.Kopf);
        }

        /// <summary>
        /// Null only equals null. Otherwise every item of each list must be found in the other by
        /// Equals, so [a, a, b] equals [b, a].
        /// </summary>
        private bool _VergleicheListen<T>(IList<T> eigene, IList<T> fremde)
        {
            if (eigene == null && fremde == null) return true;
            if (eigene != null && fremde == null) return false;
            if (eigene == null && fremde != null) return false;
            // ReSharper disable once PossibleNullReferenceException
            return eigene.All(fremde.Contains) && fremde.All(eigene.Contains);
        }


        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((BteOrdRsp) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((Positionen != null ? Positionen.Distinct().Count() : 0) * 397) ^ (Kopf != null ? Kopf.GetHashCode() : 0);
            }
        }

        public static bool operator ==(BteOrdRsp left, BteOrdRsp right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(BteOrdRsp left, BteOrdRsp right)
        {
            return !Equals(left, right);
        }
    }
}
