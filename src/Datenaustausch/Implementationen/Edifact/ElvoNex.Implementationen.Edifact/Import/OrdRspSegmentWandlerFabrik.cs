/*
 * Maps the type of one parsed segment to a newly created converter for the order-response head
 * (Ordk) and position (Ordp) types. Each call creates a new instance for a listed type, so no
 * converter's fields carry over from one segment to the next. The method returns null for
 * SegmentTyp.None and for any type that has no case, logging the latter at info level. Callers
 * therefore have to expect a null result.
 */
using System;
using ElvoNex;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    /// <summary>
    /// Erzeugt die für die Edifact-Segmente benoetigten Wandler.
    /// </summary>
    public class OrdRspSegmentWandlerFabrik : ISegmentWandlerFabrik<Ordk, Ordp>
    {
        #region Attribute

        /// <summary>
        /// Holds only the result of the current call; it is reset at the start of Erzeuge.
        /// </summary>
        private ISegmentWandlerBasis<Ordk, Ordp> _Wandler;

        #endregion

        /// <summary>
        /// Erzeugt die für die Edifact-Segmente benoetigten Wandler.
        /// </summary>
        /// <param name="serverParameter">Die ServerParameter</param>
        /// <param name="segment">Das Segment, zu dem der Wandler erzeugt wird.</param>
        /// <returns>Der Wandler.</returns>
        public ISegmentWandlerBasis<Ordk, Ordp> Erzeuge(ServerParameter serverParameter, Segment segment)
        {
            // Reset first so that a None or unknown type returns null rather than the converter
            // made by an earlier call.
            _Wandler = null;

            if (segment == null)
            {
                // A null segment is rejected before any lookup, so segment.Typ below is never read
                // on null.
                throw new ArgumentNullException("segment");
            }

            switch (segment.Typ)
            {
                // Each case only constructs the converter; the segment and the server parameters
                // are not handed to it here.
                case SegmentTyp.ALI:
                    _Wandler = new AliWandler();
                    break;
                case SegmentTyp.BGM:
                    _Wandler = new BgmWandler();
                    break;
                case SegmentTyp.CNT:
                    _Wandler = new CntWandler();
                    break;
                case SegmentTyp.CUX:
                    _Wandler = new CuxWandler();
                    break;
                case SegmentTyp.DTM:
                    _Wandler = new DtmWandler();
                    break;
                case SegmentTyp.FTX:
                    _Wandler = new FtxWandler();
                    break;
                case SegmentTyp.IMD:
                    _Wandler = new ImdWandler();
                    break;
                case SegmentTyp.LIN:
                    _Wandler = new LinWandler();
                    break;
                case SegmentTyp.MOA:
                    _Wandler = new MoaWandler();
                    break;
                case SegmentTyp.NAD:
                    _Wandler = new NadWandler();
                    break;
                case SegmentTyp.PGI:
                    _Wandler = new PgiWandler();
                    break;
                case SegmentTyp.PIA:
                    _Wandler = new PiaWandler();
                    break;
                case SegmentTyp.PRI:
                    _Wandler = new PriWandler();
                    break;
                case SegmentTyp.QTY:
                    _Wandler = new QtyWandler();
                    break;
                case SegmentTyp.RFF:
                    _Wandler = new RffWandler();
                    break;
                case SegmentTyp.TAX:
                    _Wandler = new TaxWandler();
                    break;
                case SegmentTyp.UNA:
                    _Wandler = new UnaWandler();
                    break;
                case SegmentTyp.UNB:
                    _Wandler = new UnbWandler();
                    break;
                case SegmentTyp.UNH:
                    _Wandler = new UnhWandler();
                    break;
                case SegmentTyp.UNS:
                    _Wandler = new UnsWandler();
                    break;
                case SegmentTyp.UNT:
                    _Wandler = new UntWandler();
                    break;
                case SegmentTyp.UNZ:
                    _Wandler = new UnzWandler();
                    break;
                case SegmentTyp.ALC:
                    _Wandler = new AlcWandler();
                    break;
                 case SegmentTyp.PCD:
                     _Wandler = new PcdWandler();
                    break;
                // None yields null without a log entry.
                case SegmentTyp.None:
                    break;
                default:
                    // Any enum value without a case above is logged as a new segment with the
                    // caller's user id and yields null.
                    LogSchreiber.SchreibeLogEintrag(LogLevel.Info, "Neues Segment : " + segment.Typ, serverParameter.UserId, "Edifact");
                    break;
            }

            return _Wandler;
        }
    }
}
