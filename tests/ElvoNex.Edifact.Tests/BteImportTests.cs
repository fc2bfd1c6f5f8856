/*
 * Tests the BTE import end to end. Mails with attachments are put on the fixture's IMAP server,
 * Programm.Main runs with an import mode, and the tests check the rows in dadk/dadp or ordk/ordp,
 * where the files ended up under the Import/Bte transfer folder, and what is left in the inbox.
 * The constructor resets all of this before each test and inserts the one mail account that points
 * at the fixture's port. Another test feeds files straight into the folders to check rejection.
 * The last test checks BteReportHelper's number formats directly.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using ElvoNex.Edifact.Server;
using ElvoNex.Implementationen.Edifact;
using Xunit;

namespace ElvoNex.Edifact.Tests
{
    /// <summary>
    /// xUnit shares one server across the class but builds a new instance for every test, so the
    /// reset in the constructor runs before each test.
    /// </summary>
    public class BteImportTests : IClassFixture<BteImapServer>
    {
        /// <summary>
        /// Semicolon-separated lines: a header, one package line and two DESADV positions. The
        /// positions differ in EAN, article, size, colour, quantity (5 and 3) and price.
        /// </summary>
        private const string _DesAdv = @"BTEDES;LIEFERAVIS;4098765000004;4012345000009
VERPAC;00340123450000000018;1;CT;10.5;11.2;KGM;60;40;30;CMT;;00340123450000000018;00340123450000000018
DESADV;1;AUF-L-77;LS-4711;20240115;20240114;B-2002;1;20240110;4098765000004;4012345000009;4098765000011;4001234567890;ART-1;M;100;Blau;Hemd;5;PCE;AB-555;K-1;;;4098765000011;;;00340123450000000018;12.50
DESADV;2;AUF-L-77;LS-4711;20240115;20240114;B-2002;2;20240110;4098765000004;4012345000009;4098765000011;4001234567906;ART-2;L;200;Rot;Hose;3;PCE;AB-555;K-2;;;4098765000011;;;00340123450000000018;20.00";

        /// <summary>
        /// Header plus two ORDRSP positions of one order. The price fields 1250/2999 and 2000/4999
        /// are given in cents.
        /// </summary>
        private const string _OrdRsp = @"BTERSP;AUFTRAGSBESTAETIGUNG;4098765000004;4012345000009
ORDRSP;AB-556;9;20240110;AUF-L-78;MOBI-1;B-2002;20240201;20240205;4098765000004;4012345000009;4098765000011;4098765000004;4012345000009;EUR;;;1;;ACC;4001234567890;ART-1;K-1;M;100;Blau;Hemd;5;PCE;;;;1250;2999;;4098765000011;;
ORDRSP;AB-556;9;20240110;AUF-L-78;MOBI-1;B-2002;20240201;20240205;4098765000004;4012345000009;4098765000011;4098765000004;4012345000009;EUR;;;2;;ACC;4001234567906;ART-2;K-2;L;200;Rot;Hose;3;PCE;;;;2000;4999;;4098765000011;;";

        private readonly BteImapServer _Server;
        /// <summary>
        /// Import files land in its DesAdv and OrdRsp subfolders, and processed files move on into
        /// Old or Err below those.
        /// </summary>
        private readonly string _Bte = Path.Combine(ConfigurationManager.AppSettings["TransferPfad"], "Import", "Bte");

        public BteImportTests(BteImapServer server)
        {
            _Server = server;
            _Server.LeerePosteingang();
            if (Directory.Exists(_Bte))
            {
                Directory.Delete(_Bte, true);
            }
            // mkto is emptied, so the row inserted next is the only mail account. It has
            // mkto_loeschen = 1, which the OrdRsp test turns off.
            TestDatenbank.Leere("dadk", "dadp", "ordk", "ordp", "mkto");
            // mkto_passwort: "geheim" encrypted as ElvoNexCryptoProvider decrypts it (AES-256-CBC, key SHA-256, IV MD5 of "ElvoNex")
            TestDatenbank.FuehreAus("INSERT INTO dbo.mkto (mkto_mandant, mkto_key_mkto, mkto_bez, mkto_server, mkto_port, mkto_ssl_tls, "
                + "mkto_login, mkto_passwort, mkto_verbindungsart, mkto_session_max_email, mkto_mailabruf_format, mkto_loeschen) "
                + $"VALUES (1, 1, 'BTE-Abruf', '127.0.0.1', {_Server.Port}, 0, '{BteImapServer.Benutzer}', 'J09f54E8arVuvKKFzfaSkg==', 0, 0, 'BTE', 1)");
        }

        [Fact]
        public void BteDesAdvAusDemMailanhangWirdZuDadkUndDadpUndDieMailGeloescht()
        {
            // two deliveries under one attachment name, which a file in Old from an earlier day bears too
            Directory.CreateDirectory(Path.Combine(_Bte, "DesAdv", "Old"));
            // An earlier file with the same name as both new attachments is already in Old.
            File.WriteAllText(Path.Combine(_Bte, "DesAdv", "Old", "LIEFERAVIS.des"), string.Empty);
            _Server.LegeMailAb("DESADV 4711", "LIEFERAVIS.des", _DesAdv);
            _Server.LegeMailAb("DESADV 4712", "LIEFERAVIS.des", _DesAdv.Replace("LS-4711", "LS-4712"));
            // A third mail with another attachment name, which is expected to stay unread in the
            // inbox.
            _Server.LegeMailAb("Rechnung 4711", "RECHNUNG_4711.des", _DesAdv);

            // The second run finds nothing new: afterwards dadk still holds exactly two heads.
            Assert.Equal(0, Programm.Main(new[] { "BteDesAdv" }));
            Assert.Equal(0, Programm.Main(new[] { "BteDesAdv" }));

            var koepfe = TestDatenbank.Lese("SELECT * FROM dbo.dadk ORDER BY dadk_dateiname");
            // The second delivery of the same attachment name is stored as LIEFERAVIS_1.des.
            Assert.Equal(new[] { "LIEFERAVIS.des", "LIEFERAVIS_1.des" }, koepfe.Select(k => (string)k["dadk_dateiname"]));
            var kopf = koepfe[0];
            Assert.Equal("AB-555", kopf["dadk_nachrichtenid"]);
            // The header's second GLN becomes the sender, and the DESADV line's third GLN becomes
            // the branch.
            Assert.Equal("4012345000009", kopf["dadk_gln_ersteller"]);
            Assert.Equal("4098765000011", kopf["dadk_gln_filiale"]);
            Assert.Equal(new DateTime(2024, 1, 15), kopf["dadk_lieferdatum"]);
            var positionen = TestDatenbank.Lese("SELECT * FROM dbo.dadp WHERE dadp_key_dadk = " + kopf["dadk_key_dadk"] + " ORDER BY dadp_key_dadp");
            // Position keys restart at 1 under each head.
            Assert.Equal(new[] { 1, 2 }, positionen.Select(p => Convert.ToInt32(p["dadp_key_dadp"])));
            Assert.Equal(new[] { "4001234567890", "4001234567906" }, positionen.Select(p => (string)p["dadp_ean"]));
            Assert.Equal(new[] { 5, 3 }, positionen.Select(p => Convert.ToInt32(p["dadp_menge"])));
            Assert.Equal("LS-4711", positionen[0]["dadp_lieferscheinnummer"]);
            Assert.Equal("00340123450000000018", positionen[0]["dadp_paketnummer"]);
            // The second head carries LS-4712, so each mail's attachment was parsed on its own.
            Assert.Equal(new[] { "LS-4712", "LS-4712" }, TestDatenbank.Lese("SELECT * FROM dbo.dadp WHERE dadp_key_dadk = " + koepfe[1]["dadk_key_dadk"])
                .Select(p => (string)p["dadp_lieferscheinnummer"]));
            // Three files in Old: the earlier empty one plus both deliveries, so none overwrote
            // another.
            Assert.Equal(3, Directory.GetFiles(Path.Combine(_Bte, "DesAdv", "Old")).Length);
            Assert.Empty(Directory.GetFiles(Path.Combine(_Bte, "DesAdv")));
            // Both DESADV mails were deleted because mkto_loeschen is 1. The mail with the other
            // attachment remains, still unread.
            Assert.Equal(new[] { "Rechnung 4711" }, _Server.Posteingang());
        }

        [Fact]
        public void BteOrdRspAusDemMailanhangWirdZuOrdkUndOrdpUndDieMailNurAlsGelesenMarkiert()
        {
            // With deletion off, the imported mail must stay in the inbox, marked \Seen.
            TestDatenbank.FuehreAus("UPDATE dbo.mkto SET mkto_loeschen = 0");
            // a second order (AUF-L-79) in the same file
            var zweiterAuftrag = _OrdRsp.Split('\n').Last().Replace("AUF-L-78", "AUF-L-79").Replace("B-2002", "B-2003");
            _Server.LegeMailAb("ORDRSP AB-556", "AB-556.rsp", _OrdRsp + "\n" + zweiterAuftrag);

            Assert.Equal(0, Programm.Main(new[] { "BteOrdRsp" }));

            var koepfe = TestDatenbank.Lese("SELECT * FROM dbo.ordk ORDER BY ordk_auftragsnummer_lieferant");
            Assert.Equal(new[] { "B-2002", "B-2003" }, koepfe.Select(k => (string)k["ordk_auftragsnummer_haendler"]));
            var kopf = koepfe[0];
            Assert.Equal("BTE", kopf["ordk_format"]);
            Assert.Equal("AB-556.rsp", kopf["ordk_dateiname"]);
            Assert.Equal("AUF-L-78", kopf["ordk_auftragsnummer_lieferant"]);
            Assert.Equal("B-2002", kopf["ordk_auftragsnummer_haendler"]);
            Assert.Equal(new DateTime(2024, 2, 1), kopf["ordk_liefertermin_von"]);
            var positionen = TestDatenbank.Lese("SELECT * FROM dbo.ordp WHERE ordp_key_ordk = " + kopf["ordk_key_ordk"] + " ORDER BY ordp_key_ordp");
            Assert.Equal(new[] { 1, 2 }, positionen.Select(p => Convert.ToInt32(p["ordp_key_ordp"])));
            Assert.Equal("4001234567906", positionen[1]["ordp_ean"]);
            Assert.Equal(3, Convert.ToInt32(positionen[1]["ordp_menge"]));
            // The cent fields are turned into amounts: 2000 becomes 20.00 and 4999 becomes 49.99.
            Assert.Equal(20.00m, Convert.ToDecimal(positionen[1]["ordp_ek_netto"]));
            Assert.Equal(49.99m, Convert.ToDecimal(positionen[1]["ordp_vk_soll"]));
            Assert.True(File.Exists(Path.Combine(_Bte, "OrdRsp", "Old", "AB-556.rsp")));
            // The second head holds only the one position copied from the last line.
            Assert.Equal("4001234567906", TestDatenbank.Lese("SELECT * FROM dbo.ordp WHERE ordp_key_ordk = " + koepfe[1]["ordk_key_ordk"]).Single()["ordp_ean"]);
            Assert.Equal(new[] { "ORDRSP AB-556 (gelesen)" }, _Server.Posteingang());

            // The mail is still in the inbox, but a second run adds no heads.
            Assert.Equal(0, Programm.Main(new[] { "BteOrdRsp" }));
            Assert.Equal(2, TestDatenbank.Lese("SELECT * FROM dbo.ordk").Count);
        }

        /// <summary>
        /// Files are placed in the import folders directly, without mail. MENGE.des has a
        /// non-numeric quantity, and DATUM.rsp has a dashed date where yyyyMMdd is expected.
        /// </summary>
        [Fact]
        public void EineVomFormatAbgelehnteZeileLegtDieDateiNachErrUndWirdGemeldet()
        {
            var desAdv = Directory.CreateDirectory(Path.Combine(_Bte, "DesAdv")).FullName;
            File.WriteAllText(Path.Combine(desAdv, "GUT.des"), _DesAdv);
            File.WriteAllText(Path.Combine(desAdv, "MENGE.des"), _DesAdv.Replace(";Hose;3;", ";Hose;DREI;"));
            var ordRsp = Directory.CreateDirectory(Path.Combine(_Bte, "OrdRsp")).FullName;
            File.WriteAllText(Path.Combine(ordRsp, "DATUM.rsp"), _OrdRsp.Replace(";9;20240110;AUF-L-78", ";9;2024-01-10;AUF-L-78"));

            // Exit code 1 reports that a file was rejected.
            Assert.Equal(1, Programm.Main(new[] { "BteDesAdv" }));
            Assert.Equal(1, Programm.Main(new[] { "BteOrdRsp" }));

            // Only GUT.des is stored, with both positions. The rejected files add no head at all.
            Assert.Equal("GUT.des", TestDatenbank.Lese("SELECT * FROM dbo.dadk").Single()["dadk_dateiname"]);
            Assert.Equal(2, TestDatenbank.Lese("SELECT * FROM dbo.dadp").Count);
            Assert.Empty(TestDatenbank.Lese("SELECT * FROM dbo.ordk"));
            Assert.True(File.Exists(Path.Combine(desAdv, "Old", "GUT.des")));
            Assert.True(File.Exists(Path.Combine(desAdv, "Err", "MENGE.des")));
            Assert.True(File.Exists(Path.Combine(ordRsp, "Err", "DATUM.rsp")));
        }

        /// <summary>
        /// Quantities carry their sign after the digits: 5 gives "5+", -5 gives "5-", 0 gives "0+".
        /// Prices are written in cents, with a leading minus: 12.5 gives "1250", -7.99 gives
        /// "-799", 0.5 gives "050". The date drops its time and comes as yyyyMMdd. A null int gives
        /// an empty string.
        /// </summary>
        [Fact]
        public void BteReportHelperSchreibtMengenMitNachgestelltemVorzeichenUndPreiseInCent()
        {
            Assert.Equal(new[] { "5+", "5-", "0+" }, new[] { 5, -5, 0 }.Select(BteReportHelper.FormatiereMengeNumerisch));
            Assert.Equal(new[] { "1250", "123450", "-799", "050" }, new[] { 12.5m, 1234.5m, -7.99m, 0.5m }.Select(BteReportHelper.FormatierePreisNumerisch));
            Assert.Equal("20240205", BteReportHelper.FormatiereDatum(new DateTime(2024, 2, 5, 13, 45, 0)));
            Assert.Equal(new[] { "42", "-3", "" }, new int?[] { 42, -3, null }.Select(BteReportHelper.FormatiereInt));
        }
    }
}
