/*
 * Contract for fetching mail attachments from connection settings and filter options, with the
 * outcome reported as Ergebnis.
 */
using GlobaleDefinitionen;

namespace Implementationen
{
    public interface IMailAbrufer
    {
        Ergebnis RufeAnhaengeAb(MailClientErstellerParameter mailClientErstellerParameter, MailAbrufParameter mailAbrufParameter);
    }
}
