using System;
using System.Globalization;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class AnzahlDatenElement : DatenElement
    {
        private readonly Func<int> _ErmittleAnzahl;

        /// <summary>
        /// Erzeugt ein neues Element welches die Anzahl aller Segmente einer bestimmten Ebene repräsentiert.
        /// </summary>
        /// <param name="ermittleAnzahl">Die Funktion für die Ermittlung der Anzahl.</param>
        public AnzahlDatenElement(Func<int> ermittleAnzahl) : base()
        {
            _ErmittleAnzahl = ermittleAnzahl;
        }
        /// <summary>
        /// Gibt das Element mit der Anzahl als EDI-String zurück.
        /// </summary>
        /// <returns></returns>
        public override string SchreibeElement()
        {
            // The function runs on every write, not at construction, so the number reflects the
            // state at serialisation time. Invariant culture keeps the output independent of the
            // locale.
            return _ErmittleAnzahl().ToString(CultureInfo.InvariantCulture);
        }
    }
}
