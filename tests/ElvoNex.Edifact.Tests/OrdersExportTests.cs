/*
 * Exercises the EdiVersteller ORDERS export end to end: the constructor clears the fixture's FTP
 * and SMTP servers and the database tables, then seeds one Mandant, three branches, four suppliers
 * and five orders. Each test then calls Programm.Main in-process and checks the outcome. It checks
 * the EDIFACT or CSV files on the FTP server, the mail at the SMTP server, the copies under the
 * Gesendet folder, and the file names written back to edex, bkop, bpag and bpar. The private
 * helpers split a file into segments, check its envelope, and pick out the QTY and PRI segments of
 * one line item.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ElvoNex.Edifact.Server;
using MimeKit;
using Xunit;

namespace ElvoNex.Edifact.Tests
{
    // EdiVersteller (ORDERS export): Mandant GLN 4000001000005; branches 11 (GLN …0111), 12 (GLN …0128), 13 (no GLN);
    // orders 5001 DCC (supplier 101), 5002 ECC (102), 5003 FUN for two branches (103), 5004 by mail (104, mail account 1),
    // 5005 DCC for the branch without GLN.
    public class OrdersExportTests : IClassFixture<OrdersExportServer>
    {
        private const string _Mandant = "4000001000005";
        private readonly OrdersExportServer _Server;
        private readonly string _Ablage;

        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each test and every test
        /// starts from the same seeded data, a fresh export folder and an emptied fixture server.
        /// </summary>
        public OrdersExportTests(OrdersExportServer server)
        {
            _Server = server;
            _Server.Leere();
            // A new temp folder per test; it is stored as option 5002 below, and the tests look
            // inside it for the Gesendet copies.
            _Ablage = TestDatenbank.NeuerOrdner();
            TestDatenbank.Leere("mans", "opti", "lein", "fili", "lief", "adre", "edem", "mkto", "agru", "grps", "aean",
                "bkop", "bpar", "bpag", "bafs", "edex");
            // Fills edem_Server1, edem_Login, edem_Password_private and edem_Passives_Ftp in that
            // order, pointing every EDI format at the fixture's FTP port.
            var ftp = "'127.0.0.1:" + server.FtpPort + "', 'edi', 'edi-ftp', 1";
            TestDatenbank.FuehreAus(
                "INSERT INTO dbo.mans (mans_mandant, mans_ilnummer, mans_hauswaer) VALUES (1, '" + _Mandant + "', 'EUR')",
                "INSERT INTO dbo.opti (opti_mandant, opti_option, opti_wert) VALUES (1, 5002, '" + _Ablage + "')",
                @"INSERT INTO dbo.lein (lein_mandant, lein_key_lief, lein_benutze_sortiment_ean, lein_einheitlicher_liefertermin,
                    lein_auftragssplitting, lein_rechnungsempfaenger_filialebene) VALUES (1, 0, 0, 0, 0, 0)",
                @"INSERT INTO dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_ilnummer, fili_kurz) VALUES
                    (1, 11, 1, '4000001000111', 'Filiale Eins'), (1, 12, 2, '4000001000128', 'Filiale Zwei'), (1, 13, 3, NULL, 'Filiale Ohne GLN')",
                @"INSERT INTO dbo.lief (lief_mandant, lief_key_lief, lief_ilnummer, lief_kurz, lief_EDEM_Empf, lief_edi_abrufart, lief_key_mkto_versand) VALUES
                    (1, 101, '4012345000009', 'DCC-Lieferant', 1, 0, NULL), (1, 102, '4023456000008', 'ECC-Lieferant', 2, 0, NULL),
                    (1, 103, '4034567000007', 'FUN-Lieferant', 3, 0, NULL), (1, 104, '4045678000006', 'Mail-Lieferant', NULL, 1, 1)",
                "INSERT INTO dbo.adre (adre_mandant, adre_typ, adre_ansart, adre_key_adre, adre_email) VALUES (1, 1, 1, 104, 'bestellung@mail-lieferant.example')",
                @"INSERT INTO dbo.edem (edem_mandant, edem_edem, edem_format, edem_Server1, edem_Login, edem_Password_private, edem_Passives_Ftp, edem_Pfad_Order) VALUES
                    (1, 1, 'DCC', " + ftp + ", '/dcc'), (1, 2, 'ECC', " + ftp + ", '/ecc'), (1, 3, 'FUN', " + ftp + ", '/fun')",
                // mkto_passwort: 'geheim' encrypted as ElvoNexCryptoProvider does (AES-256-CBC, key SHA-256('ElvoNex'), IV MD5('ElvoNex'), Base64)
                @"INSERT INTO dbo.mkto (mkto_mandant, mkto_key_mkto, mkto_bez, mkto_name, mkto_adresse, mkto_empfaenger, mkto_server, mkto_port,
                    mkto_ssl_tls, mkto_login, mkto_passwort, mkto_verbindungsart, mkto_session_max_email, mkto_loeschen) VALUES
                    (1, 1, 'Bestellversand', 'ElvoNex Bestellwesen', 'bestellwesen@haendler.example', 'orders@mail-lieferant.example',
                     '127.0.0.1', " + server.SmtpPort + ", 0, 'bestellwesen', 'J09f54E8arVuvKKFzfaSkg==', 0, 0, 0)",
                "INSERT INTO dbo.agru (agru_mandant, agru_key_agru, agru_gg, agru_anr) VALUES (1, 1001, 1, 'ART-1001'), (1, 1002, 1, 'ART-1002')",
                "INSERT INTO dbo.grps (grps_mandant, grps_gg, grps_pos_ref, grps_groesse) VALUES (1, 1, 1, 'M'), (1, 1, 2, 'L')",
                @"INSERT INTO dbo.aean (aean_mandant, aean_ean13, aean_key_lief, aean_key_agru, aean_key_aaus, aean_pos_ref) VALUES
                    (1, '4001234500011', 101, 1001, 1, 1), (1, '4001234500028', 101, 1001, 1, 2), (1, '4001234500035', 102, 1002, 1, 1)",
                @"INSERT INTO dbo.bkop (bkop_mandant, bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bkop_statusWE, bkop_datum) VALUES
                    (1, 5001, 'A5001', 101, 0, '2024-02-01'), (1, 5002, 'A5002', 102, 0, '2024-02-02'), (1, 5003, 'A5003', 103, 0, '2024-02-03'),
                    (1, 5004, 'A''5004', 104, 0, '2024-02-04'), (1, 5005, 'A5005', 101, 0, '2024-02-05')",
                @"INSERT INTO dbo.bpar (bpar_mandant, bpar_bestnr, bpar_lfd_nr, bpar_key_agru, bpar_key_aaus, bpar_waer, bpar_kurs) VALUES
                    (1, 5001, 1, 1001, 1, 'EUR', 1), (1, 5002, 1, 1001, 1, 'EUR', 1), (1, 5002, 2, 1002, 1, 'EUR', 1),
                    (1, 5003, 1, 1001, 1, 'EUR', 1), (1, 5004, 1, 1001, 1, 'EUR', 1), (1, 5005, 1, 1001, 1, 'EUR', 1)",
                @"INSERT INTO dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_pos_ref, bpag_key_fili, bpag_menge, bpag_liefzeit, bpag_ek) VALUES
                    (1, 5001, 1, 1001, 1, 1, 11, 5, '2024-03-01', 12.50), (1, 5001, 1, 1001, 1, 2, 11, 3, '2024-03-01', 12.50),
                    (1, 5002, 1, 1001, 1, 1, 12, 4, '2024-03-05', 12.50), (1, 5002, 2, 1002, 1, 1, 12, 2, '2024-03-08', 19.90),
                    (1, 5003, 1, 1001, 1, 1, 11, 6, '2024-03-10', 12.50), (1, 5003, 1, 1001, 1, 2, 12, 7, '2024-03-10', 12.50),
                    (1, 5004, 1, 1001, 1, 1, 11, 1, '2024-03-15', 0.50), (1, 5005, 1, 1001, 1, 1, 13, 9, '2024-03-20', 12.50)");
        }

        [Fact]
        public void DccEccUndFunBestellungenLandenAufDemFtpServerUndImOrdnerGesendet()
        {
            // All three orders go through one run, and exit code 0 is expected when every one is
            // sent.
            Assert.Equal(0, Programm.Main(new[] { "EdiVersteller", "5001", "5002", "5003" }));

            // Expected name: Mandant GLN, supplier GLN, five digits, ORDERS, fourteen digits. The
            // DCC envelope goes to the supplier's own GLN.
            var dcc = _EinzigeDatei("dcc", @"^4000001000005_4012345000009_\d{5}_ORDERS_\d{14}\.EDI$");
            var segmente = _PruefeUmschlag("dcc", dcc, "4012345000009");
            Assert.Contains("NAD+SU+4012345000009::9", segmente);
            Assert.Contains("NAD+BY+" + _Mandant + "::9", segmente);
            Assert.Contains("NAD+DP+4000001000111::9", segmente);
            // Order 5001 has two bpag rows with pos_ref 1 (quantity 5) and pos_ref 2 (quantity 3).
            // The aean rows for supplier 101 map these to EANs …011 and …028. The price 12.50 is
            // written as 12.5.
            Assert.Equal("QTY+21:5:PCE PRI+AAA:12.5::EUP", _Position(segmente, "4001234500011"));
            Assert.Equal("QTY+21:3:PCE PRI+AAA:12.5::EUP", _Position(segmente, "4001234500028"));

            var ecc = _EinzigeDatei("ecc", @"^4000001000005_4023456000008_\d{5}_ORDERS_\d{14}\.EDI$");
            // The ECC envelope is addressed to a recipient other than the supplier's GLN, which
            // still appears in NAD+SU.
            segmente = _PruefeUmschlag("ecc", ecc, "4399901988415");
            Assert.Contains("NAD+SU+4023456000008::9", segmente);
            Assert.Contains("NAD+DP+4000001000128::9", segmente);
            Assert.Equal("QTY+21:4:PCE PRI+AAA:12.5::EUP", _Position(segmente, "4001234500011"));
            Assert.Equal("QTY+21:2:PCE PRI+AAA:19.9::EUP", _Position(segmente, "4001234500035"));

            // FUN: one CSV per branch
            var fun = Directory.GetFiles(Path.Combine(_Server.FtpWurzel, "fun")).Select(Path.GetFileName).OrderBy(n => n).ToList();
            // Order 5003 has rows for branches 11 and 12, so FUN yields one CSV file for each
            // branch.
            Assert.Equal(2, fun.Count);
            Assert.All(fun, n => Assert.Matches(@"^ORDER_\d{14}\.CSV$", n));
            var zeilen = fun.Select(n => File.ReadAllLines(Path.Combine(_Server.FtpWurzel, "fun", n))).ToList();
            // The first line of each CSV is the ENV line carrying the Mandant GLN and then the
            // supplier GLN.
            Assert.All(zeilen, z => Assert.StartsWith("\"ENV\",\"" + _Mandant + "\",\"4034567000007\",", z[0]));
            // The second line names the delivery branch by GLN, which tells the two files apart.
            var filiale1 = zeilen.Single(z => z[1].Contains("\"4000001000111\""));
            var filiale2 = zeilen.Single(z => z[1].Contains("\"4000001000128\""));
            Assert.StartsWith("\"KOP\",\"220\",\"A5003\",", filiale1[1]);
            Assert.Equal("\"LIN\",1,\"4001234500011\",6,12.5", filiale1[2]);
            // Each branch file numbers its LIN lines from 1 on its own, with EAN, quantity (6 and
            // 7) and price.
            Assert.Equal("\"LIN\",1,\"4001234500028\",7,12.5", filiale2[2]);

            // Each sent file must be moved from the export folder into Gesendet, not copied.
            foreach (var datei in new[] { dcc, ecc }.Concat(fun))
            {
                Assert.True(File.Exists(Path.Combine(_Ablage, "Gesendet", datei)), datei + " in Gesendet");
                Assert.False(File.Exists(Path.Combine(_Ablage, datei)), datei + " left in the export folder");
            }

            // One edex row per file sent, so order 5003 appears twice. Sorting makes the order of
            // the two FUN rows follow the file names, matching fun[0] and fun[1].
            var edex = TestDatenbank.Lese("SELECT edex_BestNr, edex_Format, edex_Datei FROM dbo.edex")
                .Select(e => e["edex_BestNr"] + " " + e["edex_Format"] + " " + e["edex_Datei"]).OrderBy(e => e);
            Assert.Equal(new[] { "5001 DCC " + dcc, "5002 ECC " + ecc, "5003 FUN " + fun[0], "5003 FUN " + fun[1] }, edex);
            // The DCC file name is written back to the order head, each of its bpag rows and its
            // bpar row.
            Assert.Equal(dcc, TestDatenbank.Lese("SELECT bkop_edi_datei FROM dbo.bkop WHERE bkop_bestnr = 5001").Single()["bkop_edi_datei"]);
            Assert.All(TestDatenbank.Lese("SELECT bpag_edi_datei FROM dbo.bpag WHERE bpag_bestnr = 5001"), z => Assert.Equal(dcc, z["bpag_edi_datei"]));
            Assert.Equal(dcc, TestDatenbank.Lese("SELECT bpar_edi_datei FROM dbo.bpar WHERE bpar_bestnr = 5001").Single()["bpar_edi_datei"]);
        }

        [Fact]
        public void ZweiGleicheZeilenEinerBestellungMitSortimentEanWerdenZusammengezaehlt()
        {
            // With sortiment EAN switched on, order 5006 has two positions for the same article,
            // size and branch, each with quantity 5.
            TestDatenbank.FuehreAus(
                "UPDATE dbo.lein SET lein_benutze_sortiment_ean = 1",
                "INSERT INTO dbo.bkop (bkop_mandant, bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bkop_statusWE, bkop_datum) VALUES (1, 5006, 'A5006', 101, 0, '2024-02-06')",
                "INSERT INTO dbo.bpar (bpar_mandant, bpar_bestnr, bpar_lfd_nr, bpar_key_agru, bpar_key_aaus, bpar_waer, bpar_kurs) VALUES (1, 5006, 1, 1001, 1, 'EUR', 1), (1, 5006, 2, 1001, 1, 'EUR', 1)",
                @"INSERT INTO dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_pos_ref, bpag_key_fili, bpag_menge, bpag_liefzeit, bpag_ek) VALUES
                    (1, 5006, 1, 1001, 1, 1, 11, 5, '2024-03-01', 12.50), (1, 5006, 2, 1001, 1, 1, 11, 5, '2024-03-01', 12.50)");

            Assert.Equal(0, Programm.Main(new[] { "EdiVersteller", "5006" }));

            var segmente = _PruefeUmschlag("dcc", _EinzigeDatei("dcc", @"\.EDI$"), "4012345000009");
            // The two rows come out as a single LIN with quantity 5 + 5 = 10.
            Assert.Equal("QTY+21:10:PCE PRI+AAA:12.5::EUP", _Position(segmente, "4001234500011"));
        }

        [Fact]
        public void BestellungEinesMailLieferantenKommtAlsAnhangVomMailkontoBeimSmtpServerAn()
        {
            Assert.Equal(0, Programm.Main(new[] { "EdiVersteller", "5004" }));

            // The mail supplier's file lands in Gesendet. Unlike the FTP names, its name has no
            // five-digit part.
            var gesendet = Directory.GetFiles(Path.Combine(_Ablage, "Gesendet")).Select(Path.GetFileName).Single();
            Assert.Matches(@"^4000001000005_4045678000006_ORDERS_\d{14}\.EDI$", gesendet);
            var mail = MimeMessage.Load(Directory.GetFiles(_Server.Mails).Single());
            // The login and sender come from the mail account row mkto. The recipient is
            // mkto_empfaenger, not the address in adre.
            Assert.Equal("bestellwesen", mail.Headers["X-Auth-Login"]);
            Assert.Equal("bestellwesen@haendler.example", mail.From.Mailboxes.Single().Address);
            Assert.Equal("orders@mail-lieferant.example", mail.To.Mailboxes.Single().Address);
            var anhang = (MimePart)mail.Attachments.Single();
            Assert.Equal(gesendet, anhang.FileName);
            using (var inhalt = new MemoryStream())
            {
                // Undoes the attachment's transfer encoding to get the raw file bytes.
                anhang.Content.DecodeTo(inhalt);
                var text = new StreamReader(new MemoryStream(inhalt.ToArray())).ReadToEnd();
                var segmente = _Segmente(text);
                Assert.StartsWith("UNB+UNOC:3+" + _Mandant + ":14+4045678000006:14+", segmente[1]);
                Assert.Equal("QTY+21:1:PCE PRI+AAA:0.5::EUP", _Position(segmente, "4001234500011"));
                // The order number A'5004 carries an apostrophe. It is checked in the raw text
                // because _Segmente would split at the released apostrophe as well.
                Assert.Contains("RFF+ON:A?'5004#1'", text);   // the apostrophe released, the segment not ended
            }
            Assert.Equal(gesendet, TestDatenbank.Lese("SELECT edex_Datei FROM dbo.edex WHERE edex_BestNr = 5004").Single()["edex_Datei"]);
        }

        [Fact]
        public void BestellungFuerFilialeOhneGlnWirdMitTextAbgelehntUndNichtsGesendet()
        {
            // Captures Console.Error to read the rejection text. The finally block restores it
            // even if Main throws, so later tests write to the real stream.
            var fehler = new StringWriter();
            var vorher = Console.Error;
            Console.SetError(fehler);
            int ergebnis;
            try
            {
                ergebnis = Programm.Main(new[] { "EdiVersteller", "5005" });
            }
            finally
            {
                Console.SetError(vorher);
            }

            // Exit code 1 marks the rejected order.
            Assert.Equal(1, ergebnis);
            Assert.Contains("Der Auftrag für Auftragsnummer A5005", fehler.ToString());
            Assert.Contains("Für die Filiale Filiale Ohne GLN ist keine GLN hinterlegt.", fehler.ToString());
            // Nothing may reach the FTP server or the export folder, and neither edex nor
            // bkop_edi_datei may be written.
            Assert.Empty(Directory.GetFiles(_Server.FtpWurzel, "*", SearchOption.AllDirectories));
            Assert.Empty(Directory.GetFiles(_Ablage, "*", SearchOption.AllDirectories));
            Assert.Empty(TestDatenbank.Lese("SELECT * FROM dbo.edex"));
            Assert.Null(TestDatenbank.Lese("SELECT bkop_edi_datei FROM dbo.bkop WHERE bkop_bestnr = 5005").Single()["bkop_edi_datei"]);
        }

        private string _EinzigeDatei(string ftpOrdner, string muster)
        {
            // Single fails the test unless the FTP folder holds exactly one file.
            var name = Path.GetFileName(Directory.GetFiles(Path.Combine(_Server.FtpWurzel, ftpOrdner)).Single());
            Assert.Matches(muster, name);
            return name;
        }

        private static List<string> _Segmente(string inhalt)
        {
            // Drops a leading byte order mark, splits at every apostrophe and discards empty
            // pieces. A trailing terminator yields an empty piece, and "UNA:+.? " loses its
            // reserved space to Trim.
            return inhalt.TrimStart('\uFEFF').Split('\'').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();
        }

        // UNA, UNB from the Mandant to the recipient, UNT counting UNH..UNT, UNZ with the UNB reference.
        private List<string> _PruefeUmschlag(string ftpOrdner, string datei, string empfaenger)
        {
            var segmente = _Segmente(File.ReadAllText(Path.Combine(_Server.FtpWurzel, ftpOrdner, datei)));
            // The UNA ends after the release character because Trim removed the reserved space.
            Assert.Equal("UNA:+.?", segmente[0]);
            Assert.StartsWith("UNB+UNOC:3+" + _Mandant + ":14+" + empfaenger + ":14+", segmente[1]);
            var unh = segmente.FindIndex(s => s.StartsWith("UNH+") && s.Contains("+ORDERS:D:96A:UN"));
            var unt = segmente.FindIndex(s => s.StartsWith("UNT+"));
            // The UNT count covers UNH through UNT inclusive; for UNH at index 2 and UNT at index
            // 20 it must be 19.
            Assert.Equal((unt - unh + 1).ToString(), segmente[unt].Split('+')[1]);
            // UNT repeats the message reference of UNH.
            Assert.Equal(segmente[unh].Split('+')[1], segmente[unt].Split('+')[2]);
            // UNZ reports one message and repeats the UNB control reference. That reference is
            // element 5 after the syntax, sender, recipient and date/time elements.
            Assert.Equal("UNZ+1+" + segmente[1].Split('+')[5], segmente.Last());
            return segmente;
        }

        // QTY and PRI of the line item with this EAN.
        private static string _Position(List<string> segmente, string ean)
        {
            var lin = segmente.FindIndex(s => s.StartsWith("LIN+") && s.EndsWith("+" + ean + ":EN"));
            Assert.True(lin >= 0, "LIN with " + ean);
            // Collects the segments after the LIN up to the next LIN or the UNS+S section
            // separator and keeps only QTY and PRI, joined by a space, e.g. "QTY+21:5:PCE
            // PRI+AAA:12.5::EUP".
            return string.Join(" ", segmente.Skip(lin + 1).TakeWhile(s => !s.StartsWith("LIN+") && s != "UNS+S")
                .Where(s => s.StartsWith("QTY+") || s.StartsWith("PRI+")));
        }
    }
}
