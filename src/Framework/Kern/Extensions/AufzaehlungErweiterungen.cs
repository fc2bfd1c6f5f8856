/*
 * LINQ-style helpers for running an action over each element, testing for content and comparing
 * sequences.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GlobaleDefinitionen.Extensions
{
    public static class AufzaehlungErweiterungen
    {
        public static void Each<T>(this IEnumerable<T> elemente, Action<T> aktion)
        {
            foreach (var element in elemente)
            {
                aktion(element);
            }
        }

        public static bool HatElemente<T>(this IEnumerable<T> elemente)
        {
            // Null-safe: null and empty both give false.
            return elemente != null && elemente.Any();
        }

        public static bool IstGleich<T>(this IEnumerable<T> elemente, IEnumerable<T> andere)
        {
            if (elemente == null || andere == null)
            {
                // Two nulls count as equal and one null as unequal; otherwise elements are
                // compared pairwise, in order, with default equality.
                return ReferenceEquals(elemente, andere);
            }
            return elemente.SequenceEqual(andere);
        }
    }
}
