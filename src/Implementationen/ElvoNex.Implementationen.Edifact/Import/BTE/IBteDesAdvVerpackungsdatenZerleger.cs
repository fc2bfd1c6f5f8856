/*
 * CSV parser for BteDesAdvVerpackungsdaten records that reports problems through a read-only
 * FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public interface IBteDesAdvVerpackungsdatenZerleger : global::Implementationen.ICsvDateiZerleger<BteDesAdvVerpackungsdaten>
    {
        FehlerObjekt Fehler { get; }
    }
}
