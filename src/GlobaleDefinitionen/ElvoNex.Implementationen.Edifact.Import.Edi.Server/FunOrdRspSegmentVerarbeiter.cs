/*
 * Turns the segments of one ORDRSP file into order response records and saves them. Verarbeite
 * walks the segments in file order as a small state machine. ENV keeps the envelope, each KOP
 * starts a new header built from envelope and KOP data, LIN adds a position to the header opened
 * last, and CNT checks that header's totals. After all segments, the collected responses have
 * their positions numbered and are saved; saving errors are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElvoNex.Implementationen.Edifact.Fun;
using ElvoNex.Implementationen.Edifact.Import;
using ElvoNex.Implementationen.Edifact.Import.Segmente.OrdRsp.Fun;
using ElvoNex.Implementationen.Edifact.Import.Segmente.Fun;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace ElvoNex.Implementationen.Edifact.Import
{

    public class FunOrdRspSegmentVerarbeiter : IFunVerarbeiter
    {
        #region Felder

        /// <summary>
        /// The response that LIN and CNT segments act on; each KOP replaces it.
        /// </summary>
        private OrdRsp _OrdRsp;
        /// <summary>
        /// Holds all responses of the current file in KOP order; every Verarbeite call resets it.
        /// </summary>
        private IList<OrdRsp> _OrdRspListe;
        private EnvSegment _EnvSegment;
        private ServerParameter _ServerParameter;
        private readonly IOrdRspService _OrdRspImplementation;
        private readonly IOrdkErzeuger _OrdkErzeuger;
        private readonly IOrdpErzeuger _OrdpErzeuger;
        private string _Dateiname;
        private KopSegment _KopSegment;

        #endregion

        #region Konstruktoren

        public FunOrdRspSegmentVerarbeiter()
            : this(new OrdRspImplementation(), new OrdkErzeuger(),
                new OrdpErzeuger())
        {
        }

        public FunOrdRspSegmentVerarbeiter(IOrdRspService ordRspImplementation,
            IOrdkErzeuger ordkErzeuger, IOrdpErzeuger ordpErzeuger)
        {
            _OrdRspImplementation = ordRspImplementation;
            _OrdkErzeuger = ordkErzeuger;
            _OrdpErzeuger = ordpErzeuger;
        }

        #endregion

        #region oeffentliche Methoden

        public void Verarbeite(ServerParameter parameter, object[] segmente, string dateiname)
        {
            _OrdRspListe = new List<OrdRsp>();
            _ServerParameter = parameter;

            _Dateiname = dateiname;
            _VerarbeiteSegmente(segmente);
            _SpeichereOrdRspListe();
        }

        #endregion

        #region private Methoden

        private void _VerarbeiteSegmente(IEnumerable<object> segmente)
        {
            foreach (var segment in segmente)
            {
                _VerarbeiteSegment(segment);
            }
        }

        private void _VerarbeiteSegment(object segment)
        {
            // Every segment must implement ISegment or the cast throws. Dispatch goes by the code
            // the segment reports, not by its class.
            switch (((ISegment)segment).ErmittleId())
            {
                case SegmentId.Env:
                    _VerarbeiteEnvSegment(segment as EnvSegment);
                    break;
                case SegmentId.Kop:
                    _VerarbeiteKopSegment(segment as KopSegment);
                    break;
                case SegmentId.Lin:
                    _VerarbeiteLinSegment(segment as LinSegment);
                    break;
                case SegmentId.Cnt:
                    _VerarbeiteCntSegment(segment as CntSegment);
                    break;
                default:
                    // An unexpected code aborts the whole file before anything is saved, since
                    // saving happens only after all segments.
                    throw new Exception("Unbekanntes Segment");
            }
        }

        private void _VerarbeiteCntSegment(CntSegment cntSegment)
        {
            // Checks only the positions of the response opened last. For example, positions with
            // quantities 2 and 3 need a CNT with TotalLineQuantity 5 and TotalLineNumber 2. Any
            // mismatch throws, and nothing from the file is saved.
            if (_OrdRsp.Positionen.Sum(x => x.ordp_menge) !=
                cntSegment.TotalLineQuantity)
            {
                throw new InvalidDataException("cntSegment TotalLineQuantity != OrdRsp Positionen Menge");
            }

            if (_OrdRsp.Positionen.Count != cntSegment.TotalLineNumber)
            {
                throw new InvalidDataException("cntSegment TotalLineNumber != OrdRsp Positionen Count");
            }
        }

        private void _VerarbeiteEnvSegment(EnvSegment envSegment)
        {
            _EnvSegment = envSegment;
        }


        /// <summary>
        /// Uses whatever envelope was seen last, so an ENV segment is expected before the KOP
        /// segments it belongs to.
        /// </summary>
        private void _VerarbeiteKopSegment(KopSegment kopSegment)
        {
            _KopSegment = kopSegment;
            _ErzeugeEinenNeuenOrdkSatzUndFuegeInDieListeEin();
        }

        private void _ErzeugeEinenNeuenOrdkSatzUndFuegeInDieListeEin()
        {
            _OrdRsp = new OrdRsp()
            {
                Positionen = new List<Ordp>(),
                Kopf = _OrdkErzeuger.Erzeuge(_EnvSegment, _KopSegment,_Dateiname)
            };
            // Client and editor come from the server parameters and override whatever the header
            // builder set.
            _OrdRsp.Kopf.ordk_mandant = _ServerParameter.Mandant;
            _OrdRsp.Kopf.ordk_editor = _ServerParameter.Editor;
            _OrdRspListe.Add(_OrdRsp);
        }


        /// <summary>
        /// Needs a preceding KOP, because _OrdRsp is set only there; that KOP is passed to the
        /// position builder as well.
        /// </summary>
        private void _VerarbeiteLinSegment(LinSegment linSegment)
        {
            _OrdRsp.Positionen.Add(_OrdpErzeuger.Erzeuge(_ServerParameter, linSegment, _KopSegment));
        }

        private void _SpeichereOrdRspListe()
        {
            var fehlerObjekt = new FehlerObjekt();
            foreach (var ordRsp in _OrdRspListe)
            {
                // Positions get keys 1, 2, 3 and so on in LIN order, restarting for each response
                // and overwriting any key already set.
                var lfdNr = 1;
                ordRsp.Positionen.Each(x => x.ordp_key_ordp = lfdNr++);
                // Each response is saved even when an earlier one reported errors; the errors are
                // only gathered.
                fehlerObjekt.AddRange(_OrdRspImplementation.Speichere(_ServerParameter, ordRsp));
            }

            // Errors go to the log only, so the caller of Verarbeite does not receive them.
            if (fehlerObjekt.HatFehler())
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, fehlerObjekt.ToString(),
                    userId: _ServerParameter.UserId, prozessStelle: nameof(FunOrdRspSegmentVerarbeiter));
            }
        }

        #endregion
    }
}
