/*
 * Downloads mail attachments using MailAbrufParameter and a format string, and returns an
 * Ergebnis.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface IBteMailAnhangAusMktoAbrufer
    {
        Ergebnis LadeAnhaengeHerunter(ServerParameter serverParameter, MailAbrufParameter mailAbrufParameter, string mailAbrufFormat);
    }
}
