/*
 * Declares a segment contract that renders itself as a string element.
 */
using System.ServiceModel;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public interface ISegment
    {
        string SchreibeElement();
    }
}
