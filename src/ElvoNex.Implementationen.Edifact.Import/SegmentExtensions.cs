/*
 * String helpers for the EDIFACT escape character held in Segment.EscapeZeichen; each helper
 * returns the text unchanged when no escape character has been set.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public static class SegmentExtensions
    {
        /// <summary>
        /// Stands in for a doubled escape character between TauscheDoppeltesEscapezeichenAus and
        /// SetzeEscapezeichenWiederEin.
        /// </summary>
        private const string _EscapeErsetzung = "_<ESC>_";

        public static string EntferneEscapezeichen(this string text)
        {            
            if (string.IsNullOrEmpty(Segment.EscapeZeichen))
            {
                return text;
            }

            return text.Replace(Segment.EscapeZeichen, string.Empty);
        }

        public static string ErsetzeEscapezeichenFuer(this string text, string zeichen)
        {
            if (string.IsNullOrEmpty(Segment.EscapeZeichen))
            {
                return text;
            }

            // Removes the escape character only where it comes before the given character, e.g.
            // "?+" becomes "+" for zeichen "+".
            return text.Replace(Segment.EscapeZeichen + zeichen, zeichen);
        }

        public static string TauscheDoppeltesEscapezeichenAus(this string text)
        {            
            if (string.IsNullOrEmpty(Segment.EscapeZeichen))
            {
                return text;
            }

            return text.Replace(Segment.EscapeZeichen + Segment.EscapeZeichen, _EscapeErsetzung);
        }

        public static string SetzeEscapezeichenWiederEin(this string text)
        {            
            if (string.IsNullOrEmpty(Segment.EscapeZeichen))
            {
                return text;
            }

            return text.Replace(_EscapeErsetzung, Segment.EscapeZeichen);
        }
    }
}
