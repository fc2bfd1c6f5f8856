/*
 * Builds an RFF segment with one composite element: the reference qualifier, then the identifier,
 * joined by ":".
 */
namespace ElvoNex.Implementationen.Edifact.Export
{
    public class NachrichtReferenz : Segment
    {
        public NachrichtReferenz(ReferenzCodeKennzeichner referenzCode, string referenzIdentifizierer)
            : base("RFF")
        {
            _Elemente.Add(new DatenElement(referenzCode, referenzIdentifizierer));
        }
    }
}
