/*
 * Record keyed by agru_anr alone: the same string serves as sort key, key and display text.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class Agru : AbbildungBasis
    {
        public string agru_anr { get; set; }

        public override IComparable Kennzeichen
        {
            get { return agru_anr; }
        }

        public override object Schluessel
        {
            get { return agru_anr; }
        }

        public override string Bezeichnung
        {
            get { return agru_anr; }
        }

        protected override Dictionary<string, object> _ErmittleID()
        {
            // The ID holds a single pair: the column name agru_anr and its value.
            return ErzeugeID("agru_anr", agru_anr);
        }
    }
}
