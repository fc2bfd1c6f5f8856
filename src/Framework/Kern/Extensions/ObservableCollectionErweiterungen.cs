/*
 * Adds several items to an ObservableCollection one at a time, so each raises its own change
 * notification; a null source adds nothing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GlobaleDefinitionen.Extensions
{
    public static class ObservableCollectionErweiterungen
    {
        public static void AddRange<T>(this ObservableCollection<T> liste, IEnumerable<T> elemente)
        {
            if (elemente == null)
            {
                return;
            }
            foreach (var element in elemente)
            {
                liste.Add(element);
            }
        }
    }
}
