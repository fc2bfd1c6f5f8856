/*
 * Contract deleting a file by path and returning problems in a FehlerObjekt.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public interface IDateiEntferner
    {
        FehlerObjekt Loesche(string datei);    
    }
}
