/*
 * Import states with the explicit numeric values 0, 5, 7, 8 and 9.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public enum ImportStatus
    {
        Offen = 0,
        Fehlgeschlagen = 5,
        MitFehlerUebersprungen = 7,
        OhneFehlerUebersprungen = 8,
        Erfolgreich = 9
    }
}
