/*
 * Call context passed to services as a data contract: Mandant as a byte (0 to 255), an editor
 * number, a user id and a language.
 */
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    [DataContract]
    public class ServerParameter
    {
        [DataMember]
        public byte Mandant { get; set; }

        [DataMember]
        public short Editor { get; set; }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public string Sprache { get; set; }
    }
}
