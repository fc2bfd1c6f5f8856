/*
 * Service contract for Bpag that returns a FehlerObjekt from setting the EDI file name.
 */
namespace GlobaleDefinitionen
{
    public interface IBpagService : IImplementation<Bpag>
    {
        FehlerObjekt AktualisiereEdiDateiInfos(ServerParameter parameter, int bestNr, string dateiName);
    }
}
