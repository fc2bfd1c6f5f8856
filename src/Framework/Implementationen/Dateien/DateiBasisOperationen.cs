/*
 * Thin wrappers over System.IO for reading, moving and writing files; a move never overwrites,
 * because it first picks a numbered free target name.
 */
using System.IO;
using System.Text;

namespace Implementationen
{
    public class DateiBasisOperationen : IDateiBasisOperationen
    {
        public TextReader LeseDatei(string dateiname)
        {
            // Encoding.Default is only the fallback, since a byte order mark overrides it; the
            // caller disposes the reader.
            return new StreamReader(dateiname, Encoding.Default, true);
        }

        public byte[] LeseAlleBytes(string dateiname)
        {
            return File.ReadAllBytes(dateiname);
        }

        public void DateiVerschieben(string quelle, string ziel)
        {
            // File.Move throws when the target exists, so the target is first swapped for a free
            // name.
            File.Move(quelle, FreierDateiname(ziel));
        }

        // a name that is already taken gets a number before its extension: LIEFERUNG.des, LIEFERUNG_1.des, ...
        public static string FreierDateiname(string dateiname)
        {
            var freierName = dateiname;
            for (var nummer = 1; File.Exists(freierName); nummer++)
            {
                // Each candidate is built from the original name, so suffixes never stack: the
                // result is LIEFERUNG_2.des, not LIEFERUNG_1_2.des.
                freierName = Path.Combine(Path.GetDirectoryName(dateiname) ?? string.Empty,
                    Path.GetFileNameWithoutExtension(dateiname) + "_" + nummer + Path.GetExtension(dateiname));
            }
            return freierName;
        }

        public void SchreibeStringInDatei(string dateiname, string inhalt, Encoding encoding)
        {
            File.WriteAllText(dateiname, inhalt, encoding);
        }
    }
}
