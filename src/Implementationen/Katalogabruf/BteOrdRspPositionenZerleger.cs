/*
 * Parses the lines after the first of a CSV file as position records. The first line is read but
 * returned as empty, and blank lines are also returned as empty. Any other line must start with
 * "ORDRSP;", otherwise an error is recorded in Fehler. Fehler is recreated on each read, and once
 * it holds an error _DatenVorhanden returns false, which ends the read.
 */
using System;
using ElvoNex.Implementationen.Edifact.Import.BTE;
using Implementationen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Katalogabruf
{
    public class BteOrdRspPositionenZerleger : CsvDateiZerleger<BteOrdRspPosition>, IBteOrdRspPositionenZerleger
    {
        private bool _ErsteZeile;

        public FehlerObjekt Fehler { get; private set; }

        protected override void _LiesDieDatei()
        {
            Fehler = new FehlerObjekt();
            _ErsteZeile = true;
            base._LiesDieDatei();
        }

        protected override string _LiesDieNaechsteZeile()
        {
            // The line is read before the first-line check, so the first line is consumed rather
            // than left for the next call.
            string zeile = base._LiesDieNaechsteZeile();

            if (_ErsteZeile)
            {
                _ErsteZeile = false;
                return string.Empty;
            }

            if (string.IsNullOrWhiteSpace(zeile))
            {
                return string.Empty;
            }

            if (zeile.StartsWith("ORDRSP;"))
            {
                return zeile;
            }

            Fehler.Add("Falscher Dateiinhalt. Die Datei beginnt nach der ersten Zeile nicht mit 'ORDRSP;'.", null);
            return string.Empty;
        }

        protected override bool _DatenVorhanden()
        {
            return !Fehler.HatFehler() && base._DatenVorhanden();
        }
    }
}
