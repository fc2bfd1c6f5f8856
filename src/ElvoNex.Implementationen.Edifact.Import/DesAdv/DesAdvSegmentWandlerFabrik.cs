/*
 * Maps each EDIFACT segment type to a new converter instance for despatch advice import. The
 * converter fills a Dadk header or a Dadp position. DesAdvWandlerBasis calls Erzeuge once per
 * segment and turns any exception into an error entry. Types None and unlisted types return null,
 * so the caller skips conversion for that segment.
 */
using System;
using ElvoNex;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public class DesAdvSegmentWandlerFabrik : ISegmentWandlerFabrik<Dadk, Dadp>
    {
        private ISegmentWandlerBasis<Dadk, Dadp> _Wandler;

        public ISegmentWandlerBasis<Dadk, Dadp> Erzeuge(ServerParameter serverParameter, Segment segment)
        {
            // The field is reset on every call so that a converter from the previous segment is
            // never returned for a None or unknown type.
            _Wandler = null;

            // Only the segment is checked. serverParameter is used only in the default branch, to
            // take the user id for the log entry.
            if (segment == null)
            {
                throw new ArgumentNullException("segment");
            }

            switch (segment.Typ)
            {
                case SegmentTyp.BGM:
                    _Wandler = new BgmWandler();
                    break;
                case SegmentTyp.CNT:
                    _Wandler = new CntWandler();
                    break;
                case SegmentTyp.DTM:
                    _Wandler = new DtmWandler();
                    break;
                case SegmentTyp.IMD:
                    _Wandler = new ImdWandler();
                    break;
                case SegmentTyp.MEA:
                    _Wandler = new MeaWandler();
                    break;
                case SegmentTyp.CPS:
                    _Wandler = new CpsWandler();
                    break;
                case SegmentTyp.PAC:
                    _Wandler = new PacWandler();
                    break;
                case SegmentTyp.PCI:
                    _Wandler = new PciWandler();
                    break;
                case SegmentTyp.GIN:
                    _Wandler = new GinWandler();
                    break;
                case SegmentTyp.LIN:
                    _Wandler = new LinWandler();
                    break;
                case SegmentTyp.NAD:
                    _Wandler = new NadWandler();
                    break;
                case SegmentTyp.PIA:
                    _Wandler = new PiaWandler();
                    break;
                case SegmentTyp.QTY:
                    _Wandler = new QtyWandler();
                    break;
                case SegmentTyp.QVR:
                    _Wandler = new QvrWandler();
                    break;
                case SegmentTyp.RFF:
                    _Wandler = new RffWandler();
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
                case SegmentTyp.UNT:
                    _Wandler = new UntWandler();
                    break;
                case SegmentTyp.UNZ:
                    _Wandler = new UnzWandler();
                    break;
                // None gives null without a log entry.
                case SegmentTyp.None:
                    break;

                // An unlisted type is logged as a warning under "Edifact" and gives null. The
                // caller still counts the segment but converts nothing.
                default:
                    LogSchreiber.SchreibeLogEintrag(LogLevel.WARN, "Neues Segment : " + segment.Typ, serverParameter.UserId, "Edifact");
                    break;
            }

            return _Wandler;
        }
    }
}
