/*
 * Command-line entry point that chooses one job by its first argument and maps the outcome to an
 * exit code: 0 without errors, 1 with errors or a non-empty importer message, and 2 after printing
 * the usage text. ServerParameter is built from app settings before any job is chosen, so a
 * malformed Mandant or Editor setting throws even for a call that would only print usage. Folder
 * jobs run a VerzeichnisImportierer, and an EdiInvoic import is followed by three enrichment
 * passes. The remaining jobs run a BTE importer, pass open DESADVs through DesAdvDatenAbgleicher,
 * build EdiOrdersNachricht messages, run InvoicWeZuordner, or host services until input ends.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using ElvoNex.Dienste;
using ElvoNex.Implementationen.Edifact;
using ElvoNex.Implementationen.Edifact.Export;
using ElvoNex.Implementationen.Edifact.Import;
using ElvoNex.Implementationen.Edifact.Import.DesAdv;
using ElvoNex.Implementationen.Edifact.Import.BTE;
using GlobaleDefinitionen;
using Implementationen;
using Implementationen.EDI.Edifact;

namespace ElvoNex.Edifact.Server
{
    public static class Programm
    {
        #region Auftraege

        /// <summary>
        /// Keys compare case-sensitively, as do the literal job names further down, so the first
        /// argument must match exactly or the usage text follows.
        /// </summary>
        private static readonly Dictionary<string, Tasks> _VerzeichnisAuftraege = new Dictionary<string, Tasks>
        {
            { "EdiDesAdv", Tasks.EdiDesAdv },
            { "EdiOrdRsp", Tasks.EdiOrdRsp },
            { "FunDesadv", Tasks.FunDesadv },
            { "FunOrdRsp", Tasks.FunOrdRsp },
            { "EdiInvoic", Tasks.EdiInvoic }
        };

        /// <summary>
        /// These are factories, so only the chosen importer is constructed, and a fresh one is made
        /// for each run.
        /// </summary>
        private static readonly Dictionary<string, Func<IBteImportiererBasis>> _BteAuftraege = new Dictionary<string, Func<IBteImportiererBasis>>
        {
            { "BteDesAdv", () => new BteDesAdvImportierer() },
            { "BteOrdRsp", () => new BteOrdRspImportierer() }
        };

        #endregion

        public static int Main(string[] argumente)
        {
            var auftrag = argumente.FirstOrDefault() ?? string.Empty;
            var serverParameter = ErzeugeServerParameter();

            // A folder job given other than exactly three further arguments matches no later
            // branch either and ends in the usage text with exit code 2.
            if (_VerzeichnisAuftraege.ContainsKey(auftrag) && argumente.Length == 4)
            {
                var importierer = new VerzeichnisImportierer { TransferPfad = argumente[1], Ordner = argumente[2] };
                var fehler = importierer.Importiere(serverParameter, argumente[3], _VerzeichnisAuftraege[auftrag]);
                // The enrichment passes run even when the import reported errors, and their errors
                // are appended to the same list.
                if (_VerzeichnisAuftraege[auftrag] == Tasks.EdiInvoic)
                {
                    // supplier from lief by the GLN, article keys from aean, then the supplier through the article where no GLN gave one
                    fehler.AddRange(new IvokImplementation().AktualisiereLieferantendatenAusLieferantenstamm(serverParameter));
                    fehler.AddRange(new IvopImplementation().AktualisiereArtikeldaten(serverParameter));
                    fehler.AddRange(new IvokImplementation().AktualisiereLieferantendatenAusArtikelstamm(serverParameter));
                }
                Console.WriteLine(importierer.ErmittleMeldungsText());
                return _GibAus(fehler);
            }

            if (_BteAuftraege.ContainsKey(auftrag))
            {
                var meldung = _BteAuftraege[auftrag]().Importiere(serverParameter);
                Console.WriteLine(meldung);
                // A null or empty message means success; any other text gives exit code 1.
                return string.IsNullOrEmpty(meldung) ? 0 : 1;
            }

            if (auftrag == "DesAdvAbgleich")
            {
                return _GibAus(_GleicheOffeneDesAdvsAb(serverParameter));
            }

            if (auftrag == "EdiVersteller" && argumente.Length > 1)
            {
                // For example, EdiVersteller 4711 4712 gives the list [4711, 4712]; a non-numeric
                // order number throws from int.Parse instead of returning an exit code.
                var bestellNummern = argumente.Skip(1).Select(int.Parse).ToList();
                return _GibAus(new EdiNachrichtenFuerBestellungenErsteller().ErmittleBestellungsdaten(serverParameter, bestellNummern)
                    .ErstelleEdiNachrichten(EdiNachrichtTyp.EdiOrdersNachricht));
            }

            if (auftrag == "InvoicWeZuordnung")
            {
                var zuordner = new ElvoNex.Implementationen.InvoicWeZuordner();
                // For example, 12:3 gives KeyIvod 12 and KeyIvok 3; parts after the second are
                // ignored, and a missing or non-numeric part throws.
                var schluessel = argumente.Skip(1).Select(a => a.Split(':'))
                    .Select(s => new InvRechnungsSchluesseln { KeyIvod = int.Parse(s[0]), KeyIvok = short.Parse(s[1]) }).ToList();
                return _GibAus(schluessel.Any() ? zuordner.WeiseZu(serverParameter, schluessel) : zuordner.WeiseZu(serverParameter));
            }

            if (auftrag == "Dienste")
            {
                var dienste = new DiensteHost(ConfigurationManager.AppSettings["WcfBasisAdresse"]);
                foreach (var adresse in dienste.Oeffne())
                {
                    Console.WriteLine(adresse);
                }
                // Waits until standard input ends, which is when ReadLine returns null; lines
                // typed in the meantime are read and discarded.
                while (Console.ReadLine() != null)
                {
                }
                dienste.Schliesse();
                return 0;
            }

            Console.WriteLine("Aufruf: ElvoNex.Edifact.Server.exe <Auftrag> [Argumente]");
            foreach (var wort in _VerzeichnisAuftraege.Keys)
            {
                Console.WriteLine("  " + wort + " <TransferPfad> <Ordner> <Dateimuster>");
            }
            foreach (var wort in _BteAuftraege.Keys)
            {
                Console.WriteLine("  " + wort);
            }
            Console.WriteLine("  DesAdvAbgleich");
            Console.WriteLine("  EdiVersteller <BestNr> [<BestNr> ...]");
            Console.WriteLine("  InvoicWeZuordnung [<KeyIvod>:<KeyIvok> ...]");
            Console.WriteLine("  Dienste");

            return 2;
        }

        /// <summary>
        /// Missing settings fall back to Mandant 1, Editor 1, UserId EDI and Sprache de; a value
        /// that is present but cannot be parsed as a byte (0–255) or a short throws.
        /// </summary>
        public static ServerParameter ErzeugeServerParameter()
        {
            var einstellungen = ConfigurationManager.AppSettings;
            return new ServerParameter
            {
                Mandant = byte.Parse(einstellungen["Mandant"] ?? "1"),
                Editor = short.Parse(einstellungen["Editor"] ?? "1"),
                UserId = einstellungen["UserId"] ?? "EDI",
                Sprache = einstellungen["Sprache"] ?? "de"
            };
        }

        /// <summary>
        /// The filialen are loaded once and shared by every open head; each head gets its positions
        /// by dadp_key_dadk and then runs through GleicheAb and Speichere, with all errors
        /// collected in one object.
        /// </summary>
        private static FehlerObjekt _GleicheOffeneDesAdvsAb(ServerParameter serverParameter)
        {
            var fehler = new FehlerObjekt();
            var filialen = new FiliImplementation().HoleAlle(serverParameter);
            var positionenService = new DadpImplementation();
            foreach (var kopf in new DadkImplementation().ErmittleAlleOffenenDadk(serverParameter))
            {
                var filter = new List<Filterkriterium> { Filterkriterium.FilterkriteriumFuer<Dadp>(Filtertyp.Normal, Operator.Gleich, p => p.dadp_key_dadk, kopf.dadk_key_dadk) };
                var desAdv = new DespatchAdvice { Kopf = kopf, Positionen = positionenService.HoleAlleFuerFilter(serverParameter, filter) };
                try
                {
                    // If GleicheAb throws, Speichere is skipped for that head; if Speichere
                    // throws, the errors GleicheAb already returned are kept.
                    fehler.AddRange(new DesAdvDatenAbgleicher().GleicheAb(serverParameter, desAdv, filialen));
                    fehler.AddRange(new DesAdvImplementation().Speichere(serverParameter, desAdv));
                }
                catch (Exception ex)
                {
                    // one DESADV that cannot be matched does not stop the others
                    fehler.Add(string.Format("DESADV {0} (Lieferschein {1}, Datei {2}): {3}", kopf.dadk_key_dadk, kopf.dadk_lieferscheinnummer, kopf.dadk_dateiname, ex.Message));
                }
            }

            return fehler;
        }

        private static int _GibAus(FehlerObjekt fehler)
        {
            // A null result counts as success.
            if (fehler == null || !fehler.HatFehler())
            {
                return 0;
            }

            Console.Error.WriteLine(fehler.ToString());
            return 1;
        }
    }
}
