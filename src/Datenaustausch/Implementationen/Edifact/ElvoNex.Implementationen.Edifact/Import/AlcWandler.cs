/*
 * Order-response segment converter whose reading step is empty, so it sets nothing.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public class AlcWandler : OrdRspSegmentWandlerBasis
    {
        protected override void _LiesDieWerteAusDemSegment()
        {
        }
    }
}
