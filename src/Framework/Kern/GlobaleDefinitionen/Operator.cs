/*
 * Comparison operator strings in SQL form, such as <> and IN.
 */
namespace GlobaleDefinitionen
{
    public static class Operator
    {
        public const string Gleich = "=";
        public const string Ungleich = "<>";
        public const string GroesserAls = ">";
        public const string SelectIn = "IN";
    }
}
