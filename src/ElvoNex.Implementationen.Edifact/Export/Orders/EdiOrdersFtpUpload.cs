/*
 * Uploads a built orders file to an FTP server, then hands the outcome to the database update that
 * follows. If the upload fails, the local file is deleted; if it succeeds, the file is copied into
 * a Gesendet subfolder of its directory. UebertrageNachrichtZumFtpServer expects FehlerObjekt,
 * OrdersDatei and ServerParameter to be set first. It returns the database updater with the
 * outcome stored on it, so the calls can be chained.
 */
using System.IO;

using ElvoNex.FTP;

using GlobaleDefinitionen;
using GlobaleDefinitionen.Fabriken;

// ReSharper disable once CheckNamespace

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public class EdiOrdersFtpUpload : IEdiOrdersFtpUpload
    {
        private readonly IEdiOrdersDatenbankAktualisierungFuerNachrichtErsteller _OrdersDatenbankAktualisierung;
        private readonly IDateiKopierer _DateiKopierer;
        private readonly IDateiEntferner _DateiEntferner;

        public FehlerObjekt FehlerObjekt { get; set; }

        public IOrdersDatei OrdersDatei { get; set; }

        public ServerParameter ServerParameter { get; set; }

        public EdiOrdersFtpUpload()
            : this(
                new EdiOrdersDatenbankAktualisierung(),
                EdifactFabrik.Invoke().Erzeuge<IDateiKopierer>(),
                new DateiEntferner())
        {}

        public EdiOrdersFtpUpload(
            IEdiOrdersDatenbankAktualisierungFuerNachrichtErsteller ordersDatenbankAktualisierung,
            IDateiKopierer dateiKopierer, IDateiEntferner dateiEntferner)
        {
            _OrdersDatenbankAktualisierung = ordersDatenbankAktualisierung;
            _DateiKopierer                 = dateiKopierer;
            _DateiEntferner                = dateiEntferner;
        }

        public IEdiOrdersDatenbankAktualisierung UebertrageNachrichtZumFtpServer(IFtpUpload ftpClient)
        {
            // An earlier error skips the upload and is only forwarded. OrdersDatei and
            // ServerParameter are then not copied to the updater, whose AktualisiereDatenbank
            // returns that error at once without using them.
            if (FehlerObjekt.HatFehler())
            {
                _OrdersDatenbankAktualisierung.FehlerObjekt = FehlerObjekt;
            }
            else
            {
                _OrdersDatenbankAktualisierung.FehlerObjekt = _UebertrageNachrichtZumFtpServer(ftpClient);
                _OrdersDatenbankAktualisierung.OrdersDatei = OrdersDatei;
                _OrdersDatenbankAktualisierung.ServerParameter = ServerParameter;
            }
            return _OrdersDatenbankAktualisierung;
        }

        private FehlerObjekt _UebertrageNachrichtZumFtpServer(IFtpUpload ftpClient)
        {
            FehlerObjekt ergebnisObjekt = ftpClient.Upload(
                    OrdersDatei.AuftragsNr(),
                    OrdersDatei.DateiName(),
                    OrdersDatei.DateiPfad(),
                    OrdersDatei.EdexEdem(),
                    ServerParameter);
            // A failed upload removes the local orders file and returns the FTP error without
            // attempting the copy.
            if (ergebnisObjekt.HatFehler())
            {
                _LoescheOrdersDatei();
                return ergebnisObjekt;
            }
            return _VerschiebeOrdersDateiInGesendetOrdner();
        }

        private FehlerObjekt _VerschiebeOrdersDateiInGesendetOrdner()
        {
            string pfadZurOrdersDatei = Path.Combine(OrdersDatei.DateiPfad(), OrdersDatei.DateiName());
            // Example: DateiPfad C:\Edi and DateiName x.edi give C:\Edi\x.edi as the source and
            // C:\Edi\Gesendet\x.edi as the target. The copier's result, error or not, becomes the
            // upload result.
            string pfadImGesendetOrdner = Path.Combine(
                Path.Combine(OrdersDatei.DateiPfad(), "Gesendet"),
                OrdersDatei.DateiName());
            return _DateiKopierer.Kopiere(pfadZurOrdersDatei, pfadImGesendetOrdner);
        }

        private void _LoescheOrdersDatei()
        {
            string pfadZurOrdersDatei = Path.Combine(OrdersDatei.DateiPfad(), OrdersDatei.DateiName());
            _DateiEntferner.Loesche(pfadZurOrdersDatei);
        }
    }
}
