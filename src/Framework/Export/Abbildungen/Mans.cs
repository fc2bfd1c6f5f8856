/*
 * Holds a mandant number with its ilnummer and house currency; EdiBestellung reads all three from
 * its first position's Mans.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class Mans : AbbildungBasis
    {
        public byte mans_mandant { get; set; }
        public string mans_ilnummer { get; set; }
        public string mans_hauswaer { get; set; }

        public override IComparable Kennzeichen
        {
            get { return mans_mandant; }
        }

        public override object Schluessel
        {
            get { return mans_mandant; }
        }

        public override string Bezeichnung
        {
            get { return mans_ilnummer; }
        }

        protected override Dictionary<string, object> _ErmittleID()
        {
            // The mandant byte alone forms the identity, so it ranges from 0 to 255.
            return ErzeugeID("mans_mandant", mans_mandant);
        }
    }
}
