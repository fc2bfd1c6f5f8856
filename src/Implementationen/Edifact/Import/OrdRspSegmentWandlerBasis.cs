/*
 * Closes SegmentWandlerBasis over Ordk and Ordp, adding nothing of its own.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public abstract class OrdRspSegmentWandlerBasis : SegmentWandlerBasis<Ordk, Ordp>
    {
        protected OrdRspSegmentWandlerBasis()
        {
        }
    }
}
