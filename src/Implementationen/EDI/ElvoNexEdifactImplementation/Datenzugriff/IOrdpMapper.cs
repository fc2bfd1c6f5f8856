/*
 * Data mapper for Ordp adding a filtered load with article data and three status setters returning
 * FehlerObjekt: for one Ordp, for a list of keys under one keyOrdk, and for a whole Ordk.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IOrdpMapper : IDatenMapper<Ordp>
    {
        ObservableCollection<Ordp> HoleAlleFuerFilterMitArtikeldaten(ServerParameter parameter, IList<Filterkriterium> filterkriterien);

        FehlerObjekt SetzeStatus(ServerParameter serverParameter, Ordp ordp);

        FehlerObjekt SetzeStatusFuerListe(ServerParameter serverParameter, int keyOrdk, IList<int> listeKeyOrdp, byte neuerStatus);

        FehlerObjekt SetzeStatusFuerAlle(ServerParameter serverParameter, Ordk ordk);
    }
}
