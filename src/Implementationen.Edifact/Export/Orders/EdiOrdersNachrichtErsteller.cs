/*
 * Turns one order into an ORDERS message file and returns an FTP upload or e-mail object that
 * carries the result. If validation failed, it stops with those errors. Otherwise it builds the
 * message and, only on success, writes its content to a file under the given path. The FTP path
 * gets repetition counters from the Edex service and writes UTF-8, while the e-mail path uses
 * fixed counters of 1 and Encoding.Default.
 */
using System.Text;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Fabriken;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    /// <summary>
    /// Ersteller, Verschickter, Uploader, Übertrager und Versender für ORDERS
    /// </summary>
    public class EdiOrdersNachrichtErsteller : IEdiOrdersNachrichtErsteller
    {
        readonly ServerParameter _Parameter;
        readonly string _Pfad;
        readonly FehlerObjekt _Validierung;
        readonly EdiBestellung _Bestellung;
        readonly IEdiOrdersNachricht _OrdersNachricht;
        readonly IDateiErsteller _DateiErsteller;
        readonly IEdexService _EdexImplementation;
        readonly IEdiOrdersFtpUpload _FtpUpload;
        readonly IEdiOrdersEmailVersenden _EmailVersenden;

        public EdiOrdersNachrichtErsteller(ServerParameter parameter, string pfad, FehlerObjekt validierung, EdiBestellung bestellung)
            : this(parameter,
                   pfad,
                   validierung,
                   bestellung,
                   EdifactFabrik.Invoke().Erzeuge<IEdiOrdersNachricht>(bestellung.EdiAbrufartIstFtp() ? bestellung.EdexFormat() : "BTE"),
                   EdifactFabrik.Invoke().Erzeuge<IDateiErsteller>(),
                   EdiFabrik.Invoke().Erzeuge<IEdexService>(),
                   EdifactFabrik.Invoke().Erzeuge<IEdiOrdersFtpUpload>(),
                   EdifactFabrik.Invoke().Erzeuge<IEdiOrdersEmailVersenden>())
        {
        }

        public EdiOrdersNachrichtErsteller(ServerParameter parameter,
                                           string pfad,
                                           FehlerObjekt validierung,
                                           EdiBestellung bestellung,
                                           IEdiOrdersNachricht ordersNachricht,
                                           IDateiErsteller dateiErsteller,
                                           IEdexService edexImplementation,
                                           IEdiOrdersFtpUpload ftpUpload,
                                           IEdiOrdersEmailVersenden emailVersenden)
        {
            _Parameter = parameter;
            _Pfad = pfad;
            _Validierung = validierung;
            _Bestellung = bestellung;
            _OrdersNachricht = ordersNachricht;
            _DateiErsteller = dateiErsteller;
            _EdexImplementation = edexImplementation;
            _FtpUpload = ftpUpload;
            _EmailVersenden = emailVersenden;
        }

        public IEdiOrdersFtpUpload ErstelleEdiNachricht()
        {
            // With validation errors nothing is built, and the validation object itself becomes
            // the result.
            if (_Validierung.HatFehler())
            {
                _FtpUpload.FehlerObjekt = _Validierung;
                return _FtpUpload;
            }

            _FtpUpload.FehlerObjekt = _ErstelleEdiNachricht();
            // File and server parameters are set even when building failed, so receivers must
            // check FehlerObjekt first.
            _FtpUpload.OrdersDatei = _OrdersNachricht.OrdersDatei();
            _FtpUpload.ServerParameter = _Parameter;
            return _FtpUpload;
        }

        FehlerObjekt _ErstelleEdiNachricht()
        {
            FehlerObjekt ergebnis = _ErstelleNachrichtFuerBestellung(); //Ordersnachricht erstellen
            // The file is written only after a successful build, since its name and content are
            // read from the message after ErstelleNachricht.
            if (!ergebnis.HatFehler())
            {
                //OrdersDatei erstellen   
                return _ErstelleDateiFuerBestellung(); ;
            }

            return ergebnis;
        }

        FehlerObjekt _ErstelleNachrichtFuerBestellung()
        {
            // The Edex service supplies the next repetition numbers for this order number and
            // supplier key, and edex_lief_wdh and edex_wdh are passed on in that order.
            Edex naechsteWiederholungen = _ErmittleNaechsteWiederholungen();
            return _OrdersNachricht.ErstelleNachricht(_Parameter, _Bestellung, naechsteWiederholungen.edex_lief_wdh, naechsteWiederholungen.edex_wdh, _Pfad);
        }

        FehlerObjekt _ErstelleDateiFuerBestellung()
        {
            return _DateiErsteller.ErstelleDatei(_Pfad, _OrdersNachricht.DateiName(), _OrdersNachricht.NachrichtInhalt());
        }

        Edex _ErmittleNaechsteWiederholungen()
        {
            return _EdexImplementation.ErmittleNaechsteWiederholungen(_Parameter, _Bestellung.BestNr(), _Bestellung.KeyLief());
        }

        /// <summary>
        /// Parameter für Nachrichtenversand über E-Mail
        /// </summary>
        public IEdiOrdersEmailVersenden ErstelleEdiEmailNachricht()
        {
            if (_Validierung.HatFehler())
            {
                _EmailVersenden.FehlerObjekt = _Validierung;
                return _EmailVersenden;
            }

            _EmailVersenden.FehlerObjekt = _ErstelleEdiEmailNachricht();
            _EmailVersenden.OrdersDatei = _OrdersNachricht.OrdersDatei();
            _EmailVersenden.ServerParameter = _Parameter;
            return _EmailVersenden;
        }

        FehlerObjekt _ErstelleEdiEmailNachricht()
        {
            // The e-mail variant always passes 1 for both repetition numbers and does not consult
            // the Edex service.
            FehlerObjekt ergebnis = _OrdersNachricht.ErstelleNachricht(_Parameter, _Bestellung, 1, 1, _Pfad);
            if (!ergebnis.HatFehler())
            {
                //OrdersDatei erstellen
                return _ErstelleDateiFuerBteBestellung();
            }

            return ergebnis;
        }

        FehlerObjekt _ErstelleDateiFuerBteBestellung()
        {
            // Unlike the FTP path, this file is written with Encoding.Default instead of the UTF-8
            // fallback.
            return _DateiErsteller.ErstelleDatei(_Pfad,
                                                 _OrdersNachricht.DateiName(),
                                                 _OrdersNachricht.NachrichtInhalt(),
                                                 Encoding.Default);
        }
    }
}
