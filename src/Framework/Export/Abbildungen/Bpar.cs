/*
 * Holds the currency code and exchange rate for one bestnr within a mandant, with the currency
 * code used as display text.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class Bpar : AbbildungBasis
    {
        public byte bpar_mandant { get; set; }
        public int bpar_bestnr { get; set; }
        /// <summary>
        /// EdiBestellung.Waehrung falls back to the mandant's house currency when this value is
        /// null or blank.
        /// </summary>
        public string bpar_waer { get; set; }
        public decimal bpar_kurs { get; set; }

        public override IComparable Kennzeichen
        {
            get { return bpar_bestnr; }
        }

        public override object Schluessel
        {
            get { return bpar_bestnr; }
        }

        public override string Bezeichnung
        {
            get { return bpar_waer; }
        }

        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("bpar_mandant", bpar_mandant, "bpar_bestnr", bpar_bestnr);
        }
    }
}
