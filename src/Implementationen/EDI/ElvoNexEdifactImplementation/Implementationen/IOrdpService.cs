/*
 * WCF service contract over Ordp whose four members are marked OperationContract and share their
 * signatures with IOrdpMapper: a filtered load with article data, and status setters for one Ordp,
 * for a list of keys under one keyOrdk with one new status, or for a whole Ordk.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    [ServiceContract]
    public interface IOrdpService : IImplementation<Ordp>
    {
        [OperationContract]
        ObservableCollection<Ordp> HoleAlleFuerFilterMitArtikeldaten(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien);

        [OperationContract]
        FehlerObjekt SetzeStatus(ServerParameter serverParameter, Ordp ordp);

        [OperationContract]
        FehlerObjekt SetzeStatusFuerListe(ServerParameter serverParameter, int keyOrdk, IList<int> listeKeyOrdp, byte neuerStatus);

        [OperationContract]
        FehlerObjekt SetzeStatusFuerAlle(ServerParameter serverParameter, Ordk ordk);
    }
}
