/*
 * Row model for table lief. lief_key_lief is key, sort value and identity, lief_kurz is the label,
 * and lief_ilnummer is the field LiefImplementation matches against a GLN. lief_edi_abrufart and
 * lief_key_mkto_versand are nullable.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class Lief : AbbildungBasis
    {
        public byte lief_mandant { get; set; }

        public int lief_key_lief { get; set; }

        [StringLaenge(50)]
        public string lief_ilnummer { get; set; }

        [StringLaenge(50)]
        public string lief_kurz { get; set; }

        public byte? lief_edi_abrufart { get; set; }

        public int? lief_key_mkto_versand { get; set; }

        public override IComparable Kennzeichen => lief_key_lief;

        public override object Schluessel => lief_key_lief;

        public override string Bezeichnung => lief_kurz;

        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("lief_key_lief", lief_key_lief);
        }
    }
}
