/*
 * Returns the segment converter for a given segment and server parameters.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface ISegmentWandlerFabrik<T1, T2>
    {
        ISegmentWandlerBasis<T1, T2> Erzeuge(ServerParameter serverParameter, Segment segment);
    }
}
