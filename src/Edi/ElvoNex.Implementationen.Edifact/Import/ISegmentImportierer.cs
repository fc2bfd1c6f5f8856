/*
 * Reads a file and returns its segments as an untyped object array.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface ISegmentImportierer
    {
        object[] ImportiereSegmente(string dateiname);
    }
}
