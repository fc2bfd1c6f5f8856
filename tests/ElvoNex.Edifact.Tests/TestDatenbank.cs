/*
 * Static helpers that open a connection from the program's "ElvoNex" connection string entry and
 * run statements, read rows into dictionaries, and create temp folders and transfer files for the
 * tests.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Common;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElvoNex.Edifact.Tests
{
    // Rows in the SQL Server stand-in (started by `bash stubs/sqlserver-standin.sh start`), through the program's own
    // connection entry; SQL here is plain and goes through the stand-in's translation like the program's.
    public static class TestDatenbank
    {
        public static DbConnection Oeffne()
        {
            var eintrag = ConfigurationManager.ConnectionStrings["ElvoNex"];
            // The provider comes from the entry's ProviderName, so the tests use the same driver
            // as the program.
            var verbindung = DbProviderFactories.GetFactory(eintrag.ProviderName).CreateConnection();
            verbindung.ConnectionString = eintrag.ConnectionString;
            verbindung.Open();
            return verbindung;
        }

        public static void FuehreAus(params string[] statements)
        {
            using (var verbindung = Oeffne())
            {
                // Each statement runs on its own without a transaction; a failing one throws and
                // leaves earlier ones applied.
                foreach (var sql in statements)
                {
                    using (var befehl = verbindung.CreateCommand())
                    {
                        befehl.CommandText = sql;
                        befehl.ExecuteNonQuery();
                    }
                }
            }
        }

        public static void Leere(params string[] tabellen)
        {
            foreach (var tabelle in tabellen)
            {
                FuehreAus("DELETE FROM dbo." + tabelle);
            }
        }

        public static List<Dictionary<string, object>> Lese(string sql)
        {
            var zeilen = new List<Dictionary<string, object>>();
            using (var verbindung = Oeffne())
            using (var befehl = verbindung.CreateCommand())
            {
                befehl.CommandText = sql;
                using (var leser = befehl.ExecuteReader())
                {
                    while (leser.Read())
                    {
                        // Case-insensitive keys let tests index with any casing of a column name,
                        // e.g. edex_BestNr.
                        var zeile = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                        for (var i = 0; i < leser.FieldCount; i++)
                        {
                            // DBNull becomes null, so tests can check empty columns with
                            // Assert.Null.
                            zeile[leser.GetName(i)] = leser.IsDBNull(i) ? null : leser.GetValue(i);
                        }
                        zeilen.Add(zeile);
                    }
                }
            }
            return zeilen;
        }

        public static string NeuerOrdner()
        {
            var ordner = Path.Combine(Path.GetTempPath(), "elvonex-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(ordner);
            return ordner;
        }

        // A transfer folder as VerzeichnisImportierer walks it: <transfer>/<Mandantordner>/<ordner>/<datei>.
        public static string LegeDateiAn(string transfer, string ordner, string datei, string inhalt)
        {
            // The Mandant folder is always "M1".
            var verzeichnis = Path.Combine(transfer, "M1", ordner);
            Directory.CreateDirectory(verzeichnis);
            var pfad = Path.Combine(verzeichnis, datei);
            // Line breaks are first reduced to \n and then widened to \r\n, so existing \r\n pairs
            // do not become \r\r\n.
            File.WriteAllText(pfad, inhalt.Replace("\r\n", "\n").Replace("\n", "\r\n"));
            return pfad;
        }
    }
}
