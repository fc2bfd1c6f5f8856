/*
 * Builds a DTM segment with one composite element: the function's enum value as an
 * invariant-culture number, the given date text and its format code.
 */
using System.Globalization;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class NachrichtDatum : Segment
    {
        public NachrichtDatum(DatumFunktion function, string formatiertesDatum, string formatCode)
            : base("DTM")
        {
            _Elemente.Add(new DatenElement(((int)function).ToString(CultureInfo.InvariantCulture), formatiertesDatum, formatCode));
        }
    }
}
