/*
 * Builds mail client settings from an Mkto record: login, server, port, client id, connection kind
 * and token fields are copied, the password is taken in plain form or decrypted, and the numeric
 * SSL/TLS byte is mapped to MailClientSecureSocketOptions.
 */
using System;
using ElvoNex.GlobaleDefinitionen.Edi;
using Implementationen.Verschluesselung;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact
{
    public class MailClientErstellerParameterAusMktoWandler : IMailClientErstellerParameterAusMktoWandler
    {
        private readonly ICryptoProvider _ElvoNexCryptoProvider;

        /// <summary>
        /// Without an argument the ElvoNexCryptoProvider is used; the other constructor lets a
        /// different ICryptoProvider be supplied.
        /// </summary>
        public MailClientErstellerParameterAusMktoWandler() : this(new ElvoNexCryptoProvider())
        {
        }

        public MailClientErstellerParameterAusMktoWandler(ICryptoProvider cryptoProvider)
        {
            _ElvoNexCryptoProvider = cryptoProvider;
        }

        public MailClientErstellerParameter Wandle(Mkto mkto)
        {
            return new MailClientErstellerParameter()
            {
                Login = mkto.mkto_login,
                Passwort = _ErmittlePasswort(mkto),
                MailServer = mkto.mkto_server,
                MailPort = mkto.mkto_port,
                ClientId = mkto.mkto_client_id,
                SecureSocketOptions = _ErmittleSecureSocketOptions(mkto.mkto_ssl_tls),
                MailserverVerbindungsart = mkto.MailserverVerbindungsart,
                Token = mkto.mkto_token,
                TokenAblaufDatum = mkto.mkto_token_ablaufdatum
            };
        }

        /// <summary>
        /// A non-empty mkto_passwort_entschluesselt wins; otherwise the stored mkto_passwort is
        /// passed through the crypto provider.
        /// </summary>
        private string _ErmittlePasswort(Mkto mkto)
        {
            if (!string.IsNullOrEmpty(mkto.mkto_passwort_entschluesselt))
            {
                return mkto.mkto_passwort_entschluesselt;
            }

            return _EntschluesselePasswort(mkto.mkto_passwort);
        }

        private string _EntschluesselePasswort(string passwort)
        {
            return _ElvoNexCryptoProvider.Decrypt(passwort);
        }

        /// <summary>
        /// Only 0, 1 and 2 are accepted, giving None, SslOnConnect and StartTls; any other byte,
        /// such as 3, throws ArgumentException and makes Wandle fail for the whole record.
        /// </summary>
        private MailClientSecureSocketOptions _ErmittleSecureSocketOptions(byte mktoSslTls)
        {
            if (mktoSslTls == 0)
            {
                return MailClientSecureSocketOptions.None;
            }

            if (mktoSslTls == 1)
            {
                return MailClientSecureSocketOptions.SslOnConnect;
            }

            if (mktoSslTls == 2)
            {
                return MailClientSecureSocketOptions.StartTls;
            }

            throw new ArgumentException("mktoSslTls");
        }       
    }
}
