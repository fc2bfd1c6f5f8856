/*
 * Opens a named file as a TextReader in the given encoding, so the import source can be swapped.
 */
using System.IO;
using System.Text;

namespace Implementationen.EDI
{
    public interface IImportStreamBereitsteller
    {
        TextReader OeffneDatei(string dateiname, Encoding encoding);
    }
}
