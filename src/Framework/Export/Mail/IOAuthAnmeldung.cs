/*
 * Performs an OAuth sign-in for the given mail client parameters.
 */
using GlobaleDefinitionen;

namespace Implementationen
{
    public interface IOAuthAnmeldung
    {
        void MeldeAn(MailClientErstellerParameter parameter);
    }
}
