/*
 * Imports one DESADV file as the per-file step of the file importer base class: the segment reader
 * parses the file and the processor handles the segments, with failures logged and rethrown. It
 * sets the extension .DESx for the base class.
 */
using ElvoNex.GlobaleDefinitionen.Edi;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public class FunDesAdvDateiImportierer : DateiImportiererBasis, IEdifactDateiImportierer
    {
        public readonly ISegmentImportierer _SegmentImportierer;

        private readonly IFunVerarbeiter _FunVerarbeiter;

        /// <summary>
        /// Default wiring with the DESADV segment reader and segment processor.
        /// </summary>
        public FunDesAdvDateiImportierer()
            : this(new FunDesAdvSegmentImportierer(), new FunDesAdvSegmentVerarbeiter())
        {
        }

        /// <summary>
        /// Runs the two-argument constructor first, then replaces the base class's file and
        /// directory operations with the ones passed in.
        /// </summary>
        public FunDesAdvDateiImportierer(
            ISegmentImportierer segmentImportierer,
            IFunVerarbeiter funVerarbeiter,
            IDateiBasisOperationen dateiBasisOperationen,
            IVerzeichnisBasisOperationen verzeichnisBasisOperationen)
            : this(segmentImportierer, funVerarbeiter)
        {
            _DateiBasisOperationen = dateiBasisOperationen;
            _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
        }

        public FunDesAdvDateiImportierer(ISegmentImportierer segmentImportierer, IFunVerarbeiter funVerarbeiter)
        {
            _SegmentImportierer = segmentImportierer;
            _FunVerarbeiter = funVerarbeiter;
            _Dateiendung = ".DESx";
        }

        protected override void _ImportiereDieAktuelleDatei()
        {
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
                // FunDesAdvImport source, and the bare throw rethrows the same exception with its
                // stack trace, so the caller still sees the failure.
                LogSchreiber.SchreibeLogEintrag(LogLevel.ERROR, "Importfehler bei: " + _Dateiname, _ServerParameter.UserId, "FunDesAdvImport");
                LogSchreiber.SchreibeException(e, _ServerParameter.UserId, "FunDesAdvImport");
                throw;
            }
        }

        public bool IstSabu { get; set; }
    }
}
