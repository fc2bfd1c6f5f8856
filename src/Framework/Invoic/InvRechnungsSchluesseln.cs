/*
 * Holds the Ivod key together with the short Ivok key.
 */
namespace GlobaleDefinitionen
{
    public class InvRechnungsSchluesseln
    {
        public int KeyIvod { get; set; }

        public short KeyIvok { get; set; }
    }
}
