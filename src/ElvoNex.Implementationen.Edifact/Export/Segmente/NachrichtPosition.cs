using System.Globalization;

namespace ElvoNex.Implementationen.Edifact.Export
{
    /// <summary>
    /// Segment welches den Beginn einer Position in einer Menge von Positionen der Nachricht kennzeichnet.
    /// </summary>
    public class NachrichtPosition : Segment
    {
        private const string _EanInternational = "EN";

        public NachrichtPosition(int positionZaehler, AktionAnfrage aktion, string aeanEan13)
            : base("LIN")
        {
            // Three elements in fixed order: line number, action code, then EAN with its code list
            // qualifier.
            _Elemente.Add(new DatenElement(positionZaehler.ToString(CultureInfo.InvariantCulture)));
            _Elemente.Add(new DatenElement(aktion));
            _Elemente.Add(new DatenElement(aeanEan13, _EanInternational));
        }
    }
}
