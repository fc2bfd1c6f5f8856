/*
 * WCF contract for saving and filtering T. InitialisiereImplementation has no OperationContract,
 * so it is not a service operation and only lets in-process callers bind a database access.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using ElvoNex.Datenzugriff;

namespace GlobaleDefinitionen
{
    [ServiceContract]
    public interface IImplementation<T>
    {
        void InitialisiereImplementation(IDbZugriff dbZugriff);

        [OperationContract]
        FehlerObjekt Speichere(ServerParameter parameter, T element);

        [OperationContract]
        FehlerObjekt SpeichereListe(ServerParameter parameter, IList<T> elemente);

        [OperationContract]
        ObservableCollection<T> HoleAlleFuerFilter(ServerParameter parameter, IList<Filterkriterium> filterkriterien);
    }
}
