/*
 * Returns an IEdifactWandler suited to the given segment list and file name.
 */
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface IEdifactWandlerFabrik
    {
        IEdifactWandler ErzeugeFuer(IList<Segment> segmente, string dateiname);
    }
}
