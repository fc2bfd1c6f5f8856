/*
 * Holds one mail account configuration: name and address fields, server, port, TLS byte, login,
 * stored password, connection type, OAuth client id and token with expiry, session limit and fetch
 * settings. MktoImplementation fills mkto_passwort_entschluesselt from mkto_passwort, and the byte
 * mkto_verbindungsart is exposed as the MailserverVerbindungsart enum.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GlobaleDefinitionen
{
    public class Mkto : AbbildungBasis
    {
        public byte mkto_mandant { get; set; }
        public int mkto_key_mkto { get; set; }
        public string mkto_bez { get; set; }
        public string mkto_name { get; set; }
        public string mkto_adresse { get; set; }
        public string mkto_empfaenger { get; set; }
        public string mkto_kopie_adresse { get; set; }
        public string mkto_server { get; set; }
        public int mkto_port { get; set; }
        public byte mkto_ssl_tls { get; set; }
        public string mkto_login { get; set; }
        public string mkto_passwort { get; set; }
        public byte mkto_verbindungsart { get; set; }
        public string mkto_client_id { get; set; }
        public string mkto_token { get; set; }
        public DateTime? mkto_token_ablaufdatum { get; set; }
        public int mkto_session_max_email { get; set; }
        public string mkto_mailabruf_format { get; set; }
        public bool mkto_loeschen { get; set; }

        /// <summary>
        /// Set by MktoImplementation, which leaves mkto_passwort unchanged; not part of the
        /// identity.
        /// </summary>
        public string mkto_passwort_entschluesselt { get; set; }

        /// <summary>
        /// Excluded from data-contract serialization; the cast does not validate, so a stored byte
        /// other than 0 or 1 yields an enum value with no named member.
        /// </summary>
        [IgnoreDataMember]
        public MailserverVerbindungsart MailserverVerbindungsart
        {
            get { return (MailserverVerbindungsart)mkto_verbindungsart; }
        }

        public override IComparable Kennzeichen
        {
            get { return mkto_key_mkto; }
        }

        public override object Schluessel
        {
            get { return mkto_key_mkto; }
        }

        public override string Bezeichnung
        {
            get { return mkto_bez; }
        }

        protected override Dictionary<string, object> _ErmittleID()
        {
            return ErzeugeID("mkto_mandant", mkto_mandant, "mkto_key_mkto", mkto_key_mkto);
        }
    }
}
