/*
 * Tag strings ENV, HDR, PAC, LIN and CNT that identify the segment kinds in DESADV files of this
 * format.
 */
namespace ElvoNex.Implementationen.Edifact.Import.Segmente.DesAdv.Fun
{
    public static class SegmentId
    {
        public const string Env = "ENV";
        public const string Hdr = "HDR";
        public const string Pac = "PAC";
        public const string Lin = "LIN";
        public const string Cnt = "CNT";
    }
}
