/*
 * Parses only the first line of a CSV file as the header record. The base reader's hooks are
 * overridden so that no data is reported after the first line. A first line that does not start
 * with "BTERSP;" is returned as an empty string and recorded in Fehler, which is recreated on each
 * read.
 */
using System;
using ElvoNex.Implementationen.Edifact.Import.BTE;
using Implementationen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Katalogabruf
{
    public class BteOrdRspKopfZerleger : CsvDateiZerleger<BteOrdRspKopf>, IBteOrdRspKopfZerleger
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
            if (!_ErsteZeile)
            {
                return string.Empty;
            }

            string zeile = base._LiesDieNaechsteZeile();

            _ErsteZeile = false;

            if (zeile.StartsWith("BTERSP;"))
            {
                return zeile;
            }

            Fehler.Add("Falscher Dateiinhalt. Datei beginnt nicht mit 'BTERSP;'.", null);
            return string.Empty;
        }

        protected override bool _DatenVorhanden()
        {
            // False once the first line has been read, so the base reader stops after a single
            // line.
            return _ErsteZeile && base._DatenVorhanden();
        }
    }
}
