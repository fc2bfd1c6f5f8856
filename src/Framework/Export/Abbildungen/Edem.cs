/*
 * Holds settings keyed by a decimal edem value under a mandant: a format, one server, paths named
 * Order, DesAdv, Kataloge and bilder, login data and a passive-FTP flag.
 */
using System;
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class Edem : AbbildungBasis
    {
        public byte edem_mandant { get; set; }
        public decimal edem_edem { get; set; }
        public string edem_format { get; set; }
        public string edem_Server1 { get; set; }
        public string edem_Pfad_Order { get; set; }
        public string edem_Pfad_DesAdv { get; set; }
        public string edem_Pfad_Kataloge { get; set; }
        public string edem_Pfad_bilder { get; set; }
        public string edem_Login { get; set; }
        public string edem_Password_private { get; set; }
        public bool edem_Passives_Ftp { get; set; }

        public override IComparable Kennzeichen
        {
            // Kennzeichen and Schluessel return the decimal edem alone, while _ErmittleID adds the
            // mandant, so one edem under two mandants shares these two values.
            get { return edem_edem; }
        }

        public override object Schluessel
        {
            get { return edem_edem; }
        }

        public override string Bezeichnung
        {
            get { return edem_Server1; }
        }

        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("edem_mandant", edem_mandant, "edem_edem", edem_edem);
        }
    }
}
