/*
 * Classifies a document as Bestellantwort, Lieferantenauftrag or Unbekannt.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public enum DokumentenCode
    {
        Bestellantwort,
        Lieferantenauftrag,
        Unbekannt
    }
}
