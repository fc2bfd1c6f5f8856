using System.IO;
using System.Text;

namespace Implementationen
{
    public class DateiBasisOperationen : IDateiBasisOperationen
    {
        public TextReader LeseDatei(string dateiname)
        {
            return new StreamReader(dateiname, Encoding.Default, true);
        }

        public byte[] LeseAlleBytes(string dateiname)
        {
            return File.ReadAllBytes(dateiname);
        }

        public void DateiVerschieben(string quelle, string ziel)
        {
            File.Move(quelle, ziel);
        }

        public void SchreibeStringInDatei(string dateiname, string inhalt, Encoding encoding)
        {
            File.WriteAllText(dateiname, inhalt, encoding);
        }
    }
}
