/*
 * CSV parser for BteOrdRspPosition records that exposes a read-only FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public interface IBteOrdRspPositionenZerleger : global::Implementationen.ICsvDateiZerleger<BteOrdRspPosition>
    {
        FehlerObjekt Fehler { get; }
    }
}
