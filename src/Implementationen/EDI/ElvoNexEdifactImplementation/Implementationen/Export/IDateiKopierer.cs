/*
 * Contract copying a file from quelle to ziel and reporting errors through a FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public interface IDateiKopierer
    {
        FehlerObjekt Kopiere(string quelle, string ziel);    
    }
}
