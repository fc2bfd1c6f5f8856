/*
 * FTP send step that holds FehlerObjekt, OrdersDatei and ServerParameter. Uploading through an
 * IFtpUpload client returns the database-update step.
 */
using ElvoNex.FTP;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public interface IEdiOrdersFtpUpload
    {
        FehlerObjekt FehlerObjekt { get; set; }
        IOrdersDatei OrdersDatei { get; set; }
        ServerParameter ServerParameter { get; set; }
        IEdiOrdersDatenbankAktualisierung UebertrageNachrichtZumFtpServer(IFtpUpload ftpClient);
    }
}
