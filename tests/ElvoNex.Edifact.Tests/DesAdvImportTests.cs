/*
 * Tests the DESADV file import, run as Programm.Main with a mode, the transfer folder, a subfolder
 * and a file pattern. EDIFACT files go through the EdiDesAdv mode and the comma-separated format
 * through FunDesadv. Each message or header block becomes one dadk head with its dadp positions.
 * Imported files are moved into an Old folder; a file that fails stays where it is, and the run
 * returns 1.
 */
using System.IO;
using System.Linq;
using ElvoNex.Edifact.Server;
using Xunit;

namespace ElvoNex.Edifact.Tests
{
    public class DesAdvImportTests
    {
        /// <summary>
        /// One message without BGM or NAD, giving one head with one position of quantity 5. Other
        /// tests reuse it with single values replaced.
        /// </summary>
        private const string _Dcc = @"UNB+UNOC:3+4043593000015:14+4098765000004:14+240115:1200+R'
UNH+1+DESADV:D:96A:UN'
LIN+1++4001234567890:EN'
QTY+12:5'
UNT+4+1'
UNZ+1+R'";

        /// <summary>
        /// Two messages from another sender: the first has two positions and the second one.
        /// Together with _Dcc the import yields three heads and four positions.
        /// </summary>
        private const string _EccZweiNachrichten = @"UNA:+.? '
UNB+UNOC:3+4399901988415:14+4098765000004:14+240116:0930+R2'
UNH+1+DESADV:D:96A:UN:EAN005'
BGM+351+LS-1001+9'
DTM+11:20240118:102'
RFF+ON:B-2002'
NAD+SU+4012345000009::9'
LIN+1++4001234567890:EN'
QTY+12:5'
LIN+2++4001234567906:EN'
QTY+12:3'
UNT+10+1'
UNH+2+DESADV:D:96A:UN:EAN005'
BGM+351+LS-1002+9'
LIN+1++4001234567913:EN'
QTY+12:7'
UNT+5+2'
UNZ+2+R2'";

        /// <summary>
        /// One header block of the comma-separated format: {0} is the delivery note number, {1} the
        /// ILN after DP and {2} the EAN of its single LIN line.
        /// </summary>
        private const string _FunKopf = @"""HDR"",""DESADV"",""{0}"",20240115,"""",,20240116,,""VA-1001"",,,,,""B-2002"",,,,,""SU"",""4012345000009"",""BY"",""4098765000004"",""DP"",""{1}"","""","""","""","""","""","""","""","""","""","""","""","""","""","""","""","""","""","""",""""
""PAC"",""1"",1,""CT"",""00340123450000000018""
""LIN"",1,""EN"",""{2}"",5,""VA-1001"",,,,,,""B-2002"",,,,,,"""",,"""","""",""""
""CNT"",1,5
";

        /// <summary>
        /// Only dadk and dadp are emptied, and the tests expect head keys counted from 1 after
        /// that.
        /// </summary>
        public DesAdvImportTests()
        {
            TestDatenbank.Leere("dadk", "dadp");
        }

        [Fact]
        public void EdifactDesAdvGibtJeNachrichtEinenKopfMitPositionenUndWirdNurEinmalGelesen()
        {
            var transfer = TestDatenbank.NeuerOrdner();
            var dcc = TestDatenbank.LegeDateiAn(transfer, "Import/DesAdv", "desadv1.edi", _Dcc);
            TestDatenbank.LegeDateiAn(transfer, "Import/DesAdv", "desadv2.edi", _EccZweiNachrichten);

            Assert.Equal(0, Programm.Main(new[] { "EdiDesAdv", transfer, "Import/DesAdv", "*.edi" }));

            var koepfe = TestDatenbank.Lese("SELECT * FROM dbo.dadk ORDER BY dadk_key_dadk");
            Assert.Equal(new[] { 1, 2, 3 }, koepfe.Select(k => System.Convert.ToInt32(k["dadk_key_dadk"])));
            var ls1001 = koepfe.Single(k => (string)k["dadk_lieferscheinnummer"] == "LS-1001");
            var positionen = TestDatenbank.Lese("SELECT * FROM dbo.dadp WHERE dadp_key_dadk = " + ls1001["dadk_key_dadk"] + " ORDER BY dadp_key_dadp");
            Assert.Equal(new[] { "4001234567890", "4001234567906" }, positionen.Select(p => (string)p["dadp_ean"]));
            Assert.Equal(3, System.Convert.ToInt32(positionen[1]["dadp_menge"]));
            Assert.Equal(4, TestDatenbank.Lese("SELECT * FROM dbo.dadp").Count);
            // After a successful import the file is moved to an Old folder beside it, its name
            // upper-cased with the extension .OLD.
            Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(dcc), "Old", "DESADV1.OLD")));

            // The same content, written back under the same name, must not be read again: the head
            // count stays 3 and the file is left in place.
            File.WriteAllText(dcc, _Dcc);
            Programm.Main(new[] { "EdiDesAdv", transfer, "Import/DesAdv", "*.edi" });
            Assert.Equal(3, TestDatenbank.Lese("SELECT * FROM dbo.dadk").Count);
            Assert.True(File.Exists(dcc));
        }

        [Fact]
        public void EinUnbekannterAbsenderWirdGemeldetUndDieDateiBleibt()
        {
            var transfer = TestDatenbank.NeuerOrdner();
            // Only the sender ILN in UNB changes; the run then returns 1, stores no head and
            // leaves the file in place.
            var datei = TestDatenbank.LegeDateiAn(transfer, "Import/DesAdv", "fremd.edi", _Dcc.Replace("4043593000015", "4000000000000"));

            Assert.Equal(1, Programm.Main(new[] { "EdiDesAdv", transfer, "Import/DesAdv", "*.edi" }));

            Assert.True(File.Exists(datei));
            Assert.Empty(TestDatenbank.Lese("SELECT * FROM dbo.dadk"));
        }

        [Fact]
        public void EineGebrocheneMengeWirdGemeldetUndDieDateiBleibt()
        {
            var transfer = TestDatenbank.NeuerOrdner();
            // A fractional quantity makes the run return 1 and keeps the file where it is.
            var datei = TestDatenbank.LegeDateiAn(transfer, "Import/DesAdv", "menge.edi", _Dcc.Replace("QTY+12:5'", "QTY+12:2.5'"));

            Assert.Equal(1, Programm.Main(new[] { "EdiDesAdv", transfer, "Import/DesAdv", "*.edi" }));
            Assert.True(File.Exists(datei));
        }

        [Fact]
        public void FunDesAdvMitZweiKopfblockenGibtZweiKoepfeMitEigenenSchluesseln()
        {
            var transfer = TestDatenbank.NeuerOrdner();
            // An ENV line is followed by two header blocks in one file. Each block must get its
            // own head key, and its position must point to that key.
            TestDatenbank.LegeDateiAn(transfer, "Import/DesAdv", "fun2.DESx",
                "\"ENV\",\"4012345000009\",\"4098765000004\",\"ICH0003\"\n"
                + string.Format(_FunKopf, "LS4712", "4098765000011", "4001234567890")
                + string.Format(_FunKopf, "LS4713", "4098765000028", "4001234567913"));

            Assert.Equal(0, Programm.Main(new[] { "FunDesadv", transfer, "Import/DesAdv", "*.DESx" }));

            var koepfe = TestDatenbank.Lese("SELECT * FROM dbo.dadk ORDER BY dadk_key_dadk");
            Assert.Equal(new[] { "LS4712", "LS4713" }, koepfe.Select(k => (string)k["dadk_lieferscheinnummer"]));
            Assert.Equal(new[] { 1, 2 }, koepfe.Select(k => System.Convert.ToInt32(k["dadk_key_dadk"])));
            var positionen = TestDatenbank.Lese("SELECT * FROM dbo.dadp ORDER BY dadp_key_dadk");
            Assert.Equal(new[] { "4001234567890", "4001234567913" }, positionen.Select(p => (string)p["dadp_ean"]));
            Assert.Equal(new[] { 1, 2 }, positionen.Select(p => System.Convert.ToInt32(p["dadp_key_dadk"])));
        }
    }
}
