/*
 * Holds one record whose identity spans seven columns, from mandant and bestnr through lfd_nr,
 * key_agru, key_aaus and pos_ref to key_fili, plus quantity, liefzeit, ek price and an optional
 * eing_menge.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class Bpag : AbbildungBasis
    {
        public byte bpag_mandant { get; set; }
        public int bpag_bestnr { get; set; }
        public short bpag_lfd_nr { get; set; }
        public int bpag_key_agru { get; set; }
        public byte bpag_key_aaus { get; set; }
        public byte bpag_pos_ref { get; set; }
        public int bpag_key_fili { get; set; }
        public int bpag_menge { get; set; }
        public DateTime bpag_liefzeit { get; set; }
        public decimal bpag_ek { get; set; }
        public int? bpag_eing_menge { get; set; }

        /// <summary>
        /// OffeneDispo is not part of the identity and is never set in this class, so it only holds
        /// whatever a caller assigns.
        /// </summary>
        public int OffeneDispo { get; set; }

        /// <summary>
        /// Kennzeichen returns bestnr alone, so several records differing only in the other
        /// identity columns share it.
        /// </summary>
        public override IComparable Kennzeichen
        {
            get { return bpag_bestnr; }
        }

        public override object Schluessel
        {
            get { return bpag_bestnr; }
        }

        public override string Bezeichnung
        {
            // No display text exists for this record, so Bezeichnung is always the empty string.
            get { return string.Empty; }
        }

        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("bpag_mandant", bpag_mandant, "bpag_bestnr", bpag_bestnr, "bpag_lfd_nr", bpag_lfd_nr, "bpag_key_agru", bpag_key_agru,
                             "bpag_key_aaus", bpag_key_aaus, "bpag_pos_ref", bpag_pos_ref, "bpag_key_fili", bpag_key_fili);
        }
    }
}
