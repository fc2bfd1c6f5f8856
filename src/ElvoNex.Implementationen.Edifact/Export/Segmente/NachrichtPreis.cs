/*
 * Builds a PRI segment; the amount is formatted "0.##", so 12.50 becomes "12.5" and 10 becomes
 * "10", with at most two decimals.
 */
using System.Globalization;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class NachrichtPreis : Segment
    {
        public NachrichtPreis(PreisKennzeichner preisKennzeichner, decimal betrag, string preisTyp, PreisAngabe preisAngabe) : base("PRI")
        {
            _Elemente.Add(new DatenElement(preisKennzeichner, betrag.ToString("0.##", CultureInfo.InvariantCulture), preisTyp, preisAngabe));
        }
    }
}
