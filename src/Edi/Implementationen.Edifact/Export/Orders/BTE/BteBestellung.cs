/*
 * Holds the header, position and checksum record text of one BTE order.
 */
using GlobaleDefinitionen;
namespace ElvoNex.Implementationen.Edifact.Export.Orders.BTE
{
    public class BteBestellung
    {
        public string Kopfsatz;
        public string Positionssatz;
        public string Kontrollsummensatz;
    }
}
