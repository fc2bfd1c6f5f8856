/*
 * Tag strings ENV, KOP, LIN and CNT for ORDRSP files. The namespace tells this set apart from the
 * DESADV SegmentId.
 */
namespace ElvoNex.Implementationen.Edifact.Import.Segmente.OrdRsp.Fun
{
    public static class SegmentId
    {
        public const string Env = "ENV";
        public const string Kop = "KOP";
        public const string Lin = "LIN";
        public const string Cnt = "CNT";
    }
}
