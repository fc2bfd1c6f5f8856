/*
 * Imports one ORDRSP file as the per-file step of the file importer base class. It logs the start,
 * lets the segment reader parse the file and passes the segments to the processor, logging and
 * rethrowing any failure. It sets the extension .ORDx for the base class.
 */
using ElvoNex.GlobaleDefinitionen.Edi;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public class FunOrdRspDateiImportierer : DateiImportiererBasis, IEdifactDateiImportierer
    {
        public readonly ISegmentImportierer _SegmentImportierer;

        private readonly IFunVerarbeiter _FunVerarbeiter;

        /// <summary>
        /// Default wiring with the ORDRSP segment reader and segment processor.
        /// </summary>
        public FunOrdRspDateiImportierer()
            : this(new FunOrdRspSegmentImportierer(), new FunOrdRspSegmentVerarbeiter())
        {
        }

        /// <summary>
        /// Runs the two-argument constructor first, then replaces the base class's file and
        /// directory operations with the ones passed in.
        /// </summary>
        public FunOrdRspDateiImportierer(
            ISegmentImportierer segmentImportierer,
            IFunVerarbeiter funVerarbeiter,
            IDateiBasisOperationen dateiBasisOperationen,
            IVerzeichnisBasisOperationen verzeichnisBasisOperationen)
            : this(segmentImportierer, funVerarbeiter)
        {
            _DateiBasisOperationen = dateiBasisOperationen;
            _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
        }

        public FunOrdRspDateiImportierer(ISegmentImportierer segmentImportierer, IFunVerarbeiter funVerarbeiter)
        {
            _SegmentImportierer = segmentImportierer;
            _FunVerarbeiter = funVerarbeiter;
            _Dateiendung = ".ORDx";
        }

        protected override void _ImportiereDieAktuelleDatei()
        {
            // An INFO entry per file marks where processing began, which places any later error
            // entry for the same file.
            LogSchreiber.SchreibeLogEintrag(LogLevel.INFO, "Start: " + _Dateiname, _ServerParameter.UserId, "FunOrdRspImport");
            try
            {
                // Parsing comes first; the processor receives the segments together with the
                // server parameters and the file name.
                var segmente = _SegmentImportierer.ImportiereSegmente(_Dateiname);
                _FunVerarbeiter.Verarbeite(_ServerParameter, segmente, _Dateiname);
            }
            catch (System.Exception e)
            {
                // On any failure the file name and the exception are logged under the
                // FunOrdRspImport source. The bare throw rethrows the same exception with its
                // stack trace, so the caller still sees the failure.
                LogSchreiber.SchreibeLogEintrag(LogLevel.ERROR, "Importfehler bei: " + _Dateiname, _ServerParameter.UserId, "FunOrdRspImport");
                LogSchreiber.SchreibeException(e, _ServerParameter.UserId, "FunOrdRspImport");
                throw;
            }
        }

        public bool IstSabu { get; set; }
    }
}
