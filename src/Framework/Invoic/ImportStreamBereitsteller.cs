/*
 * Opens a file for reading in the given encoding, though a byte order mark overrides it; the
 * caller disposes the reader.
 */
using System.IO;
using System.Text;

namespace Implementationen.EDI
{
    public class ImportStreamBereitsteller : IImportStreamBereitsteller
    {
        public TextReader OeffneDatei(string dateiname, Encoding encoding)
        {
            return new StreamReader(dateiname, encoding);
        }
    }
}
