/*
 * Edit states with many aliases: every name in the first block is 0, Neu, New and Initial are 1,
 * and Geändert is 2, so any alias compares equal to its value; the default is Unveraendert.
 */
namespace GlobaleDefinitionen
{
    public enum ElementStatus
    {
        Unveraendert = 0,
        Original = Unveraendert,
        Geladen = Unveraendert,
        GeladenUnveraendert = Unveraendert,
        Vorhanden = Unveraendert,
        Element_kann_gespeichert_Werden = Unveraendert,
        Normal = Unveraendert,
        Ok = Unveraendert,
        NeuEinzufuegen = 1,
        Neu = NeuEinzufuegen,
        New = NeuEinzufuegen,
        Initial = NeuEinzufuegen,
        Geaendert = 2,
        Geändert = Geaendert,
        GeaendertAberNichtVollstaendig = 3,
        NichtGeaendert = 4
    }
}
