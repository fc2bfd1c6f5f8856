/*
 * Sends a written orders file by mail. After a send, the file goes to a "Gesendet" subfolder, or
 * is deleted if sending failed. The resulting error object, the file and the server parameters go
 * into a database update object, which is returned for the next step. FehlerObjekt, OrdersDatei
 * and ServerParameter must be set before UebertrageNachrichtZumEmailServer is called.
 */
using System;
using System.Collections.Generic;
using GlobaleDefinitionen;
using Implementationen;
using GlobaleDefinitionen.Fabriken;
using System.IO;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public class EdiOrdersEmailVersenden : IEdiOrdersEmailVersenden
    {
        private readonly IEdiOrdersDatenbankAktualisierungFuerNachrichtErsteller _OrdersDatenbankAktualisierung;
        private readonly IDateiKopierer _DateiKopierer;
        private readonly IDateiEntferner _DateiEntferner;

        public FehlerObjekt FehlerObjekt { get; set; }
        public IOrdersDatei OrdersDatei { get; set; }
        public ServerParameter ServerParameter { get; set; }

        public EdiOrdersEmailVersenden()
            :this(new EdiOrdersDatenbankAktualisierung(), EdifactFabrik.Invoke().Erzeuge<IDateiKopierer>(), new DateiEntferner())
        {
        }

        public EdiOrdersEmailVersenden(IEdiOrdersDatenbankAktualisierungFuerNachrichtErsteller ordersDatenbankAktualisierung,
            IDateiKopierer dateiKopierer, IDateiEntferner dateiEntferner)
        {
            _OrdersDatenbankAktualisierung = ordersDatenbankAktualisierung;
            _DateiKopierer = dateiKopierer;
            _DateiEntferner = dateiEntferner;
        }

        public IEdiOrdersDatenbankAktualisierung UebertrageNachrichtZumEmailServer(ServerParameter serverParameter, int keyMkto, string empfaenger, IMailAusMktoSender mailAusMktoSender)
        {
            // An error from an earlier step is passed on unchanged, and no mail is sent.
            // FehlerObjekt must not be null here.
            if (FehlerObjekt.HatFehler())
            {
                _OrdersDatenbankAktualisierung.FehlerObjekt = FehlerObjekt;
                return _OrdersDatenbankAktualisierung;
            }
            _OrdersDatenbankAktualisierung.FehlerObjekt = _UebertrageNachricht(serverParameter, keyMkto, empfaenger, mailAusMktoSender);
            _OrdersDatenbankAktualisierung.OrdersDatei = OrdersDatei;
            // The ServerParameter property is passed on here, not the serverParameter argument
            // used for sending.
            _OrdersDatenbankAktualisierung.ServerParameter = ServerParameter;
            return _OrdersDatenbankAktualisierung;
        }

        private FehlerObjekt _UebertrageNachricht(ServerParameter serverParameter, int keyMkto, string empfaenger, IMailAusMktoSender mailAusMktoSender)
        {
            var mailDatenparameter = _ErstelleMailSendenParameterListe(empfaenger);
            var ergebnis = mailAusMktoSender.SendeMail(serverParameter, keyMkto, mailDatenparameter);
            // A failed send deletes the orders file and returns the sender's error, which the
            // database update object then receives.
            if (ergebnis.Fehler != null && ergebnis.Fehler.HatFehler())
            {
                _LoescheOrdersDatei();
                return ergebnis.Fehler;
            }
            // After a successful send, the result of copying into Gesendet becomes the error
            // object.
            return _VerschiebeOrdersDateiInGesendetOrdner();
        }

        private IList<string> _ErstelleDateiAnhaenger()
        {
            return new List<String> { Path.Combine(OrdersDatei.DateiPfad(), OrdersDatei.DateiName()) };
        }
       
        private FehlerObjekt _VerschiebeOrdersDateiInGesendetOrdner()
        {
            var sourceFilename = Path.Combine(OrdersDatei.DateiPfad(), OrdersDatei.DateiName());
            // The target keeps the file name inside a Gesendet subfolder of the file's own folder;
            // for example, folder Out and file A.EDI give Out\Gesendet\A.EDI.
            var destFilename = Path.Combine(Path.Combine(OrdersDatei.DateiPfad(),@"Gesendet"), OrdersDatei.DateiName());
            return _DateiKopierer.Kopiere(sourceFilename, destFilename);
        }

        private void _LoescheOrdersDatei()
        {
            var sourceFilename = Path.Combine(OrdersDatei.DateiPfad(), OrdersDatei.DateiName());
            _DateiEntferner.Loesche(sourceFilename);
        }

        private IList<MailSendenParameter> _ErstelleMailSendenParameterListe(string empfaenger)
        {
            // One mail parameter is built with the file name as title, the full file path as its
            // only attachment and a single recipient.
            var mailsendenParameter = new MailSendenParameter { Titel = OrdersDatei.DateiName(), 
                ListeAnhaenge = _ErstelleDateiAnhaenger()};
            mailsendenParameter.FuegeEmpfaengerHinzu(empfaenger);
            return new List<MailSendenParameter> {mailsendenParameter};
        }
    }
}
