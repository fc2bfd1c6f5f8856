/*
 * Mapper contract for the article selection. It offers a filtered and sorted query that returns an
 * observable collection, and a takeover of one chosen article that reports problems as
 * FehlerObjekt.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IAuswahlArtikelMapper : IDatenMapper<AuswahlArtikel>
    {
        ObservableCollection<AuswahlArtikel> HoleAlleFuerFilterUndSortierung(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien, string sortierung);

        FehlerObjekt UebernehmeArtikel(ServerParameter serverParameter, AuswahlArtikel artikel);
    }
}
