/*
 * Creates connected, authenticated MailKit SMTP or IMAP clients and checks login data, reporting
 * the check as Ergebnis.
 */
using GlobaleDefinitionen;
using MailKit.Net.Imap;
using MailKit.Net.Smtp;

namespace Implementationen
{
    public interface IMailClientErsteller
    {
        SmtpClient ErstelleSmtpClient(MailClientErstellerParameter parameter);

        ImapClient ErstelleImapClient(MailClientErstellerParameter parameter);

        Ergebnis PruefeZugangsdaten(MailClientErstellerParameter parameter);
    }
}
