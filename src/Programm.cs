using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using GlobaleDefinitionen;
using Implementationen.EDI.Edifact;

namespace ElvoNex.Edifact.Server
{
    public static class Programm
    {
        #region Auftraege

        private static readonly Dictionary<string, Tasks> _VerzeichnisAuftraege = new Dictionary<string, Tasks>
        {
            { "EdiDesAdv", Tasks.EdiDesAdv },
            { "EdiOrdRsp", Tasks.EdiOrdRsp },
            { "FunDesadv", Tasks.FunDesadv },
            { "FunOrdRsp", Tasks.FunOrdRsp },
            { "EdiInvoic", Tasks.EdiInvoic }
        };

        #endregion

        public static int Main(string[] argumente)
        {
            var auftrag = argumente.FirstOrDefault() ?? string.Empty;
            var serverParameter = ErzeugeServerParameter();

            if (_VerzeichnisAuftraege.ContainsKey(auftrag) && argumente.Length == 4)
            {
                var importierer = new VerzeichnisImportierer { TransferPfad = argumente[1], Ordner = argumente[2] };
                var fehler = importierer.Importiere(serverParameter, argumente[3], _VerzeichnisAuftraege[auftrag]);
                Console.WriteLine(importierer.ErmittleMeldungsText());
                return _GibAus(fehler);
            }

            Console.WriteLine("Aufruf: ElvoNex.Edifact.Server.exe <Auftrag> [Argumente]");
            foreach (var wort in _VerzeichnisAuftraege.Keys)
            {
                Console.WriteLine("  " + wort + " <TransferPfad> <Ordner> <Dateimuster>");
            }

            return 2;
        }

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

        private static int _GibAus(FehlerObjekt fehler)
        {
            if (fehler == null || !fehler.HatFehler())
            {
                return 0;
            }

            Console.Error.WriteLine(fehler.ToString());
            return 1;
        }
    }
}
