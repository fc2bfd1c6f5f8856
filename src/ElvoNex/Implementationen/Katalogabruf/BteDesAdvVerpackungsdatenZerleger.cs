/*
 * Parses only the packaging lines of the same BTE file, the ones starting with 'VERPAC;', and
 * numbers them from 0 in file order as VerpackungsdatenKey. Every other line, including the first,
 * is replaced by an empty string, so position lines are not reported as errors here. A mapping
 * failure is added to Fehler and stops further reading through _DatenVorhanden.
 */
using System;
using Implementationen;
using ElvoNex.Implementationen.Edifact.Import.BTE;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Katalogabruf
{
    public class BteDesAdvVerpackungsdatenZerleger : CsvDateiZerleger<BteDesAdvVerpackungsdaten>, IBteDesAdvVerpackungsdatenZerleger
    {
        private bool _ErsteZeile;
        private int _VerpackungsdatenKey;
        public FehlerObjekt Fehler { get; private set; }
        protected override void _LiesDieDatei()
        {
            Fehler = new FehlerObjekt();
            // Starts at -1 so the increment for the first VERPAC line yields 0, which matches the
            // keys that BteDesAdvPositionenZerleger stamps on positions.
            _VerpackungsdatenKey = -1;
            _ErsteZeile = true;
            base._LiesDieDatei();
        }

        protected override string _LiesDieNaechsteZeile()
        {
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
            if (!zeile.StartsWith("VERPAC;"))
            {
                return string.Empty;
            }
            // The counter is raised as the line is handed on, and the mapping step stamps the
            // counter's current value on the record.
            _VerpackungsdatenKey++;
            return zeile;
        }

        protected override object[] _UebernehmeZeileInAbbildung(string zeile)
        {
            try
            {
                object[] retval = base._UebernehmeZeileInAbbildung(zeile);
                var bteDesAdv = (BteDesAdvVerpackungsdaten) retval[0];
                bteDesAdv.VerpackungsdatenKey = _VerpackungsdatenKey;
                retval[0] = bteDesAdv;
                return retval;
            }
            catch (Exception exception)
            {
                Fehler.Add("Fehler beim Zerlgen der BteDesAdvVerpackungsdaten. " + exception.Message);
                return null;
            }
        }

        /// <summary>
        /// Reading stops after the first recorded error.
        /// </summary>
        protected override bool _DatenVorhanden()
        {
            return !Fehler.HatFehler() && base._DatenVorhanden();
        }
    }
}
