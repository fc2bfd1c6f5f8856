/*
 * Holds a row identified by mandant, BestNr, key_fili and wdh, with an ILN text, key_lief, edem
 * value, format, Filialweise byte, file name and ids, a Gesendet time and creation fields.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class Edex : AbbildungBasis
    {
        public byte edex_mandant { get; set; }
        public int edex_BestNr { get; set; }
        public int edex_key_fili { get; set; }
        public byte edex_wdh { get; set; }
        public string edex_fili_iln { get; set; }
        public int edex_key_lief { get; set; }
        public decimal edex_edem { get; set; }
        public string edex_Format { get; set; }
        public byte edex_Filialweise { get; set; }
        public string edex_Datei { get; set; }
        public DateTime edex_Gesendet { get; set; }
        public short edex_lief_wdh { get; set; }
        public string edex_Datei_Id { get; set; }
        public string edex_Nachricht_ID { get; set; }
        public DateTime edex_Anlagedatum { get; set; }
        public short edex_anlageeditor { get; set; }

        /// <summary>
        /// Mandant reads and writes edex_mandant directly, so both names always hold the same
        /// value.
        /// </summary>
        public byte Mandant
        {
            get { return edex_mandant; }
            set { edex_mandant = value; }
        }

        public override IComparable Kennzeichen
        {
            get { return edex_BestNr; }
        }

        public override object Schluessel
        {
            get { return edex_BestNr; }
        }

        public override string Bezeichnung
        {
            get { return edex_Datei; }
        }

        protected override Dictionary<string, object> _ErmittleID()
        {
            // Because edex_wdh belongs to the identity, several rows for one BestNr and key_fili
            // can coexist, differing only in wdh; Kennzeichen and Schluessel, using BestNr alone,
            // do not tell them apart.
            return ErzeugeID("edex_mandant", edex_mandant, "edex_BestNr", edex_BestNr, "edex_key_fili", edex_key_fili, "edex_wdh", edex_wdh);
        }
    }
}
