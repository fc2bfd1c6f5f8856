/*
 * Builds a Dadk record from the ENV and HDR segments of a DESADV file, together with server
 * parameters and the file name.
 */
using ElvoNex.Implementationen.Edifact.Import.Segmente.DesAdv.Fun;
using ElvoNex.Implementationen.Edifact.Import.Segmente.Fun;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface IDadkErzeuger
    {
        Dadk Erzeuge(ServerParameter parameter, EnvSegment envSegment, HdrSegment hdrSegment, string dateiname);
    }
}
