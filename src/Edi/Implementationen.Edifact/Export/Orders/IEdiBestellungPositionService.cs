/*
 * WCF contract with one operation that loads EDI order positions for the given server parameters
 * and order numbers as an observable collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    [ServiceContract]
    public interface IEdiBestellungPositionService
    {
        [OperationContract]
        ObservableCollection<EdiBestellungPosition> LadeBestellungPositionen(ServerParameter serverParameter, List<int> bestellNummern);
    }
}
