/*
 * Builds a QTY segment from a type code, an invariant-culture quantity and the fixed unit "PCE".
 * For example, Bestellmenge and 3 give "QTY+21:3:PCE'".
 */
using System.Globalization;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class NachrichtMenge : Segment
    {
        private const string _MengenEinheitCode = "PCE";

        public NachrichtMenge(MengenTypKennzeichner mengenTypKennzeichner, decimal menge) : base("QTY")
        {
            _Elemente.Add(new DatenElement(mengenTypKennzeichner, menge.ToString(CultureInfo.InvariantCulture), _MengenEinheitCode));
        }
    }
}
