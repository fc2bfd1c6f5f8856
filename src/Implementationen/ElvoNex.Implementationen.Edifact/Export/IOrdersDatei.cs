/*
 * Represents one outgoing orders file. Erstelle fills it from an EdiBestellung together with the
 * edex values, name and path. The getters expose order, supplier, format and message data, and
 * SchreibeElemente renders the file text.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
    public interface IOrdersDatei
    {
        int BestNr();
        short EdexLiefWdh();
        byte EdexWdh();
        string DateiName();
        string DateiPfad();
        int KeyLief();
        decimal EdexEdem();
        string EdexFormat();
        byte EdexFilialweise();
        IEnumerable<IOrdersNachricht> Nachrichten();
        string AuftragsNr();
        void Erstelle(ServerParameter parameter, EdiBestellung bestellung, short edexLiefWdh, byte edexWdh, string dateiName, string dateiPfad);
        string SchreibeElemente();
    }
}
