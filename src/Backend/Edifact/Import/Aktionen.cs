/*
 * Defines the six action codes as the strings "1" through "6" and tests whether a given string is
 * one of them.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public class Aktionen
    {
        public const string Hinzugefuegt = "1";
        public const string Geloescht = "2";
        public const string Geaendert = "3";
        public const string KeineAktivitaet = "4";
        public const string AkzeptiertOhneAenderung = "5";
        public const string AkzeptiertMitAenderung = "6";

        /// <summary>
        /// Uses exact string equality, so null, an empty string, "7" or a padded " 1" all return
        /// false.
        /// </summary>
        public static bool IstGueltig(string aktion)
        {
            return aktion == Hinzugefuegt 
                || aktion == Geloescht
                || aktion == Geaendert
                || aktion == KeineAktivitaet
                || aktion == AkzeptiertOhneAenderung
                || aktion == AkzeptiertMitAenderung;
        }
    }
}
