/*
 * Runs the table update steps for a sent orders file inside one database transaction and deletes
 * the local orders file when that fails. The caller first sets FehlerObjekt, OrdersDatei and
 * ServerParameter. If FehlerObjekt already holds an error, AktualisiereDatenbank skips all work
 * and passes that error on. Otherwise each step is given the transaction's data access and run in
 * list order, and the first failing step's error ends the loop.
 */
using System.Collections.Generic;
using System.IO;

using ElvoNex.Datenzugriff;

using GlobaleDefinitionen;

// ReSharper disable once CheckNamespace

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public class EdiOrdersDatenbankAktualisierung : IEdiOrdersDatenbankAktualisierungFuerNachrichtErsteller
    {
        private readonly IEnumerable<IOrdersTabellenAktualisierungsVorgang> _OrdersTabellenAktualisierungsVorgaenge;
        private readonly IDbSessionFactory                                  _SessionFactory;
        private readonly IDateiEntferner                                    _DateiEntferner;

        public FehlerObjekt FehlerObjekt { get; set; }

        public IOrdersDatei OrdersDatei { get; set; }

        public ServerParameter ServerParameter { get; set; }

        /// <summary>
        /// By default the steps run in the order Edex, Bkop, Bpag, Bpar.
        /// </summary>
        public EdiOrdersDatenbankAktualisierung()
            : this(
                new List<IOrdersTabellenAktualisierungsVorgang>()
                {
                    new EdexTabelleAktualisierungVorgang(), new BkopTabelleAktualisierungVorgang(),
                    new BpagTabelleAktualisierungVorgang(), new BparTabelleAktualisierungVorgang()
                },
                new DbSessionFactory(),
                new DateiEntferner())
        {}

        public EdiOrdersDatenbankAktualisierung(IEnumerable<IOrdersTabellenAktualisierungsVorgang> ordersTabellenAktualisierungsVorgaenge, IDbSessionFactory sessionFactory, IDateiEntferner dateiEntferner)
        {
            _OrdersTabellenAktualisierungsVorgaenge = ordersTabellenAktualisierungsVorgaenge;
            _SessionFactory                         = sessionFactory;
            _DateiEntferner                         = dateiEntferner;
        }

        public FehlerObjekt AktualisiereDatenbank()
        {
            // A null FehlerObjekt counts as no error, so the update runs. An earlier upload error
            // is returned unchanged and nothing is written.
            return FehlerObjekt == null || !FehlerObjekt.HatFehler() ? _AktualisiereDatenBank() : FehlerObjekt;
        }

        private FehlerObjekt _AktualisiereDatenBank()
        {
            FehlerObjekt ergebnisObjekt = _SessionFactory.CreateSession()
                                                         .FuehreInTransaktionAus(
                                                             dbZugriff =>
                                                             {
                                                                 foreach (IOrdersTabellenAktualisierungsVorgang aktualisierungsVorgang in _OrdersTabellenAktualisierungsVorgaenge)
                                                                 {
                                                                     // Each step receives the transaction's data access
                                                                     // through Initialisiere before Durchfuehren is
                                                                     // called on it.
                                                                     aktualisierungsVorgang.Initialisiere(dbZugriff);
                                                                     if (aktualisierungsVorgang.Durchfuehren(
                                                                                     ServerParameter,
                                                                                     OrdersDatei)
                                                                             == DurchFuehrungsErgebnis.Misslungen)
                                                                     {
                                                                         // Returning from the lambda ends the loop, so no
                                                                         // later step runs after a failure. The failing
                                                                         // step's own error is handed back as the lambda's
                                                                         // result.
                                                                         return aktualisierungsVorgang.Fehler();
                                                                     }
                                                                 }
                                                                 return new FehlerObjekt();
                                                             });
            // On error, the local orders file at the combined DateiPfad and DateiName is deleted
            // before the error is returned. On success the file is left where it is.
            if (ergebnisObjekt.HatFehler())
            {
                _LoescheEdiDatei(OrdersDatei.DateiPfad(), OrdersDatei.DateiName());
            }
            return ergebnisObjekt;
        }

        private void _LoescheEdiDatei(string dateiPfad, string dateiName)
        {
            string pfadZurOrdersDatei = Path.Combine(dateiPfad, dateiName);
            _DateiEntferner.Loesche(pfadZurOrdersDatei);
        }
    }
}
