/*
 * Shared two-letter prefix constants for order splitting.
 */
namespace GlobaleDefinitionen
{
    public static class Konstanten
    {
        public const string PraefixAuftragssplitting = "AS";
        public const string PraefixLegoAuftragssplitting = "LS";
    }
}
