/*
 * Row model for table fili. fili_key_fili is key, sort value and identity, fili_kurz is the label,
 * and fili_ilnummer is the field FiliImplementation.HoleFuerIln matches.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class Fili : AbbildungBasis
    {
        public byte fili_mandant { get; set; }

        public int fili_key_fili { get; set; }

        public int fili_fili { get; set; }

        [StringLaenge(50)]
        public string fili_ilnummer { get; set; }

        [StringLaenge(50)]
        public string fili_kurz { get; set; }

        public override IComparable Kennzeichen => fili_key_fili;

        public override object Schluessel => fili_key_fili;

        public override string Bezeichnung => fili_kurz;

        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("fili_key_fili", fili_key_fili);
        }
    }
}
