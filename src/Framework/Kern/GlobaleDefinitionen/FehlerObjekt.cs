/*
 * Collects error entries; any entry at all counts as an error, whatever its number, and entries
 * from other objects can be merged in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    [DataContract]
    public class FehlerObjekt
    {
        [DataMember]
        public List<Fehler> Fehlermeldungen { get; set; } = new List<Fehler>();

        /// <summary>
        /// Starts with no entries, which means success.
        /// </summary>
        public FehlerObjekt()
        {
        }

        /// <summary>
        /// Always adds one entry, even for a null or empty text, so HatFehler becomes true.
        /// </summary>
        public FehlerObjekt(string text) : this(text, null, FehlerNummer.Normal)
        {
        }

        /// <summary>
        /// The enum name becomes the message: EintragBereitsVorhanden yields the text
        /// "EintragBereitsVorhanden".
        /// </summary>
        public FehlerObjekt(FehlerNummer nummer) : this(nummer.ToString(), null, nummer)
        {
        }

        public FehlerObjekt(string text, string eigenschaft, FehlerNummer nummer)
        {
            Fehlermeldungen.Add(new Fehler { Fehlermeldung = text, Eigenschaft = eigenschaft, Fehlernummer = nummer });
        }

        public void Add(string text, string eigenschaft = null)
        {
            // Entries added this way keep Fehlernummer Normal, the zero default.
            Fehlermeldungen.Add(new Fehler { Fehlermeldung = text, Eigenschaft = eigenschaft });
        }

        public void Add(Fehler fehler)
        {
            Fehlermeldungen.Add(fehler);
        }

        public void AddRange(FehlerObjekt fehlerObjekt)
        {
            if (fehlerObjekt != null)
            {
                // The same Fehler instances are shared rather than copied; a null argument is
                // ignored.
                Fehlermeldungen.AddRange(fehlerObjekt.Fehlermeldungen);
            }
        }

        public bool HatFehler()
        {
            return Fehlermeldungen.Count > 0;
        }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, Fehlermeldungen.Select(f => f.Fehlermeldung));
        }
    }
}
