/*
 * Contract producing an order number string from an EdiBestellung.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public interface IAuftragsnummerErsteller
    {
        string ErstelleAuftragsNr(EdiBestellung bestellung);
    }
}
