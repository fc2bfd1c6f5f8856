/*
 * All names share the value 0, so every filter type compares equal.
 */
namespace GlobaleDefinitionen
{
    public enum Filtertyp
    {
        Normal = 0,
        FELD = Normal,
        Datenbank = Normal,
        Key = Normal,
        Gleich = Normal
    }
}
