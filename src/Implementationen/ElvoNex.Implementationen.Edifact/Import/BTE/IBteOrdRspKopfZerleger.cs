/*
 * CSV parser for BteOrdRspKopf records that exposes a read-only FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public interface IBteOrdRspKopfZerleger : global::Implementationen.ICsvDateiZerleger<BteOrdRspKopf>
    {
        FehlerObjekt Fehler { get; }
    }
}
