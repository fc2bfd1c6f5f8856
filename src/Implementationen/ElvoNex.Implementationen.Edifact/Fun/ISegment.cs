/*
 * Segment contract that reports its own identifier string through ErmittleId.
 */
namespace ElvoNex.Implementationen.Edifact.Fun
{
    public interface ISegment
    {
        string ErmittleId();
    }
}
