/*
 * Reads a flat file of quoted, comma-separated DESADV records into typed segment objects.
 * ImportiereSegmente builds a FileHelpers MultiRecordEngine that knows five segment classes. A
 * selector picks the class for each line from its segment code. The file is opened through the
 * injected file operations, and the parsed objects come back in file order.
 */
using System.IO;
using ElvoNex.Implementationen.Edifact.Import.Segmente.DesAdv.Fun;
using ElvoNex.Implementationen.Edifact.Import.Segmente.Fun;
using FileHelpers;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public class FunDesAdvSegmentImportierer : ISegmentImportierer
    {
        /// <summary>
        /// Supplies the TextReader that _ImportiereSegmente parses; it is either resolved by
        /// ObjektFabrik or passed in.
        /// </summary>
        private readonly IDateiBasisOperationen _DateiBasisOperationen;

        public FunDesAdvSegmentImportierer()
            : this(ObjektFabrik.Erzeuge<IDateiBasisOperationen>())
        {
        }

        public FunDesAdvSegmentImportierer(IDateiBasisOperationen dateiBasisOperationen)
        {
            _DateiBasisOperationen = dateiBasisOperationen;
        }

        public object[] ImportiereSegmente(string dateiname)
        {
            // Any class the selector returns has to be among the types registered here.
            var engine = new MultiRecordEngine(
                typeof(EnvSegment),
                typeof(HdrSegment),
                typeof (PacSegment),
                typeof(LinSegment),
                typeof (CntSegment))
            {
                RecordSelector = _SegmentTypSelector
            };

            return _ImportiereSegmente(dateiname, engine);
        }

        private object[] _ImportiereSegmente(string dateiname, MultiRecordEngine engine)
        {
            // The using block disposes the reader once ReadStream has returned or thrown.
            using (TextReader tr = _DateiBasisOperationen.LeseDatei(dateiname))
                return engine.ReadStream(tr);
        }

        /// <summary>
        /// Characters 1 to 3 are taken because the first field is quoted: a line starting with
        /// "HDR", yields HDR. An empty line yields null, which FileHelpers treats as a line to
        /// skip. Any other code throws and stops the whole read.
        /// </summary>
        private static System.Type _SegmentTypSelector(MultiRecordEngine engine, string record)
        {
            if (string.IsNullOrEmpty(record))
                return null;

            switch (record.Substring(1,3))
            {
                case SegmentId.Env:
                    return typeof(EnvSegment);
                case SegmentId.Hdr:
                    return typeof(HdrSegment);
                case SegmentId.Pac:
                    return typeof(PacSegment);
                case SegmentId.Cnt:
                    return typeof(CntSegment);
                case SegmentId.Lin:
                    return typeof(LinSegment);
                default:
                    throw new System.NotSupportedException("Unbekanntes Segment");
            }
        }
    }
}
