/*
 * Declares a factory whose Validiere takes server parameters and an EdiBestellung and returns an
 * IEdiOrdersNachrichtErsteller.
 */
using GlobaleDefinitionen;
using ElvoNex.Implementationen.Edifact.Export.Orders;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public interface IEdiOrdersNachrichtErstellerFabrik
    {
        IEdiOrdersNachrichtErsteller Validiere(ServerParameter parameter, EdiBestellung bestellung);
    }
}
