/*
 * Sends a list of MIME message descriptions with one set of client parameters, returning Ergebnis.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace Implementationen
{
    public interface IMailSender
    {
        Ergebnis SendeMail(MailClientErstellerParameter mailClientErstellerParameter, IList<MimeMessageErstellerParameter> mimeMessageErstellerParameterListe);
    }
}
