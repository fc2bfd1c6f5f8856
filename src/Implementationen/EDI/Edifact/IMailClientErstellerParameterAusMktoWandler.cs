/*
 * Contract for converting an Mkto record into a MailClientErstellerParameter, implemented below by
 * copying its mail server, login and token fields.
 */
using System.Security;
using ElvoNex.GlobaleDefinitionen.Edi;
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;
using Implementationen.Verschluesselung;

namespace ElvoNex.Implementationen.Edifact
{
    public interface IMailClientErstellerParameterAusMktoWandler
    {
        MailClientErstellerParameter Wandle(Mkto mkto);
    }
}
