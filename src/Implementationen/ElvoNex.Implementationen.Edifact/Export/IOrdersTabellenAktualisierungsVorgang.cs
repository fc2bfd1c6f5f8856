/*
 * Declares an update run over the orders tables. Initialisiere takes database access, Durchfuehren
 * reports Gelungen or Misslungen for an orders file, and Fehler returns the details.
 */
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public enum DurchFuehrungsErgebnis
    {
        Gelungen,
        Misslungen
    }

    public interface IOrdersTabellenAktualisierungsVorgang
    {
        FehlerObjekt Fehler();
        DurchFuehrungsErgebnis Durchfuehren(ServerParameter parameter, IOrdersDatei ordersDatei);
        void Initialisiere(IDbZugriff dbZugriff);
    }
}
