/*
 * Generic Ergebnis that adds a serialised payload Inhalt of type T.
 */
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    [DataContract]
    public class Ergebnis<T> : Ergebnis
    {
        [DataMember]
        public T Inhalt { get; set; }
    }
}
