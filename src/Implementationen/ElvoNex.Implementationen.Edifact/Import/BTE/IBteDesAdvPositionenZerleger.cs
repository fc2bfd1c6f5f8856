/*
 * CSV parser for BteDesAdvPosition records that exposes a read-only FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public interface IBteDesAdvPositionenZerleger : global::Implementationen.ICsvDateiZerleger<BteDesAdvPosition>
    {
        FehlerObjekt Fehler { get; }
    }
}
