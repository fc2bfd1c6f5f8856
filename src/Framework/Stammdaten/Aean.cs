/*
 * Row model for table aean. The EAN alone serves as key, label and sort value. The identity built
 * by ErzeugeID also includes aean_key_agru, aean_key_aaus and aean_pos_ref, so two rows with the
 * same EAN remain distinct objects.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class Aean : AbbildungBasis
    {
        public byte aean_mandant { get; set; }

        [StringLaenge(50)]
        public string aean_ean13 { get; set; }

        public int? aean_key_lief { get; set; }

        public int aean_key_agru { get; set; }

        public byte aean_key_aaus { get; set; }

        public byte aean_pos_ref { get; set; }

        public override IComparable Kennzeichen => aean_ean13;

        public override object Schluessel => aean_ean13;

        public override string Bezeichnung => aean_ean13;

        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("aean_ean13", aean_ean13, "aean_key_agru", aean_key_agru, "aean_key_aaus", aean_key_aaus, "aean_pos_ref", aean_pos_ref);
        }
    }
}
