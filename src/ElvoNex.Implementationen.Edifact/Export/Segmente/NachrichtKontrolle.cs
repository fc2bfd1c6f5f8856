/*
 * Builds a CNT segment that pairs a total qualifier with an amount. For example, Bestellmenge and
 * 12 give "CNT+57:12'".
 */
using System.Globalization;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class NachrichtKontrolle : Segment
    {
        public NachrichtKontrolle(SummenKennzeichner summenKennzeichner, decimal menge)
            : base("CNT")
        {
            _Elemente.Add(new DatenElement(summenKennzeichner, menge.ToString(CultureInfo.InvariantCulture)));
        }
    }
}
