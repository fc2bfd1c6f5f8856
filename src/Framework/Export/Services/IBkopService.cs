/*
 * Service contract for Bkop that returns a FehlerObjekt from the EDI file and order number update.
 */
namespace GlobaleDefinitionen
{
    public interface IBkopService : IImplementation<Bkop>
    {
        FehlerObjekt AktualisiereEdiDateiInfos(ServerParameter parameter, int bestNr, string dateiName, string auftragsNr);
    }
}
