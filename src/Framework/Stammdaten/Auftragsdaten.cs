/*
 * Bundles a Bkop head with its Bpar and Bpag rows, the splitting flag taken from lein, and the
 * supplier's order number.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class Auftragsdaten
    {
        public Bkop Kopf { get; set; }

        public IList<Bpar> Positionen { get; set; }

        public IList<Bpag> Groessen { get; set; }

        public bool IstAuftragsSplitting { get; set; }

        public string LieferantenAuftragsNr { get; set; }
    }
}
