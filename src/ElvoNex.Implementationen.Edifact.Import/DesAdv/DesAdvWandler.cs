/*
 * Concrete despatch advice converter that wires in the default segment factory and
 * DesAdvImplementation for storage, and clears the "XXX" default format of the base class.
 */
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using ElvoNex.Implementationen.Edifact.Import;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public class DesAdvWandler : DesAdvWandlerBasis
    {
        public DesAdvWandler()
            : this(new DesAdvSegmentWandlerFabrik(), new DesAdvImplementation())
        {
        }

        public DesAdvWandler(
            ISegmentWandlerFabrik<Dadk, Dadp> segmentWandlerFabrik,
            IDesAdvService service)
            : base(segmentWandlerFabrik, service)
        {
            _Format = string.Empty;
        }
    }
}
