/*
 * Mapper contract for Bpar that adds setting the EDI file name for one BestNr.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IBparMapper : IDatenMapper<Bpar>
    {
        void AktualisiereEdiDateiInfos(ServerParameter parameter, int bestNr, string dateiName);
    }
}
