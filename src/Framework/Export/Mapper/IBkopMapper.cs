/*
 * Mapper contract for Bkop that adds the EDI file and order number update for one BestNr.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IBkopMapper : IDatenMapper<Bkop>
    {
        void AktualisiereEdiDateiInfos(ServerParameter parameter, int bestNr, string dateiName, string auftragsNr);
    }
}
