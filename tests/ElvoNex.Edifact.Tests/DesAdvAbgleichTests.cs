/*
 * Tests that a DESADV import followed by a DesAdvAbgleich run fills in the supplier, branch,
 * article group and order position of the stored delivery notes. The constructor seeds master data
 * before each test, and LegeAuftragAn adds orders. ImportiereUndGleicheAb then runs the import and
 * the matching as two program calls and returns what the matching wrote to standard error. Results
 * are read back from dadk and dadp and compared as text lines built by Positionen.
 */
using System;
using System.IO;
using System.Linq;
using ElvoNex.Edifact.Server;
using Xunit;

namespace ElvoNex.Edifact.Tests
{
    public class DesAdvAbgleichTests
    {
        // LS4711 names our order number (with branch suffix), LS4712 only the supplier's order number 99 and goes to branch 13.
        private const string _ZweiDesAdvs = @"UNB+UNOC:3+4043593000015:14+4098765000004:14+240115:1200+R1'
UNH+1+DESADV:D:96A:UN'
BGM+351+LS4711+9'
DTM+11:20240116:102'
RFF+ON:A4711#12'
NAD+SU+4043593000015::9'
NAD+DP+4098765000011::9'
LIN+1++4001234567891:EN'
QTY+12:4'
LIN+2++4001234567892:EN'
QTY+12:2'
LIN+3++4009999999999:EN'
QTY+12:1'
UNT+13+1'
UNH+2+DESADV:D:96A:UN'
BGM+351+LS4712+9'
DTM+11:20240120:102'
RFF+VN:99'
NAD+SU+4043593000015::9'
NAD+DP+4098765000028::9'
LIN+1++4001234567891:EN'
QTY+12:3'
UNT+9+2'
UNZ+2+R1'";

        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one. The supplier
        /// ILN matches NAD+SU. The two branch ILNs match the NAD+DP values: branch 100 carries
        /// fili_fili 12 and branch 200 carries 13. aean maps each known EAN to an article group and
        /// a pos_ref.
        /// </summary>
        public DesAdvAbgleichTests()
        {
            TestDatenbank.Leere("lief", "fili", "agru", "aean", "lein", "opti", "bkop", "bpar", "bpag", "dadk", "dadp");
            TestDatenbank.FuehreAus(
                "INSERT INTO dbo.lief (lief_mandant, lief_key_lief, lief_ilnummer) VALUES (1, 10, '4043593000015')",
                "INSERT INTO dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_ilnummer) VALUES (1, 100, 12, '4098765000011'), (1, 200, 13, '4098765000028')",
                "INSERT INTO dbo.agru (agru_mandant, agru_key_agru, agru_key_lief) VALUES (1, 5001, 10), (1, 5002, 10), (1, 5003, 10)",
                // ...892 is only in the selection catalogue (no supplier yet)
                "INSERT INTO dbo.aean (aean_mandant, aean_ean13, aean_key_lief, aean_key_agru, aean_key_aaus, aean_pos_ref) VALUES "
                + "(1, '4001234567890', 10, 5001, 1, 1), (1, '4001234567891', 10, 5002, 1, 2), (1, '4001234567892', NULL, 5003, 1, 3)");
        }

        private static void LegeAuftragAn(int bestNr, string auftragsnummerLieferant, params string[] zeilen)
        {
            TestDatenbank.FuehreAus(string.Format("INSERT INTO dbo.bkop (bkop_mandant, bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bkop_statusWE, bkop_key_fili_Lieferort, bkop_auftrag_lief) "
                + "VALUES (1, {0}, 'A{0}', 10, 0, 0, {1})", bestNr, auftragsnummerLieferant == null ? "NULL" : "'" + auftragsnummerLieferant + "'"));
            // zeile: "lfd_nr,key_agru,pos_ref,key_fili,menge"
            foreach (var z in zeilen.Select(z => z.Split(',')))
            {
                TestDatenbank.FuehreAus(
                    $"INSERT INTO dbo.bpar (bpar_mandant, bpar_bestnr, bpar_lfd_nr, bpar_key_agru, bpar_key_aaus) VALUES (1, {bestNr}, {z[0]}, {z[1]}, 1)",
                    $"INSERT INTO dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_pos_ref, bpag_key_fili, bpag_menge, bpag_eing_menge) "
                    + $"VALUES (1, {bestNr}, {z[0]}, {z[1]}, 1, {z[2]}, {z[3]}, {z[4]}, 0)");
            }
        }

        // what the run reports on standard error
        private static string ImportiereUndGleicheAb(string desAdv, int erwarteterRueckgabewert)
        {
            var transfer = TestDatenbank.NeuerOrdner();
            TestDatenbank.LegeDateiAn(transfer, "Import/DesAdv", "desadv.edi", desAdv);
            // The import must run first and return 0, so that dadk and dadp hold the open DESADVs
            // the matching works on.
            Assert.Equal(0, Programm.Main(new[] { "EdiDesAdv", transfer, "Import/DesAdv", "*.edi" }));
            var fehler = new StringWriter();
            var vorher = Console.Error;
            // Standard error is swapped only around the matching run. It is restored in finally so
            // a failing assertion does not leave later tests writing into this StringWriter.
            Console.SetError(fehler);
            try
            {
                Assert.Equal(erwarteterRueckgabewert, Programm.Main(new[] { "DesAdvAbgleich" }));
            }
            finally
            {
                Console.SetError(vorher);
            }
            return fehler.ToString();
        }

        /// <summary>
        /// Turns a database value into int? and keeps null as null. In Positionen a null prints as
        /// empty text, as in the unknown EAN's expected line.
        /// </summary>
        private static int? Zahl(object wert) => wert == null ? (int?)null : System.Convert.ToInt32(wert);

        // bestnr/lfd/key_fili/best_menge/status of the positions of one DESADV, by key
        private static string[] Positionen(string lieferschein) =>
            TestDatenbank.Lese("SELECT p.* FROM dbo.dadp p JOIN dbo.dadk k ON k.dadk_key_dadk = p.dadp_key_dadk WHERE k.dadk_lieferscheinnummer = '"
                               + lieferschein + "' ORDER BY p.dadp_key_dadp")
                .Select(p => $"{p["dadp_ean"]} {Zahl(p["dadp_menge"])} {Zahl(p["dadp_key_agru"])} {Zahl(p["dadp_bestnr"])}/{Zahl(p["dadp_best_lfd_nr"])} "
                             + $"fili {Zahl(p["dadp_best_key_fili"])} best {Zahl(p["dadp_best_menge"])} status {Zahl(p["dadp_status"])}")
                .ToArray();

        [Fact]
        public void OffeneDesAdvsBekommenLieferantFilialeArtikelUndAuftragspositionenUndEineUnbekannteEanBleibtOffen()
        {
            // Order 4711 has no supplier order number, and LS4711 points to it with RFF+ON A4711.
            // LS4712 carries only RFF+VN 99, which equals the supplier order number stored on
            // order 4712.
            LegeAuftragAn(4711, null, "3,5002,2,100,10", "4,5003,3,100,2");
            LegeAuftragAn(4712, "99", "1,5002,2,200,3");

            // the unknown EAN leaves LS4711 without order data: reported, but the other positions are matched and saved
            ImportiereUndGleicheAb(_ZweiDesAdvs, 1);

            var koepfe = TestDatenbank.Lese("SELECT * FROM dbo.dadk ORDER BY dadk_lieferscheinnummer");
            Assert.Equal(new int?[] { 10, 10 }, koepfe.Select(k => Zahl(k["dadk_key_lief"])));
            Assert.Equal(new int?[] { 100, 200 }, koepfe.Select(k => Zahl(k["dadk_key_fili"])));
            // Status is 1 where less arrived than ordered (4 of 10) and 2 where the quantity
            // covers the line (2 of 2). The unknown EAN keeps no group, order or branch, with
            // ordered quantity 0 and status 0.
            Assert.Equal(new[]
            {
                "4001234567891 4 5002 4711/3 fili 100 best 10 status 1",
                "4001234567892 2 5003 4711/4 fili 100 best 2 status 2",
                "4009999999999 1  / fili  best 0 status 0"
            }, Positionen("LS4711"));
            Assert.Equal(new[] { "4001234567891 3 5002 4712/1 fili 200 best 3 status 2" }, Positionen("LS4712"));
            // the catalogue article was taken over for the DESADV's supplier
            Assert.Equal(10, Zahl(TestDatenbank.Lese("SELECT aean_key_lief FROM dbo.aean WHERE aean_ean13 = '4001234567892'").Single()["aean_key_lief"]));
        }

        [Fact]
        public void OhneZeileFuerDieFilialeDesDesAdvGehtDieOffeneZeileDerFiliale0VorDerEinerAnderenFiliale()
        {
            LegeAuftragAn(4711, null, "1,5001,1,200,5", "2,5001,1,0,5");
            // The received quantity is NULL rather than 0 here, and the matching must still treat
            // the lines as open.
            TestDatenbank.FuehreAus("UPDATE dbo.bpag SET bpag_eing_menge = NULL");   // nothing received yet

            ImportiereUndGleicheAb(@"UNB+UNOC:3+4043593000015:14+4098765000004:14+240115:1200+R1'
UNH+1+DESADV:D:96A:UN'
BGM+351+LS4711+9'
RFF+ON:A4711'
NAD+SU+4043593000015::9'
NAD+DP+4098765000011::9'
LIN+1++4001234567890:EN'
QTY+12:5'
UNT+8+1'
UNZ+1+R1'", 0);

            Assert.Equal(new[] { "4001234567890 5 5001 4711/2 fili 0 best 5 status 2" }, Positionen("LS4711"));
        }

        [Fact]
        public void EinePositionUeberZweiAuftragszeilenWirdGeteilt()
        {
            LegeAuftragAn(4711, null, "1,5001,1,100,5", "2,5001,1,100,5");

            // LS4710 has no positions: it is reported, and LS4711 after it is matched all the same
            var fehler = ImportiereUndGleicheAb(@"UNB+UNOC:3+4043593000015:14+4098765000004:14+240115:1200+R1'
UNH+1+DESADV:D:96A:UN'
BGM+351+LS4710+9'
NAD+SU+4043593000015::9'
NAD+DP+4098765000011::9'
UNT+5+1'
UNH+2+DESADV:D:96A:UN'
BGM+351+LS4711+9'
RFF+ON:A4711'
NAD+SU+4043593000015::9'
NAD+DP+4098765000011::9'
LIN+1++4001234567890:EN'
QTY+12:8'
UNT+8+2'
UNZ+2+R1'", 1);

            Assert.Contains("LS4710", fehler);
            Assert.DoesNotContain("LS4711", fehler);
            // No " at " in the output means the report carries no stack trace, only a message
            // naming LS4710.
            Assert.DoesNotContain(" at ", fehler);

            Assert.Equal(new[]
            {
                "4001234567890 5 5001 4711/1 fili 100 best 5 status 2",
                "4001234567890 3 5001 4711/2 fili 100 best 5 status 1"
            }, Positionen("LS4711"));
        }
    }
}
