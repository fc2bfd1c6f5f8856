/*
 * MeldeAn changes the caller's MailClientErstellerParameter in place, setting Token and
 * TokenAblaufDatum from the endpoint's JSON reply. The second constructor lets the address and
 * scope be given directly instead of read from app settings.
 */
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using GlobaleDefinitionen;

namespace Implementationen
{
    // Holt für ein Mailkonto mit OAuth-Verbindung ein Zugriffstoken (client_credentials) beim Token-Endpunkt der Einstellung "OAuthTokenAdresse", für die Berechtigung der Einstellung "OAuthScope".
    public class OAuthAnmeldung : IOAuthAnmeldung
    {
        private readonly string _TokenAdresse;
        private readonly string _Scope;

        public OAuthAnmeldung()
            : this(ConfigurationManager.AppSettings["OAuthTokenAdresse"], ConfigurationManager.AppSettings["OAuthScope"])
        {
        }

        public OAuthAnmeldung(string tokenAdresse, string scope)
        {
            _TokenAdresse = tokenAdresse;
            _Scope = scope;
        }

        public void MeldeAn(MailClientErstellerParameter parameter)
        {
            using (var client = new WebClient())
            {
                // UploadValues sends a form-encoded POST. An error status raises a WebException,
                // which leaves MeldeAn with the parameter unchanged.
                var antwort = client.UploadValues(_TokenAdresse, new NameValueCollection
                {
                    { "grant_type", "client_credentials" },
                    { "client_id", parameter.ClientId },
                    { "client_secret", parameter.Passwort },
                    { "scope", _Scope }
                });
                var token = (OAuthToken)new DataContractJsonSerializer(typeof(OAuthToken)).ReadObject(new MemoryStream(antwort));
                parameter.Token = token.access_token;
                // Expiry counts from the local clock after the reply arrives: expires_in 3600
                // received at 10:00 gives 11:00.
                parameter.TokenAblaufDatum = DateTime.Now.AddSeconds(token.expires_in);
            }
        }

        /// <summary>
        /// Property names match the JSON keys exactly; any other keys in the reply are ignored by
        /// the serializer.
        /// </summary>
        [DataContract]
        private class OAuthToken
        {
            [DataMember] public string access_token { get; set; }
            [DataMember] public int expires_in { get; set; }
        }
    }
}
