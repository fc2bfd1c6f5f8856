/*
 * Writes an interchange: the optional character-set segment, the header, each message's text and
 * finally the terminator, with each segment on its own line.
 */
using System.Collections.Generic;
using System.Text;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class NachrichtUmschlag
    {
        protected Segment _ZeichensatzDefinition;
        protected ISegment _Header;
        protected ISegment _Terminator;
        protected List<Nachricht> _Nachrichten = new List<Nachricht>();

        public NachrichtUmschlag()
        {

        }

        public NachrichtUmschlag(Segment zeichensatzDefinition, Segment header, Segment terminator, params Nachricht[] nachrichten)
        {
            _ZeichensatzDefinition = zeichensatzDefinition;
            _Header = header;
            _Terminator = terminator;
            nachrichten.Each(x => _Nachrichten.Add(x));
        }

        public virtual string SchreibeElemente()
        {
            var output = new StringBuilder();
            if (_ZeichensatzDefinition != null)
                output.AppendLine(_ZeichensatzDefinition.SchreibeElement());
            // Header and terminator are not null-checked, so both must be set before writing; the
            // parameterless constructor leaves them null.
            output.AppendLine(_Header.SchreibeElement());
            foreach (Nachricht element in _Nachrichten)
            {
                // Append is enough here because each message already ends its segments with line
                // breaks.
                output.Append(element.SchreibeElemente());
            }
            // The terminator gets no line break, so the text ends right after its closing
            // apostrophe.
            output.Append(_Terminator.SchreibeElement());
            return output.ToString();
        }
    }
}
