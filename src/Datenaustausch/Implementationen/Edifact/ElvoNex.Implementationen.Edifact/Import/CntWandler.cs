/*
 * Order-response segment converter whose reading step is empty, so it sets nothing.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public class CntWandler : OrdRspSegmentWandlerBasis
    {
        protected override void _LiesDieWerteAusDemSegment()
        {
        }
    }
}
