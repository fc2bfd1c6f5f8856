/*
 * Declares the DCC and ECC envelope kinds and two message views. IOrdersNachricht exposes the ids
 * and Fili data of one message. IEdiOrdersNachricht builds a message from an EdiBestellung and a
 * path, and returns its content, file name and OrdersDatei.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public enum UmschlagTypen
    {
        OrdUmschlagDcc,
        OrdUmschlagEcc
    }

    public interface IOrdersNachricht
    {
        string DateiId();
        string NachrichtId();
        int KeyFili();
        string FiliIlNummer();
    }

    public interface IEdiOrdersNachricht
    {
        FehlerObjekt ErstelleNachricht(ServerParameter parameter, EdiBestellung bestellung, short edexLiefWdh, byte edexWdh, string dateiPfad);
        string NachrichtInhalt();
        string DateiName();
        IOrdersDatei OrdersDatei();
    }
}
