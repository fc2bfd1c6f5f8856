/*
 * Result wrapper around a FehlerObjekt for service calls; success means there are no error
 * entries.
 */
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    [DataContract]
    public class Ergebnis
    {
        [DataMember]
        public FehlerObjekt Fehler { get; set; } = new FehlerObjekt();

        public static Ergebnis Erfolg()
        {
            return new Ergebnis();
        }

        public static Ergebnis Fehlschlag(string text)
        {
            return Fehlschlag(new FehlerObjekt(text));
        }

        public static Ergebnis Fehlschlag(FehlerObjekt fehler)
        {
            return new Ergebnis { Fehler = fehler };
        }

        /// <summary>
        /// A result whose Fehler was set to null also reads as successful.
        /// </summary>
        public bool Erfolgreich()
        {
            return Fehler == null || !Fehler.HatFehler();
        }

        public override string ToString()
        {
            // Returns the error messages one per line, or an empty string.
            return Fehler?.ToString() ?? string.Empty;
        }
    }
}
