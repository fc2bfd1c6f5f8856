/*
 * Abstraction for finding the text encoding of a file from its path.
 */
using System.Text;

namespace ElvoNex.Tools
{
    public interface ITextFileEncodingDetector
    {
        Encoding GetTextEncoding(string dateiname);
    }
}
