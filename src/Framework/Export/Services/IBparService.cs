/*
 * Service contract for Bpar that returns a FehlerObjekt from setting the EDI file name.
 */
namespace GlobaleDefinitionen
{
    public interface IBparService : IImplementation<Bpar>
    {
        FehlerObjekt AktualisiereEdiDateiInfos(ServerParameter parameter, int bestNr, string dateiName);
    }
}
