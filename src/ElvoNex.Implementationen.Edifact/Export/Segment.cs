using System.Linq;

namespace ElvoNex.Implementationen.Edifact.Export
{
    /// <summary>
    /// Basisimplementierung für alle Segmente der EDI-Nachricht.
    /// </summary>
    public abstract class Segment : EdiElement<DatenElement>, ISegment
    {
        protected string _SegmentTag;

        /// <summary>
        /// Erzeugt das Basissegment.
        /// </summary>
        /// <param name="segmentTag">Der Segmenttag für das Nachrichtensegment.</param>
        /// <param name="elemente">Die Elemente, die enthalten sind.</param>
        protected Segment(string segmentTag, params DatenElement[] elemente) : base("+", elemente)
        {
            _SegmentTag = segmentTag;
        }

        /// <summary>
        /// Serialisiert das Nachrichtensegment zu einem EDI-String.
        /// </summary>
        /// <returns>EDI-String mit der Nachricht und Abschluss.</returns>
        public override string SchreibeElement()
        {
            // The tag separator and the closing apostrophe are always written, so an all-empty
            // segment still gives "TAG+'".
            return _SegmentTag + "+" + base.SchreibeElement() + "'";
        }

        protected override bool _IstElementLeer(DatenElement element)
        {
            // Null or whitespace-only counts as empty. Elements are serialised here and again when
            // converting, so counting functions run twice.
            return element == null || string.IsNullOrWhiteSpace(element.SchreibeElement());
        }

        protected override System.Collections.Generic.IEnumerable<string> _KonvertiereListeInListeVonStrings(System.Collections.Generic.IEnumerable<DatenElement> liste)
        {
            // Null elements are filtered only at the end. One placed before a non-empty element
            // reaches this call.
            return liste.Select(x => x.SchreibeElement());
        }
    }

    public class NachrichtAbschnittTrenner : Segment
    {
        /// <summary>
        /// UNS marks a section boundary. The identification is its only element.
        /// </summary>
        public NachrichtAbschnittTrenner(string abschnittIdentifikation) : base("UNS")
        {
            _Elemente.Add(new DatenElement(abschnittIdentifikation));
        }
    }
    public class NachrichtSummenAbschnittTrenner : NachrichtAbschnittTrenner
    {
        /// <summary>
        /// Kennzeichnet den Beginn des Summenabschnitts.
        /// </summary>
        public NachrichtSummenAbschnittTrenner() : base("S") { }
    }
    public class NachrichtWaehrung : Segment
    {
        private const string _VerwendungAlsReferenzWaehrung = "2";
        private const string _WaehrungTypIstPreiskalkulationWaehrung = "10";

        public NachrichtWaehrung(string mansHauswaer) : base("CUX")
        {
            // Components in order: usage qualifier, currency code, currency type qualifier.
            _Elemente.Add(new DatenElement(_VerwendungAlsReferenzWaehrung, mansHauswaer, _WaehrungTypIstPreiskalkulationWaehrung));
        }
    }
}
