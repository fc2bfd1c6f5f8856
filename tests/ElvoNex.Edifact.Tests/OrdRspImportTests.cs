/*
 * Tests three ORDRSP imports, each run through Programm.Main: the EdiOrdRsp command for EDIFACT
 * files, with and without a UNA segment, and the FunOrdRsp command for a quoted comma-separated
 * file. Each test writes files into a fresh transfer folder, runs the command with a file mask and
 * reads the resulting ordk and ordp rows. The constructor empties ordk, ordp and mwst before every
 * test.
 */
using System.IO;
using System.Linq;
using ElvoNex.Edifact.Server;
using Xunit;

namespace ElvoNex.Edifact.Tests
{
    public class OrdRspImportTests
    {
        /// <summary>
        /// Header with an order reference RFF+ON, EUR and a TAX rate of 19; two LIN positions, each
        /// with quantity QTY+21, date DTM+2 and price PRI+AAA.
        /// </summary>
        private const string _Dcc = @"UNA:+.? '
UNB+UNOC:3+4043593000015:14+4098765000004:14+240115:1200+DCC1'
UNH+1+ORDRSP:D:96A:UN:EAN008'
BGM+231+AB-1001+29'
DTM+137:20240115:102'
RFF+ON:B-2002'
NAD+SU+4012345000009::9'
CUX+2:EUR:9'
TAX+7+VAT+++:::19+S'
LIN+1+5+4001234567890:EN'
QTY+21:5'
DTM+2:20240201:102'
PRI+AAA:12.50'
LIN+2+3+4001234567891:EN'
QTY+21:3'
DTM+2:20240205:102'
PRI+AAA:7.25'
UNS+S'
UNT+17+1'
UNZ+1+DCC1'";

        /// <summary>
        /// No UNA segment and no TAX segment; currency CHF and a single position.
        /// </summary>
        private const string _Ecc = @"UNB+UNOC:3+4399901988415:14+4098765000004:14+240116:0930+ECC1'
UNH+7+ORDRSP:D:96A:UN:EAN008'
BGM+231+AB-2002+4'
DTM+137:20240116:102'
RFF+ON:B-3003'
CUX+2:CHF:9'
LIN+1+5+4001234567906:EN'
QTY+21:10'
DTM+2:20240301:102'
PRI+AAA:20.00'
UNS+S'
UNT+11+7'
UNZ+1+ECC1'";

        public OrdRspImportTests()
        {
            TestDatenbank.Leere("ordk", "ordp", "mwst");
        }

        [Fact]
        public void DccUndEccOrdRspWerdenZuOrdkUndOrdpUndEinzweitesMalUebersprungen()
        {
            var transfer = TestDatenbank.NeuerOrdner();
            var dcc = TestDatenbank.LegeDateiAn(transfer, "Import/OrdRsp", "ORDRSP_DCC_1.EDI", _Dcc);
            TestDatenbank.LegeDateiAn(transfer, "Import/OrdRsp", "ORDRSP_ECC_1.EDI", _Ecc);

            // Both files are read in one run with the *.EDI mask.
            Assert.Equal(0, Programm.Main(new[] { "EdiOrdRsp", transfer, "Import/OrdRsp", "*.EDI" }));

            var koepfe = TestDatenbank.Lese("SELECT * FROM dbo.ordk ORDER BY ordk_key_ordk");
            // The DCC file gets the first ordk key and the ECC file the second.
            Assert.Equal(new[] { "DCC", "ECC" }, koepfe.Select(k => (string)k["ordk_format"]));
            Assert.Equal("B-2002", koepfe[0]["ordk_auftragsnummer_haendler"]);
            var positionen = TestDatenbank.Lese("SELECT * FROM dbo.ordp ORDER BY ordp_key_ordk, ordp_key_ordp");
            // Two positions from the DCC message plus one from the ECC message.
            Assert.Equal(3, positionen.Count);
            Assert.Equal("4001234567891", positionen[1]["ordp_ean"]);
            Assert.Equal(3, System.Convert.ToInt32(positionen[1]["ordp_menge"]));
            Assert.Equal(7.25m, System.Convert.ToDecimal(positionen[1]["ordp_ek_netto"]));
            // The position itself has no TAX segment; the 19 matches the rate in the DCC header.
            Assert.Equal(19m, System.Convert.ToDecimal(positionen[1]["ordp_mwst_proz"]));
            Assert.Equal("CHF", positionen[2]["ordp_ek_waer"]);
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(dcc), "Old", "ORDRSP_DCC_1.OLD")));

            // Puts the same DCC content back under its old name and runs again; the exit code is
            // not asserted. The second run adds no ordk row and leaves the file in place instead
            // of moving it to Old.
            File.WriteAllText(dcc, _Dcc);
            Programm.Main(new[] { "EdiOrdRsp", transfer, "Import/OrdRsp", "*.EDI" });
            Assert.Equal(2, TestDatenbank.Lese("SELECT * FROM dbo.ordk").Count);
            Assert.True(File.Exists(dcc));
        }

        [Theory]
        [InlineData("DTM+2:20240201:102", "DTM+35:20240220:102")]
        [InlineData("QTY+21:5'", "QTY+21:5.5'")]
        public void EinPositionsdatumMitUnbekanntemQualifierOderEineGebrocheneMengeWirdGemeldet(string segment, string fehlerhaft)
        {
            var transfer = TestDatenbank.NeuerOrdner();
            // Each replacement touches only the first position: date qualifier 35 instead of 2, or
            // quantity 5.5 instead of 5. The second position keeps QTY+21:3.
            var datei = TestDatenbank.LegeDateiAn(transfer, "Import/OrdRsp", "ORDRSP_DTM.EDI", _Dcc.Replace(segment, fehlerhaft));

            // Either change makes the run return 1 and keeps the file out of Old.
            Assert.Equal(1, Programm.Main(new[] { "EdiOrdRsp", transfer, "Import/OrdRsp", "*.EDI" }));
            Assert.True(File.Exists(datei));
        }

        [Fact]
        public void FunOrdRspWirdZuOrdkUndOrdpMitMehrwertsteuerDesMandanten()
        {
            // The FUN file names no tax rate; the 19 asserted for the position matches this mwst
            // row.
            TestDatenbank.FuehreAus("INSERT INTO dbo.mwst VALUES (1, 1, 19)");
            var transfer = TestDatenbank.NeuerOrdner();
            // ENV, KOP, LIN and CNT lines; the single LIN line gives EAN, quantity 5 and price
            // 12.50. The mask used below is *.ORDx.
            TestDatenbank.LegeDateiAn(transfer, "Import/FunOrdRsp", "ORDRSP_1.ORDx", @"""ENV"",""4012345000009"",""4098765000004"",""ICH0002""
""KOP"",""ORDRSP"",""AB-555"",20240110,"""",""B-2002"",,""4012345000009"",""4098765000004"",""4098765000011"",20240201,,,""EUR""
""LIN"",1,""4001234567890"",5,12.50
""CNT"",1,5");

            Assert.Equal(0, Programm.Main(new[] { "FunOrdRsp", transfer, "Import/FunOrdRsp", "*.ORDx" }));

            var kopf = TestDatenbank.Lese("SELECT * FROM dbo.ordk").Single();
            Assert.Equal("FUN", kopf["ordk_format"]);
            Assert.Equal("AB-555", kopf["ordk_auftragsnummer_lieferant"]);
            var position = TestDatenbank.Lese("SELECT * FROM dbo.ordp").Single();
            Assert.Equal(5, System.Convert.ToInt32(position["ordp_menge"]));
            Assert.Equal(19m, System.Convert.ToDecimal(position["ordp_mwst_proz"]));
        }
    }
}
