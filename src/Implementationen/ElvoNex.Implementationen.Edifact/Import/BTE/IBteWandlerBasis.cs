/*
 * Generic converter that takes a T read from a named file and returns a FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public interface IBteWandlerBasis<T>
    {
        FehlerObjekt Wandle(ServerParameter serverParameter, T bte, string dateiname);
    }
}
