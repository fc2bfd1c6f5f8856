/*
 * Email send step that holds FehlerObjekt, OrdersDatei and ServerParameter. It sends to one
 * recipient via an IMailAusMktoSender and returns the database-update step.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public interface IEdiOrdersEmailVersenden
    {
        FehlerObjekt FehlerObjekt { get; set; }
        IOrdersDatei OrdersDatei { get; set; }
        ServerParameter ServerParameter { get; set; }
        IEdiOrdersDatenbankAktualisierung UebertrageNachrichtZumEmailServer(ServerParameter serverParameter, int keyMkto, string empfaenger, IMailAusMktoSender mailAusMktoSender);
    }
}
