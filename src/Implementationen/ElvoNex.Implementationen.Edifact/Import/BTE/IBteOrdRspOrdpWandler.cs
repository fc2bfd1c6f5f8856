/*
 * Converts BteOrdRspPosition entries into Ordp records tied to the given ordkKeyOrdk.
 */
using GlobaleDefinitionen;
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public interface IBteOrdRspOrdpWandler
    {
        IList<Ordp> Wandle(ServerParameter serverParameter, int ordkKeyOrdk, IList<BteOrdRspPosition> positionen);
    }
}
