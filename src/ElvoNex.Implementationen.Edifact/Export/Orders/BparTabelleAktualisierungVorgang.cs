/*
 * Records, through the Bpar service, the EDI file name against the order number of an outgoing
 * orders file. It is one of the table update steps that run inside a database transaction, and a
 * service error makes the step report failure.
 */
using GlobaleDefinitionen;
using GlobaleDefinitionen.Fabriken;

// ReSharper disable once CheckNamespace

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public class BparTabelleAktualisierungVorgang : OrdersTabelleAktualisierungVorgangBase<Bpar, IBparService>,
                                                    IOrdersTabellenAktualisierungsVorgang
    {
        public BparTabelleAktualisierungVorgang()
            : this(ArtikelverwaltungFabrik.Invoke().Erzeuge<IBparService>())
        {}

        public BparTabelleAktualisierungVorgang(IBparService service)
            : base(service)
        {}

        public DurchFuehrungsErgebnis Durchfuehren(ServerParameter parameter, IOrdersDatei ordersDatei)
        {
            _Fehler = _Service.AktualisiereEdiDateiInfos(parameter, ordersDatei.BestNr(), ordersDatei.DateiName());
            // The error object stays in _Fehler, so the caller can fetch it after a Misslungen
            // result.
            return _Fehler.HatFehler() ? DurchFuehrungsErgebnis.Misslungen : DurchFuehrungsErgebnis.Gelungen;
        }
    }
}
