/*
 * Picks a file's encoding from its bytes. A recognised byte order mark decides first. Otherwise
 * the whole content is test-decoded as strict UTF-8, and if that fails Windows-1252 is returned.
 */
using System.IO;
using System.Linq;
using System.Text;

namespace ElvoNex.Tools
{
    public class TextFileEncodingDetector : ITextFileEncodingDetector
    {
        public Encoding GetTextEncoding(string dateiname)
        {
            // The whole file is read into memory, and both the mark check and the UTF-8 test use
            // this array.
            var bytes = File.ReadAllBytes(dateiname);
            var mitBom = _ErmittleBomEncoding(bytes);
            if (mitBom != null)
            {
                return mitBom;
            }
            try
            {
                // The second argument makes invalid byte sequences throw instead of being
                // replaced. The decoded string is discarded; only success or failure matters.
                new UTF8Encoding(false, true).GetString(bytes);
                return new UTF8Encoding(false);
            }
            catch (DecoderFallbackException)
            {
                return Encoding.GetEncoding(1252);
            }
        }

        private static Encoding _ErmittleBomEncoding(byte[] bytes)
        {
            // UTF-32 little-endian is tested before UTF-16 little-endian because its mark FF FE 00
            // 00 begins with the UTF-16 LE mark FF FE. The other order would report UTF-32 LE
            // files as UTF-16.
            var kandidaten = new Encoding[]
            {
                new UTF32Encoding(false, true), new UTF32Encoding(true, true), new UTF8Encoding(true),
                new UnicodeEncoding(false, true), new UnicodeEncoding(true, true)
            };
            return kandidaten.FirstOrDefault(e => _BeginntMit(bytes, e.GetPreamble()));
        }

        private static bool _BeginntMit(byte[] bytes, byte[] praeambel)
        {
            // A file shorter than the mark cannot match it. Each candidate here is built to emit a
            // mark, so no empty preamble matches everything.
            return bytes.Length >= praeambel.Length && praeambel.Select((b, i) => bytes[i] == b).All(x => x);
        }
    }
}
