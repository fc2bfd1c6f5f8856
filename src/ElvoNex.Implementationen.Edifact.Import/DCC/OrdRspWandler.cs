/*
 * Order-response converter for the DCC format. The parameterless constructor wires the standard
 * segment-converter factory and OrdRspImplementation, and both paths end by setting _Format to
 * "DCC" after the base setup.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.DCC
{
    public class OrdRspWandler : OrdRspWandlerBasis
    {
        public OrdRspWandler()
            : this(new OrdRspSegmentWandlerFabrik(), new OrdRspImplementation())
        {
        }

        public OrdRspWandler(
            ISegmentWandlerFabrik<Ordk, Ordp> segmentWandlerFabrik,
            IOrdRspService service)
            : base(segmentWandlerFabrik, service)
        {
            _Format = "DCC";
        }
    }
}
