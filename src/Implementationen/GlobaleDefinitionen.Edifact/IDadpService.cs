/*
 * WCF contract that extends IImplementation<Dadp>. It covers filtered queries that include article
 * data, a lookup of one position by keyDadk, keyAgru, keyAaus and posRef, and status setting for
 * one Dadp or for every position of a Dadk. It also returns the order numbers for a Dadk key.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;

namespace GlobaleDefinitionen
{
    [ServiceContract]
    public interface IDadpService : IImplementation<Dadp>
    {
        [OperationContract]
        ObservableCollection<Dadp> HoleAlleFuerFilterMitArtikeldaten(ServerParameter serverParameter, List<Filterkriterium> filterkriterien);

        [OperationContract]
        Dadp HoleDesAdvPositionFuerArtikelgroesse(ServerParameter serverParameter, int keyDadk, int keyAgru, byte keyAaus, byte posRef);

        [OperationContract]
        FehlerObjekt SetzeStatusFuerAlle(ServerParameter serverParameter, Dadk dadk);

        [OperationContract]
        FehlerObjekt SetzeStatus(ServerParameter serverParameter, Dadp dadp);

        [OperationContract]
        IList<Dadp> HoleAuftragsnummerFuerDesAdv(ServerParameter serverParameter, int keyDadk);
    }
}
