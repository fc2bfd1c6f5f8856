/*
 * Checks that a UNA segment changes the separators and release character used by Segment objects
 * built after it, and how ErmittleWert addresses elements and components.
 */
using ElvoNex.Implementationen.Edifact.Import;
using Xunit;

namespace ElvoNex.Edifact.Tests
{
    public class SegmentTests
    {
        [Fact]
        public void UnaSetztTrennzeichenUndEinFreigegebenesPlusBleibtImWert()
        {
            new Segment("UNA:+.? '");
            var segment = new Segment("LIN+1++4001234567890:EN+Artikel ?+ Zubehoer'");

            Assert.Equal(SegmentTyp.LIN, segment.Typ);
            // Element and component indexes start at 0; element 2 is empty, so the EAN is element
            // 3.
            Assert.Equal("4001234567890", segment.ErmittleWert(3, 0));
            Assert.Equal("EN", segment.ErmittleWert(3, 1));
            Assert.Equal("Artikel + Zubehoer", segment.ErmittleWert(4, 0));
            Assert.Null(segment.ErmittleWert(9, 0));

            // another release character, then back to the default for the other tests
            new Segment("UNA:+.! '");
            segment = new Segment("LIN+1++4001234567890:EN+Artikel !+ Zubehoer ?'");
            // The default is restored before asserting, so a failing assertion still leaves it set
            // for other tests.
            new Segment("UNA:+.? '");
            Assert.Equal("Artikel + Zubehoer ?", segment.ErmittleWert(4, 0));
            Assert.Equal("EN", segment.ErmittleWert(3, 1));
        }
    }
}
