/*
 * Handles a UNS segment without reading any values from it.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public class UnsWandler : OrdRspSegmentWandlerBasis 
    {
        protected override void _LiesDieWerteAusDemSegment()
        {
        }
    }
}
