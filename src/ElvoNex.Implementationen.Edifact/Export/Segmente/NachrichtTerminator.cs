/*
 * Builds a UNT segment from a segment count and a reference. Because the count is a DatenElement,
 * an AnzahlDatenElement can be passed so the count is computed only when the segment is written.
 */
namespace ElvoNex.Implementationen.Edifact.Export
{
    public class NachrichtTerminator : Segment
    {
        /// <summary>
        /// Trennt die Nachrichten.
        /// </summary>
        /// <param name="anzahlSegementeInDerNachricht"></param>
        /// <param name="nachrichtReferenz"></param>
        public NachrichtTerminator(DatenElement anzahlSegementeInDerNachricht, DatenElement nachrichtReferenz)
            : base("UNT")
        {
            _Elemente.Add(anzahlSegementeInDerNachricht);
            _Elemente.Add(nachrichtReferenz);
        }
    }
}
