/*
 * Reads one value from the segment at its configured group and element. Only when the header is
 * being converted and that value is non-empty does it set ordk_kommissionsware to true and record
 * that field name in the shared EDIFACT data. Any non-empty text counts; the value itself is not
 * stored.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public class AliWandler : OrdRspSegmentWandlerBasis
    {
        private string _Kommissionsware;

        protected override void _LiesDieWerteAusDemSegment()
        {
            _Kommissionsware = _Segment.ErmittleWert(_SegmentPositionen.AliKommissionsware.Gruppe,
                                                     _SegmentPositionen.AliKommissionsware.Element);
            _TrageDieKommissionswareImKopfEin();
        }

        private void _TrageDieKommissionswareImKopfEin()
        {
            if (!_EdifactDaten.KopfWirdGewandelt || string.IsNullOrEmpty(_Kommissionsware))
            {
                return;
            }

            _Kopf.ordk_kommissionsware  = true;
            _EdifactDaten.Tabellenfeld  = "ordk_kommissionsware";
        }
    }
}
