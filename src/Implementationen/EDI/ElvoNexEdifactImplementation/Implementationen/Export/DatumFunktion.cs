/*
 * Named numeric codes for the date function, the first DTM component in EDIFACT.
 */
namespace ElvoNex.Implementationen.Edifact.Export
{
    public enum DatumFunktion
    {
        Lieferzeit = 2,
        Nachrichterstellungzeit = 137,
        Referenzdatum = 171
    }
}
