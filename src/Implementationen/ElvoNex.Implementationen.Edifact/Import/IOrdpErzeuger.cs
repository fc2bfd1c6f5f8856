/*
 * Builds one Ordp position from a LIN segment and its KOP segment.
 */
using ElvoNex.Implementationen.Edifact.Import.Segmente.OrdRsp.Fun;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface IOrdpErzeuger
    {
        Ordp Erzeuge(ServerParameter serverParameter, LinSegment linSegment, KopSegment kopSegment);
    }
}
