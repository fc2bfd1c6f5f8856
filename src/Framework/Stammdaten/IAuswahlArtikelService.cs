/*
 * Service contract for searching selectable articles and taking one over; it mirrors the two
 * mapper operations.
 */
namespace GlobaleDefinitionen
{
    public interface IAuswahlArtikelService
    {
        AuswahlArtikelListeAntwortNachricht GetArtikelAuswahlNachFilterUndSortierung(ServerParameter serverParameter, ArtikelListenSuchParameter parameter, string sortierung);

        FehlerObjekt UebernehmeArtikel(ServerParameter serverParameter, AuswahlArtikel artikel);
    }
}
