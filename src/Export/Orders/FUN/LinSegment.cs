/*
 * Writes one CSV position line of the FUN format: "LIN", running number, quoted EAN, quantity and
 * price.
 */
using System.Globalization;

namespace ElvoNex.Implementationen.Edifact.Export.Orders.FUN
{
    public class LinSegment : ISegment
    {
        readonly string _Ean;
        readonly int _Zaehler;
        readonly decimal _Menge;
        readonly decimal _Preis;

        public LinSegment(string ean, int zaehler, decimal menge, decimal preis)
        {
            _Ean = ean;
            _Zaehler = zaehler;
            _Menge = menge;
            _Preis = preis;
        }

        public string SchreibeElement()
        {
            // Both numbers use a dot as decimal separator. The quantity keeps its scale, while the
            // price keeps at most two decimals and drops trailing zeros, so 2.50 prints as "2.50"
            // for quantity and "2.5" for price.
            return string.Format("\"LIN\",{0},\"{1}\",{2},{3}",
                                 _Zaehler,
                                 _Ean,
                                 _Menge.ToString(CultureInfo.InvariantCulture),
                                 _Preis.ToString("0.##", CultureInfo.InvariantCulture)
            );
        }
    }
}
