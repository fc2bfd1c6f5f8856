/*
 * Plain data object for one row of dbo.akek, filled by AkekMapper. Nullable properties match
 * columns that may hold NULL, while akek_rabatt and akek_additiv are read as non-nullable types.
 */
using System;

namespace GlobaleDefinitionen
{
    public class Akek
    {
        public int? akek_key_raba { get; set; }

        public decimal akek_rabatt { get; set; }

        public bool akek_additiv { get; set; }

        public int? akek_key_lief { get; set; }

        public int? akek_key_fili { get; set; }

        public DateTime? akek_datum_von { get; set; }

        public DateTime? akek_datum_bis { get; set; }

        public string akek_beig { get; set; }

        public string akek_warengrp { get; set; }

        public short? akek_key_sais { get; set; }

        public DateTime? akek_deldat { get; set; }
    }
}
