/*
 * Builds an Ordk from the ENV and KOP segments of an ORDRSP file and its file name.
 */
using ElvoNex.Implementationen.Edifact.Import.Segmente.Fun;
using ElvoNex.Implementationen.Edifact.Import.Segmente.OrdRsp.Fun;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface IOrdkErzeuger
    {
        Ordk Erzeuge(EnvSegment envSegment, KopSegment kopSegment, string dateiname);
    }
}
