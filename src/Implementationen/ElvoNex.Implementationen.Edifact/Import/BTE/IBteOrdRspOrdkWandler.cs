/*
 * Converts a BteOrdRsp header and a file name into an Ordk record.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public interface IBteOrdRspOrdkWandler
    {
        Ordk Wandle(ServerParameter serverParameter, BteOrdRsp kopfDaten, string dateiName);
    }
}
