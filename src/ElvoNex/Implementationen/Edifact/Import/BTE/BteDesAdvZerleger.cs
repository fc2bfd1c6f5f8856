/*
 * Reads a BTE despatch advice file in three passes over the same file: first the head, then the
 * packaging data, then the positions, each by its own parser. If a pass leaves entries in Fehler,
 * the remaining passes are skipped and null is returned, so callers must check Fehler whenever
 * Zerlege returns null. Fehler is replaced on each Zerlege call, so errors from an earlier file do
 * not carry over.
 */
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;
using ElvoNex.Implementationen.Katalogabruf;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public class BteDesAdvZerleger : IBteZerlegerBasis<BteDesAdv>
    {
        private readonly IBteDesAdvKopfZerleger _BteDesAdvKopfZerleger;
        private readonly IBteDesAdvVerpackungsdatenZerleger _BteDesAdvVerpackungsdatenZerleger;
        private readonly IBteDesAdvPositionenZerleger _BteDesAdvPositionenZerleger;
        /// <summary>
        /// Holds the errors of the most recent Zerlege call and is null until the first call.
        /// </summary>
        public FehlerObjekt Fehler { get; private set; }

        public BteDesAdvZerleger() : this(new BteDesAdvKopfZerleger(), new BteDesAdvVerpackungsdatenZerleger(), new BteDesAdvPositionenZerleger())
        {}

        public BteDesAdvZerleger(IBteDesAdvKopfZerleger bteDesAdvKopfZerleger, IBteDesAdvVerpackungsdatenZerleger bteDesAdvVerpackungsdatenZerleger, IBteDesAdvPositionenZerleger bteDesAdvPositionenZerleger)
        {
            _BteDesAdvKopfZerleger = bteDesAdvKopfZerleger;
            _BteDesAdvVerpackungsdatenZerleger = bteDesAdvVerpackungsdatenZerleger;
            _BteDesAdvPositionenZerleger = bteDesAdvPositionenZerleger;
        }

        public BteDesAdv Zerlege(string dateiname)
        {
            _Initialisiere();
            return _ErmittleBteDesAdv(dateiname);
        }

        private void _Initialisiere()
        {
            Fehler = new FehlerObjekt();
        }

        /// <summary>
        /// Any exception from a parser is caught here and recorded with its full ToString text,
        /// including the stack trace. Null is then returned, as for a reported error.
        /// </summary>
        private BteDesAdv _ErmittleBteDesAdv(string dateiname)
        {
            try
            {
                BteDesAdvKopf kopf = _ErmittleKopf(dateiname);
                if (Fehler.HatFehler()) { return null; }

                List<BteDesAdvVerpackungsdaten> verpackungsdaten = _ErmittleVerpackungsdaten(dateiname);
                if (Fehler.HatFehler()) { return null; }

                List<BteDesAdvPosition> positionen = _ErmittlePositionen(dateiname);
                if (Fehler.HatFehler()) { return null; }

                return new BteDesAdv
                {
                    Kopf = kopf,
                    Verpackungsdaten = verpackungsdaten,
                    Positionen = positionen
                };
            }
            catch (System.Exception exception)
            {
                Fehler.Add(exception.ToString());
                return null;
            }
        }

        private BteDesAdvKopf _ErmittleKopf(string dateiname)
        {
            // Parser errors take precedence over an empty result; the "no head" message appears
            // only when the parse succeeds but finds nothing.
            List<BteDesAdvKopf> kopf = _BteDesAdvKopfZerleger.Zerlege(dateiname);
            if (_BteDesAdvKopfZerleger.Fehler.HatFehler())
            {
                Fehler.AddRange(_BteDesAdvKopfZerleger.Fehler);
                return null;
            }
            if (!kopf.Any())
            {
                Fehler.Add("Es konnte kein BteDesAdv-Kopf ermittelt werden.");
                return null;
            }
            // Only the first head is used, and any further head records are ignored.
            return kopf.First();
        }

        /// <summary>
        /// Unlike the head and the positions, an empty result is accepted here, so a file without
        /// VERPAC lines still parses. The parser's errors are copied even when there are none.
        /// </summary>
        private List<BteDesAdvVerpackungsdaten> _ErmittleVerpackungsdaten(string dateiname)
        {
            List<BteDesAdvVerpackungsdaten> retval = _BteDesAdvVerpackungsdatenZerleger.Zerlege(dateiname);
            Fehler.AddRange(_BteDesAdvVerpackungsdatenZerleger.Fehler);
            return retval;
        }

        /// <summary>
        /// Positions are required: parser errors are copied, and a parse without errors that finds
        /// no positions is reported as an error of its own.
        /// </summary>
        private List<BteDesAdvPosition> _ErmittlePositionen(string dateiname)
        {
            List<BteDesAdvPosition> positionen = _BteDesAdvPositionenZerleger.Zerlege(dateiname);
            if (_BteDesAdvPositionenZerleger.Fehler.HatFehler())
            {
                Fehler.AddRange(_BteDesAdvPositionenZerleger.Fehler);
                return null;
            }
            if (!positionen.Any())
            {
                Fehler.Add("Es konnten keine BteDesAdv-Positionen ermittelt werden.");
                return null;
            }
            return positionen;
        }
    }
}
