/*
 * CSV parser for BteDesAdvKopf records that also exposes a read-only FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public interface IBteDesAdvKopfZerleger : global::Implementationen.ICsvDateiZerleger<BteDesAdvKopf>
    {
        FehlerObjekt Fehler { get; }
    }
}
