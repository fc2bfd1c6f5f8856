/*
 * String helpers for whitespace, leading zeros and positional overwriting.
 */
namespace GlobaleDefinitionen.Extensions
{
    public static class StringErweiterungen
    {
        public static bool IsNullOrWhiteSpace(this string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }

        public static string EntferneFuehrendeNullen(this string text)
        {
            // null stays null, and "000" becomes empty.
            return text?.TrimStart('0');
        }

        public static string ErsetzenAb(this string text, int index, string ersatz)
        {
            // Overwrites from index on: ("ABCDEF", 2, "xy") gives "ABxyEF"; a replacement that
            // runs past the end lengthens the text, so ("ABC", 2, "xyz") gives "ABxyz".
            var rest = index + ersatz.Length < text.Length ? text.Substring(index + ersatz.Length) : string.Empty;
            return text.Substring(0, index) + ersatz + rest;
        }
    }
}
