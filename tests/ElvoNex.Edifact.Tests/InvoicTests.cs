/*
 * Tests the EdiInvoic import and what is built from it, each test running the real program through
 * Programm.Main. A semicolon-separated file with D, K, P, M, R, PR and F lines is written into a
 * fresh transfer folder under Import/Invoic. After the import, the rows in ivod, ivok, ivop, ivom
 * and ivor are read back with TestDatenbank.Lese and compared with sums worked out from the file.
 * Further tests cover a repeated invoice number across two files and a file rejected for a bad
 * quantity. They also load a stored invoice through RechnungImplementation.HoleFuerKey and run
 * InvoicWeZuordnung, which writes wezi rows and sets status 6.
 */
using System;
using System.IO;
using System.Linq;
using ElvoNex.Edifact.Server;
using ElvoNex.Implementationen.Edifact;
using Implementationen;
using Xunit;

namespace ElvoNex.Edifact.Tests
{
    public class InvoicTests
    {
        // Two invoices: 1/Y2024/1 with an EAN with a leading zero, a second article, a freight line without quantity,
        // an invoice discount (R) and a position surcharge (PR); 1/Y2024/2 with one article and a positive R.
        private const string _Rechnungen = @"D;20240131;;12345;1;
K;4012345000009;1;Lieferant A;RE-1;1/Y2024/1;20240131;EUR;;0;0;125.00;23.75;0;0;148.75;148.75;0;20240131;;;;;;;;;;;;;20240229
P;1;1/Y2024/1;20240125;LS-1;20240125;;B-100;20240110;;;;04006381333931;ART-1;Artikel Eins;100.00;4;ST;25.00;30.00;19.00;
P;2;1/Y2024/1;20240125;LS-1;20240125;;B-100;20240110;;;;4006381333948;ART-2;Artikel Zwei;20.00;2;ST;10.00;12.00;19.00;
P;3;1/Y2024/1;;;;;;;;;;;FRACHT;Frachtkosten;5.00;0;ST;0;0;19.00;
M;1/Y2024/1;19.00;125.00;23.75
R;0;1/Y2024/1;ZR;-3.00;19.00;2.5;Rechnungsrabatt
PR;1;1/Y2024/1;PZ;2.00;0;Verpackung
K;4012345000009;1;Lieferant A;RE-2;1/Y2024/2;20240131;EUR;;0;0;25.00;4.75;0;0;29.75;29.75;0;20240131;;;;;;;;;;;;;20240229
P;1;1/Y2024/2;20240126;LS-2;20240126;;B-101;20240111;;;;4006381333955;ART-3;Artikel Drei;24.00;3;ST;8.00;10.00;19.00;
M;1/Y2024/2;19.00;25.00;4.75
R;0;1/Y2024/2;ZF;1.00;19.00;0;Mindermengenzuschlag
F;20240131;;12345;1;150.00;178.50";

        // A second file: 1/Y2024/2 sent again, then a new invoice 1/Y2024/3.
        private const string _ErneutGesendet = @"D;20240201;;12345;2;
K;4012345000009;1;Lieferant A;RE-2;1/Y2024/2;20240131;EUR;;0;0;25.00;4.75;0;0;29.75;29.75;0;20240131;;;;;;;;;;;;;20240229
P;1;1/Y2024/2;20240126;LS-2;20240126;;B-101;20240111;;;;4006381333955;ART-3;Artikel Drei;24.00;3;ST;8.00;10.00;19.00;
M;1/Y2024/2;19.00;25.00;4.75
K;4012345000009;1;Lieferant A;RE-3;1/Y2024/3;20240201;EUR;;0;0;50.00;9.50;0;0;59.50;59.50;0;20240201;;;;;;;;;;;;;20240301
P;1;1/Y2024/3;20240130;LS-3;20240130;;B-102;20240112;;;;4006381333931;ART-1;Artikel Eins;50.00;2;ST;25.00;30.00;19.00;
M;1/Y2024/3;19.00;50.00;9.50
F;20240201;;12345;2;74.00;89.25";

        /// <summary>
        /// xUnit creates a new instance for every test, so each test starts with these tables
        /// emptied; a table missing here keeps rows from earlier tests and can break the asserted
        /// keys and counts.
        /// </summary>
        public InvoicTests()
        {
            TestDatenbank.Leere("ivod", "ivok", "ivop", "ivom", "ivor", "wezi", "lief", "aean", "agru", "wkop", "wpar", "wpag", "opti", "akek", "adre", "dadp");
        }

        /// <summary>
        /// Writes the file into transfer/Import/Invoic, runs the EdiInvoic command with the *.ASC
        /// mask and asserts the exit code: 0 by default, 1 where a test expects rejection. Returns
        /// the path written, so callers can check whether the file was moved to Old or left in
        /// place. Passing the same transfer folder lets two imports share one import directory.
        /// </summary>
        private static string _Importiere(string datei, string inhalt, string transfer = null, int erwartet = 0)
        {
            transfer = transfer ?? TestDatenbank.NeuerOrdner();
            var pfad = TestDatenbank.LegeDateiAn(transfer, "Import/Invoic", datei, inhalt);
            Assert.Equal(erwartet, Programm.Main(new[] { "EdiInvoic", transfer, "Import/Invoic", "*.ASC" }));
            return pfad;
        }

        /// <summary>
        /// Database columns come back as boxed values of whatever numeric type the column has;
        /// converting to decimal lets them be compared with decimal literals such as 148.75m.
        /// </summary>
        private static decimal _Zahl(object wert)
        {
            return Convert.ToDecimal(wert);
        }

        [Fact]
        public void InvoicDateiWirdZuIvodIvokIvopIvomIvorMitSummenUndZuschlaegenUndNurEinmalGelesen()
        {
            // The lief row gives supplier 77 to invoices carrying the GLN. The agru rows tie
            // article 500 to supplier 77 and article 502 to supplier 78. The EAN of ART-2 has no
            // aean row.
            TestDatenbank.FuehreAus(
                "INSERT INTO dbo.lief (lief_mandant, lief_key_lief, lief_ilnummer) VALUES (1, 77, '4012345000009')",
                "INSERT INTO dbo.aean (aean_mandant, aean_ean13, aean_ean13_bereinigt, aean_key_agru, aean_key_aaus, aean_pos_ref) VALUES " +
                "(1, '4006381333931', '4006381333931', 500, 1, 3), (1, '4006381333955', '4006381333955', 502, 2, 5)",
                "INSERT INTO dbo.agru (agru_mandant, agru_key_agru, agru_key_lief) VALUES (1, 500, 77), (1, 502, 78)");
            var transfer = TestDatenbank.NeuerOrdner();
            // 1/Y2024/2 names no supplier GLN
            var datei = _Importiere("INV1.ASC", _Rechnungen.Replace("K;4012345000009;1;Lieferant A;RE-2", "K;;1;Lieferant A;RE-2"), transfer);

            // Both invoices come from one file, so there is a single ivod row; its sums equal the
            // F line's 150.00 and 178.50.
            var ivod = TestDatenbank.Lese("SELECT * FROM dbo.ivod").Single();
            Assert.Equal("INV1.ASC", ivod["ivod_dateiname"]);
            Assert.Equal(12345, Convert.ToInt32(ivod["ivod_mitgliedsnummer"]));
            Assert.Equal(150m, _Zahl(ivod["ivod_positionssumme"]));
            Assert.Equal(178.5m, _Zahl(ivod["ivod_bruttosumme"]));

            var koepfe = TestDatenbank.Lese("SELECT * FROM dbo.ivok ORDER BY ivok_key_ivok");
            Assert.Equal(new[] { "1/Y2024/1", "1/Y2024/2" }, koepfe.Select(k => (string)k["ivok_rechnungsnr"]));
            var re1 = koepfe[0];
            Assert.Equal(148.75m, _Zahl(re1["ivok_betrag_brutto"]));
            // Three P lines, the freight line included. The quantity 6 is 4 + 2 + 0, because the
            // freight line counts with quantity 0.
            Assert.Equal(3, Convert.ToInt32(re1["ivok_positionen"]));
            Assert.Equal(6, Convert.ToInt32(re1["ivok_menge"]));
            // 144 is 4 × 30.00 + 2 × 12.00 and 120 is 4 × 25.00 + 2 × 10.00: the per-piece prices
            // of the two articles times their quantities. The freight line adds nothing to either.
            Assert.Equal(144m, _Zahl(re1["ivok_ek_brutto"]));
            Assert.Equal(120m, _Zahl(re1["ivok_ek_netto"]));
            Assert.Equal(5m, _Zahl(re1["ivok_zuschlag"]));    // freight line without quantity
            Assert.Equal(-3m, _Zahl(re1["ivok_abschlag"]));   // negative R
            Assert.Equal(1m, _Zahl(koepfe[1]["ivok_zuschlag"])); // positive R
            // supplier from lief by the GLN, or through the article's agru where the invoice names no GLN
            Assert.Equal(new[] { 77, 78 }, koepfe.Select(k => Convert.ToInt32(k["ivok_key_lief"])));
            // article keys from aean by the cleaned EAN
            Assert.Equal(new[] { "1/1 500/1/3", "1/2 //", "1/3 //", "2/1 502/2/5" }, TestDatenbank.Lese("SELECT * FROM dbo.ivop ORDER BY ivop_key_ivok, ivop_key_ivop")
                .Select(p => $"{p["ivop_key_ivok"]}/{p["ivop_key_ivop"]} {p["ivop_key_agru"]}/{p["ivop_key_aaus"]}/{p["ivop_pos_ref"]}"));

            var positionen = TestDatenbank.Lese("SELECT * FROM dbo.ivop WHERE ivop_key_ivok = 1 ORDER BY ivop_key_ivop");
            Assert.Equal(3, positionen.Count);
            // The EAN is stored as sent. Its cleaned form drops the leading zero, so it equals the
            // aean_ean13_bereinigt value it was looked up by.
            Assert.Equal("04006381333931", positionen[0]["ivop_ean"]);
            Assert.Equal("4006381333931", positionen[0]["ivop_ean_bereinigt"]);
            Assert.Equal(0.5m, _Zahl(positionen[0]["ivop_kosten"]));         // PR 2.00 over 4 pieces
            // Total cost is the per-piece cost times the quantity: 0.5 × 4 = 2.
            Assert.Equal(2m, _Zahl(positionen[0]["ivop_gesamt_kosten"]));
            Assert.Equal(0m, _Zahl(positionen[1]["ivop_kosten"]));
            Assert.Single(TestDatenbank.Lese("SELECT * FROM dbo.ivop WHERE ivop_key_ivok = 2"));

            var mwst = TestDatenbank.Lese("SELECT * FROM dbo.ivom WHERE ivom_key_ivok = 1").Single();
            Assert.Equal(23.75m, _Zahl(mwst["ivom_betrag_mwst"]));
            var rabatte = TestDatenbank.Lese("SELECT * FROM dbo.ivor WHERE ivor_key_ivok = 1 ORDER BY ivor_kennzeichen");
            // Ordered by kennzeichen, so PR sorts before R. The R line carries position 0 in the
            // file and stays bound to no position.
            Assert.Equal(new[] { "PR", "R" }, rabatte.Select(r => (string)r["ivor_kennzeichen"]));
            Assert.Equal(1, Convert.ToInt32(rabatte[0]["ivor_key_ivop"]));   // PR bound to position 1
            Assert.Equal(0, Convert.ToInt32(rabatte[1]["ivor_key_ivop"]));
            Assert.Equal(-3m, _Zahl(rabatte[1]["ivor_netto_rabattbetrag"]));
            // After a successful import the .ASC file is moved into an Old subfolder with the
            // extension .OLD.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(datei), "Old", "INV1.OLD")));

            // Recreates the file under the same name. This time the K line of 1/Y2024/2 keeps its
            // GLN, so the content differs from the first import. The run still exits with 0, adds
            // no ivod row and leaves the file where it is.
            File.WriteAllText(datei, _Rechnungen);
            _Importiere("INV1.ASC", _Rechnungen, transfer);
            Assert.Single(TestDatenbank.Lese("SELECT * FROM dbo.ivod"));
            Assert.True(File.Exists(datei));
        }

        [Fact]
        public void EineBereitsImportierteRechnungsnummerWirdUebersprungenUndDerRestDerDateiGespeichert()
        {
            // no supplier with the GLN: the supplier address of this Mandant gives the key, not the one of Mandant 2
            TestDatenbank.FuehreAus("INSERT INTO dbo.adre (adre_mandant, adre_typ, adre_ansart, adre_key_adre, adre_gln) VALUES " +
                                    "(1, 1, 1, 88, '4012345000009'), (2, 1, 1, 99, '4012345000009')");
            // Both files go into the same transfer folder and are imported one after the other.
            var transfer = TestDatenbank.NeuerOrdner();
            _Importiere("INV1.ASC", _Rechnungen, transfer);
            var zweite = _Importiere("INV2.ASC", _ErneutGesendet, transfer);

            var dateien = TestDatenbank.Lese("SELECT * FROM dbo.ivod ORDER BY ivod_key_ivod");
            Assert.Equal(new[] { "INV1.ASC", "INV2.ASC" }, dateien.Select(d => (string)d["ivod_dateiname"]));
            var koepfe = TestDatenbank.Lese("SELECT * FROM dbo.ivok ORDER BY ivok_key_ivod, ivok_key_ivok");
            // INV2's first K line repeats 1/Y2024/2 and is skipped; 1/Y2024/3 is saved under ivod
            // 2. It gets ivok key 2, its place among the K lines of that file, so the skipped
            // invoice still uses up key 1.
            Assert.Equal(new[] { "1/1 1/Y2024/1", "1/2 1/Y2024/2", "2/2 1/Y2024/3" },
                koepfe.Select(k => k["ivok_key_ivod"] + "/" + k["ivok_key_ivok"] + " " + k["ivok_rechnungsnr"]));
            Assert.Equal(59.5m, _Zahl(koepfe[2]["ivok_betrag_brutto"]));
            // The constructor emptied lief, so no supplier matches the GLN; all three invoices get
            // 88 from the adre row of Mandant 1.
            Assert.All(koepfe, k => Assert.Equal(88, Convert.ToInt32(k["ivok_key_lief"])));
            // Only the saved invoice of INV2 has positions and a tax row; the skipped one leaves
            // nothing in ivop or ivom.
            var positionen = TestDatenbank.Lese("SELECT * FROM dbo.ivop WHERE ivop_key_ivod = 2");
            Assert.Equal(new[] { 2 }, positionen.Select(p => Convert.ToInt32(p["ivop_key_ivok"])));
            Assert.Equal(new[] { 2 }, TestDatenbank.Lese("SELECT * FROM dbo.ivom WHERE ivom_key_ivod = 2").Select(m => Convert.ToInt32(m["ivom_key_ivok"])));
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(zweite), "Old", "INV2.OLD")));
        }

        [Fact]
        public void EineZeileMitUngueltigerMengeWirdAbgelehntUndDieDateiBleibtLiegen()
        {
            // The quantity of ART-2 becomes the text "zwei". The program then returns 1.
            var datei = _Importiere("INVX.ASC", _Rechnungen.Replace("Artikel Zwei;20.00;2;", "Artikel Zwei;20.00;zwei;"), erwartet: 1);

            Assert.True(File.Exists(datei));
            // The bad line belongs to the first invoice, yet nothing from the file is stored, not
            // even the second invoice: the whole file is rejected and stays in Import/Invoic.
            Assert.Empty(TestDatenbank.Lese("SELECT * FROM dbo.ivod"));
            Assert.Empty(TestDatenbank.Lese("SELECT * FROM dbo.ivok"));
        }

        [Fact]
        public void RechnungWirdUeberIhrenSchluesselGeladenUndEinUnbekannterSchluesselGemeldet()
        {
            _Importiere("INV1.ASC", _Rechnungen);
            var parameter = Programm.ErzeugeServerParameter();
            var dienst = new RechnungImplementation();

            // Keys 1 and 1 load the first file's first invoice with its positions, tax rows and
            // discounts read back as typed objects.
            var rechnung = dienst.HoleFuerKey(parameter, 1, 1);
            Assert.Equal("1/Y2024/1", rechnung.Kopf.ivok_rechnungsnr);
            // Quantities 4, 2 and 0 of the three P lines; the freight line is kept with quantity
            // 0.
            Assert.Equal(new[] { 4, 2, 0 }, rechnung.Positionen.OrderBy(p => p.ivop_key_ivop).Select(p => p.ivop_menge));
            Assert.Equal(125m, rechnung.Mwst.Single().ivom_netto);
            // The R line at invoice level and the PR line on position 1.
            Assert.Equal(2, rechnung.Rabatte.Count);

            // Key 9 matches no invoice, so null is returned and the error is recorded in
            // dienst.Fehler rather than thrown.
            Assert.Null(dienst.HoleFuerKey(parameter, 1, 9));
            Assert.True(dienst.Fehler.HatFehler());
        }

        [Fact]
        public void RechnungspositionenWerdenDenWareneingaengenMitAnreizpraemieZugeordnetUndVollstaendigeAufStatus6Gesetzt()
        {
            // All three EANs map to articles of supplier 77, whose invoice check is switched on.
            // Goods receipt 900 holds two positions, for pos_ref 3 (4 pieces) and 4 (1 piece); 901
            // holds pos_ref 5 (3 pieces). Only the first wpag row has an akez, 5. The akek row
            // gives that akez a 10 % rate for supplier 77.
            TestDatenbank.FuehreAus(
                "INSERT INTO dbo.lief (lief_mandant, lief_key_lief, lief_ilnummer, lief_rechkontrol_aktiv) VALUES (1, 77, '4012345000009', 1)",
                "INSERT INTO dbo.aean (aean_mandant, aean_ean13, aean_ean13_bereinigt, aean_key_agru, aean_key_aaus, aean_pos_ref) VALUES " +
                "(1, '4006381333931', '4006381333931', 500, 1, 3), (1, '4006381333948', '4006381333948', 501, 1, 4), (1, '4006381333955', '4006381333955', 502, 1, 5)",
                "INSERT INTO dbo.agru (agru_mandant, agru_key_agru, agru_key_lief) VALUES (1, 500, 77), (1, 501, 77), (1, 502, 77)",
                // delivery note 00LS-1 of the goods receipt matches LS-1 of the invoice without its leading zeros
                "INSERT INTO dbo.wkop (wkop_mandant, wkop_key_wkop, wkop_Lieferschein_Lief, wkop_key_lief, wkop_Eingangsdatum) VALUES " +
                "(1, 900, '00LS-1', 77, '2024-01-26'), (1, 901, 'WE-901', 77, '2024-01-27')",
                // goods receipt 901 has its own delivery note number: LS-2 of the invoice is that of its DESADV position
                "INSERT INTO dbo.dadp (dadp_mandant, dadp_key_dadp, dadp_key_dadk, dadp_lieferscheinnummer, dadp_we_menge, dadp_menge, dadp_best_menge, " +
                "dadp_key_wkop, dadp_key_wpar, dadp_key_wpag, dadp_status, dadp_editor, dadp_editdat) VALUES (1, 1, 1, 'LS-2', 3, 3, 3, 901, 1, 3, 0, 1, '2024-01-27')",
                "INSERT INTO dbo.wpar (wpar_mandant, wpar_key_wkop, wpar_key_wpar, wpar_key_agru, wpar_key_aaus) VALUES (1, 900, 1, 500, 1), (1, 900, 2, 501, 1), (1, 901, 1, 502, 1)",
                "INSERT INTO dbo.wpag (wpag_mandant, wpag_key_wkop, wpag_key_wpar, wpag_key_wpag, wpag_pos_ref, wpag_menge, wpag_ek_brutto_anlage, wpag_ek_netto_anlage, wpag_key_akez) VALUES " +
                "(1, 900, 1, 1, 3, 4, 30, 25, 5), (1, 900, 2, 2, 4, 1, 12, 10, NULL), (1, 901, 1, 3, 5, 3, 10, 8, NULL)",
                "INSERT INTO dbo.opti (opti_mandant, opti_option, opti_wert) VALUES (1, 1317, '2')",
                "INSERT INTO dbo.akek (akek_mandant, akek_key_akek, akek_key_akez, akek_key_raba, akek_rabatt, akek_additiv, akek_key_lief, akek_datum_von) VALUES (1, 1, 5, 11, 10, 0, 77, '2024-01-01')");
            _Importiere("INV1.ASC", _Rechnungen);

            // first only the named invoice, then (without keys) all still open
            Assert.Equal(0, Programm.Main(new[] { "InvoicWeZuordnung", "1:2" }));
            Assert.Equal(new[] { 2 }, TestDatenbank.Lese("SELECT * FROM dbo.wezi").Select(z => Convert.ToInt32(z["wezi_key_ivok"])));
            Assert.Equal(0, Programm.Main(new[] { "InvoicWeZuordnung" }));

            var zuordnungen = TestDatenbank.Lese("SELECT * FROM dbo.wezi ORDER BY wezi_key_ivok, wezi_key_ivop");
            // Format is ivod/ivok/ivop-wkop/wpar/wpag:quantity. Invoice 1 finds receipt 900
            // through LS-1 against 00LS-1. Invoice 2 finds receipt 901 through the dadp row with
            // LS-2. The freight position 1/1/3 gets no row, and 1/1/2 is assigned the 1 piece
            // received, not the 2 invoiced.
            Assert.Equal(new[] { "1/1/1-900/1/1:4", "1/1/2-900/2/2:1", "1/2/1-901/1/3:3" }, zuordnungen.Select(z =>
                z["wezi_key_ivod"] + "/" + z["wezi_key_ivok"] + "/" + z["wezi_key_ivop"] + "-" +
                z["wezi_key_wkop"] + "/" + z["wezi_key_wpar"] + "/" + z["wezi_key_wpag"] + ":" + z["wezi_menge"]));
            Assert.Equal(25m, _Zahl(zuordnungen[0]["wezi_ek_netto"]));
            Assert.Equal(3m, _Zahl(zuordnungen[0]["wezi_anreizpraemie_betrag"]));   // 10 % of EK brutto 30 (option 1317 = 2)
            Assert.Equal("RE-1", zuordnungen[0]["wezi_rechnungsnr_lief"]);

            // 1/1/2 has 2 invoiced but only 1 received: it and its invoice stay open
            Assert.Equal(new[] { 6, 0, 0, 6 }, TestDatenbank.Lese("SELECT ivop_status FROM dbo.ivop ORDER BY ivop_key_ivok, ivop_key_ivop")
                .Select(p => Convert.ToInt32(p["ivop_status"])));
            Assert.Equal(new[] { 0, 6 }, TestDatenbank.Lese("SELECT ivok_status FROM dbo.ivok ORDER BY ivok_key_ivok")
                .Select(k => Convert.ToInt32(k["ivok_status"])));
        }
    }
}
