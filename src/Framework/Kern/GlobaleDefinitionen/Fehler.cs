/*
 * One error entry: the message, the affected property name if any, and an error number; ToString
 * returns only the message.
 */
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    [DataContract]
    public class Fehler
    {
        [DataMember]
        public string Fehlermeldung { get; set; }

        [DataMember]
        public string Eigenschaft { get; set; }

        [DataMember]
        public FehlerNummer Fehlernummer { get; set; }

        public override string ToString()
        {
            return Fehlermeldung;
        }
    }
}
