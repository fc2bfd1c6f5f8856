/*
 * Copies the value at the configured document-code position into the header's ordk_dokumentencode
 * and records that field name, without checking KopfWirdGewandelt.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public class BgmWandler : OrdRspSegmentWandlerBasis
    {
        protected override void _LiesDieWerteAusDemSegment()
        {
            _Kopf.ordk_dokumentencode   = _Segment.ErmittleWert(_SegmentPositionen.BgmDokumentenCode.Gruppe,
                                                                _SegmentPositionen.BgmDokumentenCode.Element);
            _EdifactDaten.Tabellenfeld  = "ordk_dokumentencode";
        }
    }
}
