/*
 * Carries server, port, TLS mode, connection type and login or OAuth token data for
 * MailClientErsteller.
 */
using System;

namespace GlobaleDefinitionen
{
    public class MailClientErstellerParameter
    {
        public string Login { get; set; }
        public string Passwort { get; set; }
        public string MailServer { get; set; }
        public int MailPort { get; set; }
        public string ClientId { get; set; }
        public MailClientSecureSocketOptions SecureSocketOptions { get; set; }
        public MailserverVerbindungsart MailserverVerbindungsart { get; set; }
        public string Token { get; set; }
        public DateTime? TokenAblaufDatum { get; set; }

        /// <summary>
        /// Compares against local time; a null expiry compares false, so a token without expiry or
        /// one that expired a minute ago is invalid.
        /// </summary>
        public bool HatGueltigenToken()
        {
            return !string.IsNullOrEmpty(Token) && TokenAblaufDatum > DateTime.Now;
        }
    }
}
