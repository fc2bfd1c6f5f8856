/*
 * Builds MailKit SMTP and IMAP clients by connecting with the mapped TLS mode and then
 * authenticating, by OAuth2 token or by login and password. A client is returned only after both
 * steps succeed; otherwise it is disposed and the exception rethrown, so the caller owns and must
 * dispose any returned client. PruefeZugangsdaten reuses the SMTP path to test credentials.
 */
using System;
using GlobaleDefinitionen;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Net.Smtp;
using MailKit.Security;

namespace Implementationen
{
    public class MailClientErsteller : IMailClientErsteller
    {
        private readonly IOAuthAnmeldung _OAuthAnmeldung;

        public MailClientErsteller()
            : this(new OAuthAnmeldung())
        {
        }

        public MailClientErsteller(IOAuthAnmeldung oAuthAnmeldung)
        {
            _OAuthAnmeldung = oAuthAnmeldung;
        }

        public SmtpClient ErstelleSmtpClient(MailClientErstellerParameter parameter)
        {
            return _VerbindeUndMeldeAn(new SmtpClient(), parameter);
        }

        public ImapClient ErstelleImapClient(MailClientErstellerParameter parameter)
        {
            return _VerbindeUndMeldeAn(new ImapClient(), parameter);
        }

        /// <summary>
        /// throw; keeps the original stack trace after the half-open client is disposed.
        /// </summary>
        private T _VerbindeUndMeldeAn<T>(T client, MailClientErstellerParameter parameter) where T : IMailService
        {
            try
            {
                client.Connect(parameter.MailServer, parameter.MailPort, _ErmittleSecureSocketOptions(parameter.SecureSocketOptions));
                _MeldeAn(client, parameter);
                return client;
            }
            catch
            {
                client.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Success means connecting and authenticating both worked; the client is disconnected and
        /// disposed, and any exception becomes a failed Ergebnis with its message.
        /// </summary>
        public Ergebnis PruefeZugangsdaten(MailClientErstellerParameter parameter)
        {
            try
            {
                using (var client = ErstelleSmtpClient(parameter))
                {
                    client.Disconnect(true);
                }
                return Ergebnis.Erfolg();
            }
            catch (Exception ex)
            {
                return Ergebnis.Fehlschlag(ex.Message);
            }
        }

        private void _MeldeAn(IMailService client, MailClientErstellerParameter parameter)
        {
            // A missing or expired token triggers a sign-in first; the token used afterwards is
            // whatever parameter.Token holds after MeldeAn.
            if (parameter.MailserverVerbindungsart == MailserverVerbindungsart.OAuth)
            {
                if (!parameter.HatGueltigenToken())
                {
                    _OAuthAnmeldung.MeldeAn(parameter);
                }
                client.Authenticate(new SaslMechanismOAuth2(parameter.Login, parameter.Token));
                return;
            }

            // Without a login no authentication happens; a null password is sent as an empty
            // string.
            if (!string.IsNullOrEmpty(parameter.Login))
            {
                client.Authenticate(parameter.Login, parameter.Passwort ?? string.Empty);
            }
        }

        /// <summary>
        /// None and any value outside the enum map to SecureSocketOptions.None, which uses no
        /// encryption.
        /// </summary>
        private static SecureSocketOptions _ErmittleSecureSocketOptions(MailClientSecureSocketOptions optionen)
        {
            switch (optionen)
            {
                case MailClientSecureSocketOptions.SslOnConnect:
                    return SecureSocketOptions.SslOnConnect;
                case MailClientSecureSocketOptions.StartTls:
                    return SecureSocketOptions.StartTls;
                default:
                    return SecureSocketOptions.None;
            }
        }
    }
}
