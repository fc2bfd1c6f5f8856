/*
 * Row model for table opti: one setting per opti_option number, with its text value in opti_wert,
 * which also serves as the label.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class Opti : AbbildungBasis
    {
        public byte opti_mandant { get; set; }

        public int opti_option { get; set; }

        public string opti_wert { get; set; }

        public override IComparable Kennzeichen => opti_option;

        public override object Schluessel => opti_option;

        public override string Bezeichnung => opti_wert;

        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("opti_option", opti_option);
        }
    }
}
