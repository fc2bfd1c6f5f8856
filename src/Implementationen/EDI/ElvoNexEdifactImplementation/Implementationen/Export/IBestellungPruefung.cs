/*
 * Contract validating an EdiBestellung and reporting problems through a FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public interface IBestellungPruefung
    {
        FehlerObjekt Validiere(ServerParameter parameter, EdiBestellung bestellung);
    }
}
