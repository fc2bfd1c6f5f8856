/*
 * Data mapper for Dadp adding a filtered load with article data, two status setters that return
 * FehlerObjekt, and a lookup by Dadk key; the filtered load takes a List, where IOrdpMapper takes
 * an IList.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IDadpMapper : IDatenMapper<Dadp>
    {
        ObservableCollection<Dadp> HoleAlleFuerFilterMitArtikeldaten(ServerParameter parameter, List<Filterkriterium> filterkriterien);

        FehlerObjekt SetzeStatusFuerAlle(ServerParameter serverParameter, Dadk dadk);

        FehlerObjekt SetzeStatus(ServerParameter serverParameter, Dadp dadp);

        IList<Dadp> HoleAuftragsnummernFuerDesAdv(ServerParameter serverParameter, int keyDadk);
    }
}
