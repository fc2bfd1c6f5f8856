/*
 * Row model for table lein, identified by lein_key_lief and carrying the order splitting flag.
 * Bezeichnung is always empty.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class Lein : AbbildungBasis
    {
        public byte lein_mandant { get; set; }

        public int lein_key_lief { get; set; }

        public bool lein_auftragssplitting { get; set; }

        public override IComparable Kennzeichen => lein_key_lief;

        public override object Schluessel => lein_key_lief;

        public override string Bezeichnung => string.Empty;

        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("lein_key_lief", lein_key_lief);
        }
    }
}
