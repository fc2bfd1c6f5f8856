/*
 * Parses one BTE order response file into a BteOrdRsp by running a head parser and then a
 * positions parser on the same file name. Problems are reported through Fehler rather than thrown.
 * Each call resets Fehler, and sub-parser errors, empty results and caught exceptions are
 * collected there while the result is null. Callers that get null must check Fehler.
 */
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Implementationen.Katalogabruf;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public class BteOrdRspZerleger : IBteZerlegerBasis<BteOrdRsp>
    {
        public FehlerObjekt Fehler { get; private set; }

        private readonly IBteOrdRspKopfZerleger _BteOrdRspKopfZerleger;
        private readonly IBteOrdRspPositionenZerleger _BteOrdRspPositionenZerleger;

        public BteOrdRspZerleger()
            : this(
                new BteOrdRspKopfZerleger(), 
                new BteOrdRspPositionenZerleger())
        { }

        public BteOrdRspZerleger(IBteOrdRspKopfZerleger bteOrdRspKopfZerleger, IBteOrdRspPositionenZerleger bteOrdRspPositionenZerleger)
        {
            _BteOrdRspKopfZerleger = bteOrdRspKopfZerleger;
            _BteOrdRspPositionenZerleger = bteOrdRspPositionenZerleger;
        }


        public BteOrdRsp Zerlege(string dateiname)
        {
            // Must run first, because every later step writes into Fehler. A fresh object also
            // keeps errors from an earlier file from failing this one.
            _Initialisiere();
            return _ErmittleBteOrdRsp(dateiname);
        }

        private void _Initialisiere()
        {
            Fehler = new FehlerObjekt();
        }

        private BteOrdRsp _ErmittleBteOrdRsp(string dateiname)
        {
            try
            {
                var kopf = _ErmittleKopf(dateiname);
                // Stops before the positions are parsed, so a bad head yields null with only the
                // head errors.
                if (Fehler.HatFehler())
                    return null;
                var positionen = _ErmittlePositionen(dateiname);
                if (Fehler.HatFehler())
                    return null;

                return new BteOrdRsp
                {
                    Kopf = kopf,
                    Positionen = positionen
                };
            }
            catch (System.Exception ex)
            {
                // The full exception text, stack trace included, becomes an error entry instead of
                // leaving this method.
                Fehler.Add(ex.ToString());
                return null;
            }
        }

        private BteOrdRspKopf _ErmittleKopf(string dateiname)
        {
            var koepfe = _BteOrdRspKopfZerleger.Zerlege(dateiname);
            if (_BteOrdRspKopfZerleger.Fehler.HatFehler())
            {
                Fehler.AddRange(_BteOrdRspKopfZerleger.Fehler);
                return null;
            }
            if (!koepfe.Any())
            {
                Fehler.Add("Es konnte kein BteOrdRsp-Kopf ermittelt werden.");
                return null;
            }

            // When the file holds several head lines, only the first is used.
            return koepfe.First();
        }

        private List<BteOrdRspPosition> _ErmittlePositionen(string dateiname)
        {
            var positionen = _BteOrdRspPositionenZerleger.Zerlege(dateiname);
            if (_BteOrdRspPositionenZerleger.Fehler.HatFehler())
            {
                Fehler.AddRange(_BteOrdRspPositionenZerleger.Fehler);
                return null;
            }
            // An empty positions list counts as an error, so a returned BteOrdRsp always has at
            // least one position.
            if (!positionen.Any())
            {
                Fehler.Add("Es konnten keine BteOrdRsp-Positionen ermittelt werden.");
                return null;
            }

            return positionen;
        }
    }
}
