/*
 * Extends the database-update step with settable FehlerObjekt, OrdersDatei and ServerParameter,
 * the same state that the FTP and email steps carry.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public interface IEdiOrdersDatenbankAktualisierungFuerNachrichtErsteller : IEdiOrdersDatenbankAktualisierung
    {
        FehlerObjekt FehlerObjekt { get; set; }
        IOrdersDatei OrdersDatei { get; set; }
        ServerParameter ServerParameter { get; set; }
    }
}
