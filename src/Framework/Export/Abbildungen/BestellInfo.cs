/*
 * Order info row combining lein_ and bkop_ fields. It sorts and is keyed by bkop_bestnr and is
 * shown by bkop_Auftragsnr. Its ID pairs lein_key_lief with bkop_bestnr, so two rows with the same
 * order number but different lein_key_lief share a Schluessel yet have different IDs.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class BestellInfo : AbbildungBasis
    {
        public int lein_key_lief { get; set; }
        public bool lein_benutze_sortiment_ean { get; set; }
        public bool lein_einheitlicher_liefertermin { get; set; }
        public int bkop_bestnr { get; set; }
        public string bkop_Auftragsnr { get; set; }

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
            get { return bkop_Auftragsnr; }
        }

        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("lein_key_lief", lein_key_lief, "bkop_bestnr", bkop_bestnr);
        }
    }
}
