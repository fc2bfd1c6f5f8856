/*
 * Builds a UNH segment with reference and identifier as two "+"-separated elements, for example
 * "UNH+ref+id'". The order of the two additions sets their order in the output.
 */
namespace ElvoNex.Implementationen.Edifact.Export
{
    public class NachrichtHeader : Segment
    {
        /// <summary>
        /// Trennt die Nachrichten.
        /// </summary>
        /// <param name="nachrichtReferenz"></param>
        /// <param name="nachrichtIdentifizierer"></param>
        public NachrichtHeader(DatenElement nachrichtReferenz, DatenElement nachrichtIdentifizierer)
            : base("UNH")
        {
            _Elemente.Add(nachrichtReferenz);
            _Elemente.Add(nachrichtIdentifizierer);
        }
    }
}
