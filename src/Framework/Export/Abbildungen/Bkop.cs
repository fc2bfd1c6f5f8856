/*
 * Holds one record identified by mandant and bestnr, with an auftragsnr, two key values, an
 * auftrag_lief text and an optional date; the overrides give the base class its key, display text
 * and identity.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class Bkop : AbbildungBasis
    {
        public byte bkop_mandant { get; set; }
        public int bkop_bestnr { get; set; }
        public string bkop_auftragsnr { get; set; }
        public int bkop_key_lief { get; set; }
        public int bkop_key_fili_lieferort { get; set; }
        public string bkop_auftrag_lief { get; set; }
        public DateTime? bkop_datum { get; set; }

        /// <summary>
        /// Kennzeichen and Schluessel expose only bkop_bestnr, while _ErmittleID adds the mandant,
        /// so equal bestnr values under two mandants share these two values.
        /// </summary>
        public override IComparable Kennzeichen
        {
            get { return bkop_bestnr; }
        }

        public override object Schluessel
        {
            get { return bkop_bestnr; }
        }

        public override string Bezeichnung
        {
            get { return bkop_auftragsnr; }
        }

        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("bkop_mandant", bkop_mandant, "bkop_bestnr", bkop_bestnr);
        }
    }
}
