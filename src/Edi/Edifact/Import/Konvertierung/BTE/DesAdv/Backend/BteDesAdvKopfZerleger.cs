/*
 * Reads only the header line of a BTE DESADV CSV file and accepts it only when it starts with
 * "BTEDES;", recording a format error otherwise. Three overrides of the CSV parser base share the
 * _ersteZeile flag to achieve this.
 */
using ElvoNex.Implementationen.Edifact.Import.BTE;
using Implementationen;

namespace ElvoNex.Implementationen.Katalogabruf
{
    public class BteDesAdvKopfZerleger : CsvDateiZerleger<BteDesAdvKopf>, IBteDesAdvKopfZerleger
    {
        /// <summary>
        /// True until the first line has been read; reset for each file so that one instance can
        /// read several files.
        /// </summary>
        private bool _ersteZeile;

        public global::GlobaleDefinitionen.FehlerObjekt Fehler { get; private set;}

        protected override void _LiesDieDatei()
        {
            // Replaced for each file so errors from a previous file do not remain.
            Fehler = new global::GlobaleDefinitionen.FehlerObjekt();
            _ersteZeile = true;
            base._LiesDieDatei();
        }

        protected override string _LiesDieNaechsteZeile()
        {
            if (!_ersteZeile)
            {
                // After the first line every further read yields an empty line, so later lines of
                // the file are never parsed here.
                return string.Empty;
            }

            var zeile = base._LiesDieNaechsteZeile();

            _ersteZeile = false;

            if (zeile.StartsWith("BTEDES;"))
            {
                return zeile;
            }

            // The line is still consumed; the caller gets an empty line and the message lands in
            // Fehler.
            Fehler.Add("Falscher Dateiinhalt. Datei beginnt nicht mit 'BTEDES;'.", null);
            return string.Empty;
        }

        protected override bool _DatenVorhanden()
        {
            // Reports no more data once the first line has been read, even when the file has more
            // lines.
            return _ersteZeile && base._DatenVorhanden();
        }
    }
}
