/*
 * Generic parser that yields a T from a file and exposes errors in Fehler.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public interface IBteZerlegerBasis<T>
    {
        T Zerlege(string dateiname);
        FehlerObjekt Fehler { get; }
    }
}
