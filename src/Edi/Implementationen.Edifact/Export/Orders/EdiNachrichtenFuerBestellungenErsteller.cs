/*
 * Turns a list of order numbers into a message creator. It loads the positions through the
 * position service, groups them into one EdiBestellung per order number, and hands these orders to
 * the factory along with the server parameters.
 */
using System.Linq;
using GlobaleDefinitionen;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class EdiNachrichtenFuerBestellungenErsteller : IBestellungsdatenErmittler
    {
        private readonly IEdiBestellungPositionService _Service; 
        private readonly IEdiNachrichtenErstellerFabrik<EdiBestellung> _Fabrik;

        public EdiNachrichtenFuerBestellungenErsteller()
            : this(new EdiBestellungPositionImplementation(), new EdiNachrichtenErstellerFabrik<EdiBestellung>())
        {
        }

        public EdiNachrichtenFuerBestellungenErsteller(IEdiBestellungPositionService service, IEdiNachrichtenErstellerFabrik<EdiBestellung> fabrik)
        {
            _Service = service;
            _Fabrik = fabrik;
        }
        public IEdiNachrichtenErsteller ErmittleBestellungsdaten(ServerParameter parameter, List<int> bestellNummern)
        {
            var ediBestellungPositionen = _Service.LadeBestellungPositionen(parameter, bestellNummern);
            var ediBestellungen = _GruppierePositionenNachBestellnummer(ediBestellungPositionen);
            return _Fabrik.ErzeugeNachrichtenErsteller(parameter, ediBestellungen);
        }

        private static IEnumerable<EdiBestellung> _GruppierePositionenNachBestellnummer(IEnumerable<EdiBestellungPosition> ediBestellungPositionen)
        {
            // Positions with the same bkop_bestnr form one order, and the orders are sorted in
            // ascending order; for example, positions for orders 7, 3 and 7 give order 3, then
            // order 7 with two positions. The query runs lazily, so it runs each time Abbildungen
            // is enumerated, and every run creates new EdiBestellung objects.
            return ediBestellungPositionen
                .GroupBy(bestellungPosition => bestellungPosition.Bkop.bkop_bestnr)
                .OrderBy(positionenGruppiertNachBestellNummer => positionenGruppiertNachBestellNummer.Key)
                .Select(positionenGruppiertNachBestellNummer => new EdiBestellung { Positionen = new ObservableCollection<EdiBestellungPosition>(positionenGruppiertNachBestellNummer) });

        }
    }
}
