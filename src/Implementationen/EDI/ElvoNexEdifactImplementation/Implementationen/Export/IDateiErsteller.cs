/*
 * Contract writing text content to a named file in a folder; the encoding is optional and defaults
 * to null.
 */
using System.Text;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public interface IDateiErsteller
    {
        FehlerObjekt ErstelleDatei(string pfad, string dateiName, string inhalt, Encoding encoding = null);
    }
}
