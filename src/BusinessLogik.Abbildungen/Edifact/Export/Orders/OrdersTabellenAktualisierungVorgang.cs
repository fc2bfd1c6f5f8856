/*
 * Writes the result of an ORDERS export back to two tables through table-specific services. Each
 * Durchfuehren call takes the order number and file name from the IOrdersDatei, and for Bkop also
 * the job number, and hands them to the service. It then maps the returned error object to
 * Gelungen or Misslungen. The shared base holds the service and the last error object, and
 * Initialisiere only forwards the database access to the service.
 */
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Fabriken;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public abstract class OrdersTabelleAktualisierungVorgangBase<T1, T2> where T1 : IAbbildung
                                                                                  where T2 : IImplementation<T1>
    {
        protected T2 _Service;
        /// <summary>
        /// Starts as an empty error object, so Fehler() has a value before any Durchfuehren call;
        /// each Durchfuehren call replaces it with the service's result.
        /// </summary>
        protected FehlerObjekt _Fehler = new FehlerObjekt();

        protected OrdersTabelleAktualisierungVorgangBase(T2 service)
        {
            _Service = service;
        }

        public FehlerObjekt Fehler()
        {
            return _Fehler;
        }

        public void Initialisiere(IDbZugriff dbZugriff)
        {
            _Service.InitialisiereImplementation(dbZugriff);
        }
    }

    public class BkopTabelleAktualisierungVorgang :
        OrdersTabelleAktualisierungVorgangBase<Bkop, IBkopService>,
        IOrdersTabellenAktualisierungsVorgang
    {
        /// <summary>
        /// The parameterless constructor takes the service from the factory; the other constructor
        /// lets a caller inject one.
        /// </summary>
        public BkopTabelleAktualisierungVorgang() : this(ArtikelverwaltungFabrik.Invoke().Erzeuge<IBkopService>())
        {
        }

        public BkopTabelleAktualisierungVorgang(IBkopService service) : base(service)
        {
        }

        public DurchFuehrungsErgebnis Durchfuehren(ServerParameter parameter, IOrdersDatei ordersDatei)
        {
            // Unlike the Bpag variant, the job number from the file is passed on as well.
            _Fehler = _Service.AktualisiereEdiDateiInfos(parameter, ordersDatei.BestNr(), ordersDatei.DateiName(), 
                                                        ordersDatei.AuftragsNr());
            // Any error in the returned object, not only a thrown exception, makes the step
            // Misslungen; callers can read the details through Fehler().
            return (!_Fehler.HatFehler()) ? DurchFuehrungsErgebnis.Gelungen : DurchFuehrungsErgebnis.Misslungen;
        }
    }

    public class BpagTabelleAktualisierungVorgang :
        OrdersTabelleAktualisierungVorgangBase<Bpag, IBpagService>,
        IOrdersTabellenAktualisierungsVorgang
    {
        public BpagTabelleAktualisierungVorgang() : this(ArtikelverwaltungFabrik.Invoke().Erzeuge<IBpagService>())
        {
        }

        public BpagTabelleAktualisierungVorgang(IBpagService service) : base(service)
        {
        }

        public DurchFuehrungsErgebnis Durchfuehren(ServerParameter parameter, IOrdersDatei ordersDatei)
        {
            _Fehler = _Service.AktualisiereEdiDateiInfos(parameter, ordersDatei.BestNr(), ordersDatei.DateiName());
            return (!_Fehler.HatFehler()) ? DurchFuehrungsErgebnis.Gelungen : DurchFuehrungsErgebnis.Misslungen;
        }
    }
}
