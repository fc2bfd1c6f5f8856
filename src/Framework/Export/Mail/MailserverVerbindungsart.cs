/*
 * Byte-backed connection type, so Mkto casts mkto_verbindungsart directly onto it.
 */
namespace GlobaleDefinitionen
{
    public enum MailserverVerbindungsart : byte
    {
        Standard = 0,
        OAuth = 1
    }
}
