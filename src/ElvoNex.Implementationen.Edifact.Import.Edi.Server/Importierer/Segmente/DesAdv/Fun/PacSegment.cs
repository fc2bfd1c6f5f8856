/*
 * Describes a packaging record of a DESADV file: segment code, unit reference, package count,
 * package type and unit identity, read as comma-separated columns in declaration order.
 */
using ElvoNex.Implementationen.Edifact.Fun;
using FileHelpers;

namespace ElvoNex.Implementationen.Edifact.Import.Segmente.DesAdv.Fun
{
    [DelimitedRecord(",")]
    public class PacSegment: ISegment
    {
        [FieldQuoted]
        public string SegmentId;

        [FieldQuoted]
        public int UnitReference;

        [FieldTrim(TrimMode.Both)]
        public int? NumberofPackages;

        [FieldQuoted]
        public string PackageTyp;

        [FieldQuoted]
        public string UnitIdentity;

        public string ErmittleId()
        {
            return SegmentId;
        }
    }
}
