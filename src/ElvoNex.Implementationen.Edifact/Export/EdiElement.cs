using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Implementationen.Edifact.Export
{
    /// <summary>
    /// Basisklasse für alle Segmente und Datenelemente der EDI-Nachricht.
    /// </summary>
    /// <typeparam name="T">Typ der Elemente.</typeparam>
    public abstract class EdiElement<T>
    {
        protected string _Separator;
        protected List<T> _Elemente = new List<T>();

        protected abstract bool _IstElementLeer(T element);
        protected abstract IEnumerable<string> _KonvertiereListeInListeVonStrings(IEnumerable<T> liste);

        /// <summary>
        /// Erzeugt ein neues Element.
        /// </summary>
        /// <param name="separator">Separator, welcher beim Datenoutput genutzt werden soll.</param>
        /// <param name="elemente">Die Elemente von denen das neue EDI-Element aufgebaut wird.</param>
        protected EdiElement(string separator, params T[] elemente)
        {
            _Separator = separator;
            // The null-conditional operator lets a null array leave the list empty instead of
            // throwing.
            elemente?.Each(x => _Elemente.Add(x));
        }

        /// <summary>
        /// Serialisiert das Segment zu einem EDI-String.
        /// </summary>
        /// <returns>Einen EDI-String.</returns>
        public virtual string SchreibeElement()
        {
            // Trailing empty elements are dropped before joining, so no trailing separators are
            // written. Inner empties stay: A, empty, B, empty, empty joined with "+" gives "A++B".
            return
                _VerbindeDieElementeDerListeZuEinemString(
                _Separator,
                _EntferneLeereElementeAmEnde(
                _Elemente,
                _IstElementLeer,
                _KonvertiereListeInListeVonStrings)
                );
        }

        protected string _VerbindeDieElementeDerListeZuEinemString(string separator, IEnumerable<string> elemente)
        {
            // Each part is trimmed. A null string becomes an empty field between separators rather
            // than failing.
            return string.Join(separator, elemente.Select(x => x?.Trim()));
        }

        /// <summary>
        /// Entfernt die leeren Felder am Ende des Segments.
        /// Diese Funktion ist erforderlich, weil einige EDI-Implementierungen ein dynamisches Nachrichtenschema implementiert haben, welches Probleme beim Leeren (der gleiche Effekt wie der Segmentseparator, aber aufgrund des Designs wird es leer gelassen) von den letzten Feldern eines Segments hat.
        /// Daher ist es notwendig die letzten Felder zu entfernen, wenn diese alle leer sind.
        /// </summary>
        /// <param name="elemente">Die Elemente aus denen die Liste bestehen.</param>
        /// <returns>Die Liste der Elemente ohne die leeren Elemente am Ende.</returns>
        protected IEnumerable<string> _EntferneLeereElementeAmEnde(IEnumerable<T> elemente, System.Predicate<T> istElementLeer, System.Func<IEnumerable<T>, IEnumerable<string>> konvertiereListeInListeVonStrings)
        {
            // Works on a copy so the stored element list is left untouched. Scanning stops at the
            // last non-empty element.
            var mutableElemente = elemente.ToList();
            // If every element is empty, nothing is passed on and the joined result is an empty
            // string.
            for (int i = mutableElemente.Count() - 1; i >= 0; i--)
            {
                if (!istElementLeer(mutableElemente[i]))
                {
                    break;
                }
                mutableElemente.RemoveAt(i);
            }
            return konvertiereListeInListeVonStrings(mutableElemente);
        }
    }
}
