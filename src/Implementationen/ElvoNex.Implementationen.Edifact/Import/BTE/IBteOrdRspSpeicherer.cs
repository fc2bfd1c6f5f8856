/*
 * Saves a list of OrdRsp objects and reports the outcome as a FehlerObjekt.
 */
using GlobaleDefinitionen;
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public interface IBteOrdRspSpeicherer
    {
        FehlerObjekt Speichere(ServerParameter serverParameter, IList<OrdRsp> ordRsps);
    }
}
