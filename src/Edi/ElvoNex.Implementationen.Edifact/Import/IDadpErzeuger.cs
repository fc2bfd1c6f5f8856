/*
 * Builds one Dadp position from a LIN segment, its PAC segment and the HDR segment.
 */
using ElvoNex.Implementationen.Edifact.Import.Segmente.DesAdv.Fun;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface IDadpErzeuger
    {
        Dadp Erzeuge(ServerParameter parameter, LinSegment linSegment, PacSegment pacSegment, HdrSegment hdrSegment);
    }
}
