/*
 * Pairs an Ordk head with its list of Ordp positions; both properties are marked as DataMember.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    public class OrdRsp
    {
        [DataMember]
        public Ordk Kopf { get; set; }
        [DataMember]
        public IList<Ordp> Positionen { get; set; }
    }
}
