/*
 * Wraps a single grps_groesse string, which serves as Kennzeichen, Schluessel, display text and
 * sole identity column.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class Grps : AbbildungBasis
    {
        public string grps_groesse { get; set; }

        public override IComparable Kennzeichen
        {
            get { return grps_groesse; }
        }

        public override object Schluessel
        {
            get { return grps_groesse; }
        }

        public override string Bezeichnung
        {
            get { return grps_groesse; }
        }

        protected override Dictionary<string, object> _ErmittleID()
        {
            // A null grps_groesse is passed through unchanged to ErzeugeID, as it is by the
            // overrides above.
            return ErzeugeID("grps_groesse", grps_groesse);
        }
    }
}
