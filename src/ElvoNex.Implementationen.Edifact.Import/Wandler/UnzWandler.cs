/*
 * Handles a UNZ segment without reading any values from it.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public class UnzWandler : OrdRspSegmentWandlerBasis 
    {
        protected override void _LiesDieWerteAusDemSegment()
        {
        }
    }
}
