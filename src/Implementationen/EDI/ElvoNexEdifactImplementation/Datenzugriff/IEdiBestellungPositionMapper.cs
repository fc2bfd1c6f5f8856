/*
 * Data mapper for EdiBestellungPosition with two loaders, each taking server parameters and order
 * numbers and returning an ObservableCollection; LadeBestellungPositionenFuerSortimentEan is the
 * second variant with the same inputs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public interface IEdiBestellungPositionMapper : IDatenMapper<EdiBestellungPosition>
    {
        ObservableCollection<EdiBestellungPosition> LadeBestellungPositionen(ServerParameter parameter, IList<int> bestellNummern);
        ObservableCollection<EdiBestellungPosition> LadeBestellungPositionenFuerSortimentEan(ServerParameter serverParameter, IList<int> bestellNummern);
    }
}
