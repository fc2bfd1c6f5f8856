/*
 * Mapper contract for Bpag that adds setting the EDI file name for one BestNr.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IBpagMapper : IDatenMapper<Bpag>
    {
        void AktualisiereEdiDateiInfos(ServerParameter parameter, int bestNr, string dateiName);
    }
}
