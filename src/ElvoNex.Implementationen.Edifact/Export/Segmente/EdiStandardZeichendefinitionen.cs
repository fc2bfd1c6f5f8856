/*
 * Writes the UNA segment as the fixed text "UNA:+.? '", ignoring elements and the usual "+" and
 * closing apostrophe.
 */
namespace ElvoNex.Implementationen.Edifact.Export
{
    public class EdiStandardZeichendefinitionen : Segment
    {
        public EdiStandardZeichendefinitionen() : base("UNA")
        {
        }

        public override string SchreibeElement()
        {
            return _SegmentTag + ":+.? '";
        }
    }
}
