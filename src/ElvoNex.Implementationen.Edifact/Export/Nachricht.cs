/*
 * Represents one message as an ordered list of segments. The segments are written in insertion
 * order, each followed by a line break, so the text always ends with a newline.
 */
using System.Collections.Generic;
using System.Text;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class Nachricht
    {
        protected List<ISegment> _Segmente = new List<ISegment>();

        public Nachricht()
        {

        }
        public Nachricht(params ISegment[] segmente)
        {
            segmente.Each(x => _Segmente.Add(x));
        }

        public string SchreibeElemente()
        {
            var output = new StringBuilder();
            foreach (ISegment element in _Segmente)
            {
                output.AppendLine(element.SchreibeElement());
            }
            return output.ToString();
        }
    }
}
