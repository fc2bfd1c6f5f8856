/*
 * Holds the built-in German message table and resolves message keys by the two-letter language
 * code of a culture. A language without its own table falls back to the table of Standardkultur. A
 * key missing from the table is returned unchanged, so for a non-null culture an unknown language
 * or key gives a text instead of an exception. Entries containing {0} or {1} are format templates
 * that callers fill in.
 */
using System.Collections.Generic;
using System.Globalization;

namespace ElvoNex.Resourcen
{
    internal static class Texte
    {
        /// <summary>
        /// Fallback culture. Its language code "de" must exist as a key in _TexteJeSprache, or the
        /// fallback lookup in Hole throws KeyNotFoundException.
        /// </summary>
        internal static readonly CultureInfo Standardkultur = new CultureInfo("de-DE");

        /// <summary>
        /// The outer key is the two-letter ISO language name and the inner key is the message key.
        /// Both dictionaries use the default comparer, so keys are case-sensitive.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, string>> _TexteJeSprache = new Dictionary<string, Dictionary<string, string>>
        {
            ["de"] = new Dictionary<string, string>
            {
                ["DerAuftragFuerAuftragnummerXKannNichtDurchgefuehrtWerden"] = "Der Auftrag für Auftragsnummer {0} kann nicht durchgeführt werden.",
                ["DieBestellungEnthaeltUnverteilteDispos"] = "Die Bestellung enthält unverteilte Dispositionen.",
                ["EdiLiefZuordnungFehlt"] = "Für den Lieferanten {0} (GLN {1}) fehlt die EDI-Zuordnung.",
                ["EineDateiVerarbeitet"] = "Es wurde eine Datei verarbeitet.",
                ["EsIstKeineFtpServeradresseHinterlegt"] = "Es ist keine FTP-Serveradresse hinterlegt.",
                ["FehlerBeiDerUeberpruefungDerMailVerbindungsdaten"] = "Fehler bei der Überprüfung der Mail-Verbindungsdaten des Kontos '{0}': {1}",
                ["FehlerBeimVersendenDerEMail"] = "Fehler beim Versenden der E-Mail.",
                ["FuerDenArtikelXInGroeßeYIstKeineEANHinterlegt"] = "Für den Artikel {0} in Größe {1} ist keine EAN hinterlegt.",
                ["FuerFilialeXIstKeineGLNHinterlegt"] = "Für die Filiale {0} ist keine GLN hinterlegt.",
                ["FuerLieferantXIstKeineGLNHinterlegt"] = "Für den Lieferanten {0} ist keine GLN hinterlegt.",
                ["FuerLieferantXSindKeineFTPEinstellungenHinterlegt"] = "Für den Lieferanten {0} sind keine FTP-Einstellungen hinterlegt.",
                ["FuerMandantXIstKeineGLNHinterlegt"] = "Für den Mandanten {0} ist keine GLN hinterlegt.",
                ["KeineDateienVerarbeitet"] = "Es wurden keine Dateien verarbeitet.",
                ["KeineGlnFilialeRechnungsempfaenger"] = "Für die Filiale (Rechnungsempfänger) ist keine GLN hinterlegt.",
                ["KeineMailAdresseFuerLieferantHinterlegt"] = "Für den Lieferanten {0} ist keine E-Mail-Adresse hinterlegt.",
                ["MktoEmpfEmailAdresseFehlt"] = "Im Mailkonto {0} fehlt die E-Mail-Adresse des Empfängers.",
                ["MktoKontoFehlt"] = "Das Mailkonto {0} des Lieferanten {1} fehlt.",
                ["VorgangFehlgeschlagen"] = "Der Vorgang ist fehlgeschlagen.",
                ["nDateienVerarbeitet"] = "Es wurden {0} Dateien verarbeitet."
            }
        };

        internal static string Hole(string schluessel, CultureInfo kultur)
        {
            Dictionary<string, string> texte;
            // Example: culture en-US gives "en", which has no table here, so the German table is
            // used.
            if (!_TexteJeSprache.TryGetValue(kultur.TwoLetterISOLanguageName, out texte))
            {
                texte = _TexteJeSprache[Standardkultur.TwoLetterISOLanguageName];
            }
            string text;
            // Returning the key itself makes a missing text visible in the output. For example,
            // the unknown key "Xyz" comes back as "Xyz".
            return texte.TryGetValue(schluessel, out text) ? text : schluessel;
        }
    }
}
