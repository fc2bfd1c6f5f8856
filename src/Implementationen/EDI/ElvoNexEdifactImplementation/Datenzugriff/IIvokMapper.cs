/*
 * Data mapper for Ivok adding bulk updates that take only server parameters, a status update for
 * one keyIvod and keyIvok pair, and a bool check on a rechnungsNr.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IIvokMapper : IDatenMapper<Ivok>
    {
        void AktualisiereLieferantendatenAusLieferantenstamm(ServerParameter serverParameter);
        void AktualisiereLieferantendatenAusArtikelstamm(ServerParameter serverParameter);
        void AktualisiereStatus(ServerParameter serverParameter);
        void AktualisiereStatusFuer(ServerParameter serverParameter, int keyIvod, short keyIvok, byte status);

        bool WurdeDieRechnungBereitsImportiert(ServerParameter parameter, string rechnungsNr);
    }
}
