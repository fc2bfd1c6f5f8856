/*
 * Bundles the attached records and flat values for one position identified by bestnr and
 * aean_ean13; EdiBestellung reads its header values from the first such position.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class EdiBestellungPosition : AbbildungBasis
    {
        public Mans Mans { get; set; }
        public Bkop Bkop { get; set; }
        public Bpag Bpag { get; set; }
        public Bpar Bpar { get; set; }
        public Fili Fili { get; set; }
        public Lief Lief { get; set; }
        public Agru Agru { get; set; }
        public Grps Grps { get; set; }
        public string aean_ean13 { get; set; }
        public decimal? edem_edem { get; set; }
        public string edem_format { get; set; }
        public byte edex_Filialweise { get; set; }
        public bool LeinAuftragssplitting { get; set; }
        public bool LeinRechnungsempfaengerFilialebene { get; set; }
        public string lief_email { get; set; }
        public string GlnDesLegoLieferantenVonOption { get; set; }

        /// <summary>
        /// Reads bpag_ek from the attached Bpag, so Bpag must be set before Preis is used.
        /// </summary>
        public decimal Preis
        {
            get { return Bpag.bpag_ek; }
        }

        /// <summary>
        /// Kennzeichen uses the EAN alone, so the same value recurs for positions with different
        /// bestnr.
        /// </summary>
        public override IComparable Kennzeichen
        {
            get { return aean_ean13; }
        }

        public override object Schluessel
        {
            get { return aean_ean13; }
        }

        public override string Bezeichnung
        {
            get { return aean_ean13; }
        }

        protected override Dictionary<string, object> _ErmittleID()
        {
            // Bkop must be set here; a position without Bkop throws NullReferenceException when
            // its identity is built.
            return ErzeugeID("bkop_bestnr", Bkop.bkop_bestnr, "aean_ean13", aean_ean13);
        }
    }
}
