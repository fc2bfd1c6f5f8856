/*
 * Contract for building a file name from server parameters, mandant, lieferant and a file number.
 */
using ElvoNex.GlobaleDefinitionen.Edi;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    public interface IDateinamenErsteller
    {
        string Erstelle(ServerParameter parameter, string mandant, string lieferant, int dateiNr);
    }
}
