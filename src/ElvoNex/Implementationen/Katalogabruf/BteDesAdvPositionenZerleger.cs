/*
 * Parses the position lines of a BTE despatch advice file by hooking into the CSV parser's read,
 * map and continue steps. It drops the first line, passes on only lines that start with 'DESADV;',
 * and counts the 'VERPAC;' lines, so each position mapped after such a line is stamped with that
 * count as VerpackungsdatenKey. Any unexpected line or mapping failure is added to Fehler, which
 * stops further reading through _DatenVorhanden.
 */
using System;
using Implementationen;
using ElvoNex.Implementationen.Edifact.Import.BTE;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Katalogabruf
{
    public class BteDesAdvPositionenZerleger : CsvDateiZerleger<BteDesAdvPosition>, IBteDesAdvPositionenZerleger
    {
        private bool _ErsteZeile;
        private int _VerpackungsdatenKey;
        public FehlerObjekt Fehler { get; private set; }
        /// <summary>
        /// Resets the errors, the counter and the first-line flag before each read, so the parser
        /// can be used again for another file.
        /// </summary>
        protected override void _LiesDieDatei()
        {
            Fehler = new FehlerObjekt();
            // -1 means no VERPAC line has been seen yet. The first VERPAC line moves it to 0 and
            // the second to 1, the same counting as in BteDesAdvVerpackungsdatenZerleger.
            _VerpackungsdatenKey = -1;
            _ErsteZeile = true;
            base._LiesDieDatei();
        }

        protected override string _LiesDieNaechsteZeile()
        {
            string zeile = base._LiesDieNaechsteZeile();
            // The first line is consumed whatever it holds and replaced by an empty string.
            if (_ErsteZeile)
            {
                _ErsteZeile = false;
                return string.Empty;
            }
            if (string.IsNullOrWhiteSpace(zeile))
            {
                return string.Empty;
            }
            if (zeile.StartsWith("DESADV;"))
            {
                return zeile;
            }
            if (zeile.StartsWith("VERPAC;"))
            {
                _VerpackungsdatenKey++;
                return string.Empty;
            }
            Fehler.Add("Falscher Dateiinhalt. Die Datei beginnt nach der ersten Zeile weder mit 'VERPAC;' noch mit 'DESADV;'.");
            return string.Empty;
        }

        protected override object[] _UebernehmeZeileInAbbildung(string zeile)
        {
            try
            {
                object[] retval = base._UebernehmeZeileInAbbildung(zeile);
                var bteDesAdv = (BteDesAdvPosition) retval[0];
                // Positions read before any VERPAC line keep a null VerpackungsdatenKey.
                if (_VerpackungsdatenKey != -1)
                {
                    bteDesAdv.VerpackungsdatenKey = _VerpackungsdatenKey;
                }
                retval[0] = bteDesAdv;
                return retval;
            }
            catch (Exception exception)
            {
                Fehler.Add("Fehler beim Zerlgen der BteDesAdvPosition. " + exception.Message);
                return null;
            }
        }

        /// <summary>
        /// Reading stops as soon as one error has been recorded.
        /// </summary>
        protected override bool _DatenVorhanden()
        {
            return !Fehler.HatFehler() && base._DatenVorhanden();
        }
}
}
