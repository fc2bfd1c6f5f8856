/*
 * File access contract for reading text or bytes, moving files and writing strings, so callers can
 * use an implementation other than DateiBasisOperationen.
 */
using System.IO;
using System.Text;

namespace Implementationen
{
    public interface IDateiBasisOperationen
    {
        TextReader LeseDatei(string dateiname);
        byte[] LeseAlleBytes(string dateiname);
        void DateiVerschieben(string quelle, string ziel);
        void SchreibeStringInDatei(string dateiname, string inhalt, Encoding encoding);
    }
}
