/*
 * Generic WCF contract for storing and querying imported messages of type T1. It can save one
 * message or a list, fetch by filter criteria, or save inside a caller's transaction through the
 * passed IDbZugriff. InitialisiereImplementation has no OperationContract attribute, so it is not
 * a service operation.
 */
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;

namespace ElvoNex.Implementationen.Edifact.Import
{
    [ServiceContract]
    public interface INachrichtenImportImplementation<T1>
    {
        void InitialisiereImplementation(IDbZugriff dbZugriff);

        [OperationContract]
        FehlerObjekt Speichere(ServerParameter parameter, T1 element);

        [OperationContract]
        FehlerObjekt SpeichereInBestehenderTransaktion(ServerParameter parameter, T1 nachricht, IDbZugriff dbZugriff);

        [OperationContract]
        ObservableCollection<T1> HoleAlleFuerFilter(ServerParameter parameter, IList<Filterkriterium> filterkriterien);

        [OperationContract]
        FehlerObjekt SpeichereListe(ServerParameter parameter, IList<T1> elemente);
    }
}
