/*
 * Tests the program's SOAP services end to end against the running Dienste process and the SMTP
 * server of OrdersExportServer, both shared by all tests of the class as fixtures. Each test
 * empties the tables it touches and writes rows straight into the database with TestDatenbank. It
 * then either calls a service contract through a channel built by _Kanal, or stores through a
 * service and reads the rows back. The answers are checked against the seeded values, including
 * how errors come back: as a FehlerObjekt in the result or as a FaultException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using ElvoNex.Edifact.Server;
using ElvoNex.Implementationen.Edifact;
using ElvoNex.Implementationen.Edifact.Export;
using ElvoNex.Implementationen.Edifacts;
using GlobaleDefinitionen;
using Implementationen;
using Xunit;

namespace ElvoNex.Edifact.Tests
{
    // Dienste: SOAP calls (ChannelFactory over BasicHttpBinding) to the program's own host process; mail accounts are
    // checked against the SMTP server of OrdersExportServer (AUTH as bestellwesen/geheim).
    public class DiensteTests : IClassFixture<DiensteServer>, IClassFixture<OrdersExportServer>
    {
        /// <summary>
        /// Every call goes out as client 1 and editor 7; the status test expects editor 7 to end up
        /// in the changed row.
        /// </summary>
        private static readonly ServerParameter _Sp = new ServerParameter { Mandant = 1, Editor = 7, UserId = "EDI", Sprache = "de" };
        private readonly DiensteServer _Dienste;
        private readonly OrdersExportServer _Mailserver;

        /// <summary>
        /// The fixtures are created once per class and passed in; only the tables are emptied here,
        /// before every test.
        /// </summary>
        public DiensteTests(DiensteServer dienste, OrdersExportServer mailserver)
        {
            _Dienste = dienste;
            _Mailserver = mailserver;
            TestDatenbank.Leere("dadk", "dadp", "ordk", "ordp", "ivod", "ivok", "ivop", "ivom", "ivor", "exlo",
                "mans", "lein", "fili", "lief", "agru", "grps", "aean", "bkop", "bpar", "bpag");
        }

        [Fact]
        public void DesAdvKoepfeExportprotokollUndRechnungWerdenUeberDieDiensteGelesen()
        {
            // dadk 2 carries status 5, and exlo holds one ORDERS row and one INVOIC row, so each
            // filter below must single out one row.
            TestDatenbank.FuehreAus(
                @"INSERT INTO dbo.dadk (dadk_mandant, dadk_key_dadk, dadk_nachrichtenid, dadk_lieferscheinnummer, dadk_erstelldatum, dadk_status, dadk_editor, dadk_editdat)
                    VALUES (1, 1, 'M1', 'LS-1', '2024-01-15', 0, 1, '2024-01-15'), (1, 2, 'M2', 'LS-2', '2024-01-16', 5, 1, '2024-01-16')",
                @"INSERT INTO dbo.exlo (exlo_mandant, exlo_bkor_nummer_bis, exlo_sendedatum, exlo_zeitraum_von, exlo_zeitraum_bis, exlo_nachrichtennr, exlo_dateinr, exlo_exporttyp)
                    VALUES (1, 2001, '2024-01-10', '2024-01-01', '2024-01-10', 11, 3, 'ORDERS'), (1, 2002, '2024-01-12', '2024-01-10', '2024-01-12', 12, 4, 'INVOIC')",
                @"INSERT INTO dbo.ivok (ivok_mandant, ivok_key_ivod, ivok_key_ivok, ivok_lief_nr, ivok_rechnungsnr, ivok_rechnungsdatum, ivok_umsatz_netto_mwst_halb,
                    ivok_umsatz_netto_mwst_voll, ivok_betrag_mwst_halb, ivok_betrag_mwst_voll, ivok_betrag_brutto, ivok_skontierfaehiger_betrag, ivok_buchungsdatum,
                    ivok_editdat, ivok_editor, ivok_key_lief, ivok_positionen, ivok_menge, ivok_ek_brutto, ivok_ek_netto, ivok_zuschlag, ivok_abschlag, ivok_status,
                    ivok_anlagedatum, ivok_erledigt) VALUES (1, 7, 1, 1, '1/Y2024/1', '2024-01-31', 0, 100, 0, 19, 119, 119, '2024-01-31', '2024-01-31', 1, 0, 1, 1, 100, 100, 0, 0, 0, '2024-01-31', 0)",
                @"INSERT INTO dbo.ivop (ivop_mandant, ivop_key_ivod, ivop_key_ivok, ivop_key_ivop, ivop_positionsnr, ivop_artikelnr, ivop_gesamt_netto, ivop_menge,
                    ivop_netto, ivop_brutto, ivop_mwst_satz, ivop_status, ivop_editdat, ivop_kosten, ivop_gesamt_kosten, ivop_gesamt_ek_netto)
                    VALUES (1, 7, 1, 1, 1, 'ART-1', 100, 1, 100, 100, 19, 0, '2024-01-31', 0, 0, 100)",
                "INSERT INTO dbo.ivom (ivom_mandant, ivom_key_ivod, ivom_key_ivok, ivom_key_ivom, ivom_mwst_satz, ivom_netto, ivom_betrag_mwst, ivom_editdat) VALUES (1, 7, 1, 1, 19, 100, 19, '2024-01-31')");

            // Filtering on dadk_status 5 must pick only the second of the two seeded heads.
            var desAdv = _Kanal<IDadkService>("DadkImplementation").HoleAlleFuerFilter(_Sp, _Filter("dadk_status", 5)).Single();
            Assert.Equal("LS-2", desAdv.dadk_lieferscheinnummer);

            // Of the two export log rows only the ORDERS one matches; its bkor number 2001 and
            // file number 3 tell it apart from the INVOIC row.
            var export = _Kanal<IExloService>("ExloImplementation").HoleAlleFuerFilter(_Sp, _Filter("exlo_exporttyp", "ORDERS")).Single();
            Assert.Equal(2001, export.exlo_bkor_nummer_bis);
            Assert.Equal(3, export.exlo_dateinr);

            // 7 and 1 are the ivod and ivok keys of the seeded invoice. Its head, its single
            // position and its single VAT row come back in one object.
            var rechnung = _Kanal<IRechnungService>("RechnungImplementation").HoleFuerKey(_Sp, 7, 1);
            Assert.Equal("1/Y2024/1", rechnung.Kopf.ivok_rechnungsnr);
            Assert.Equal(119m, rechnung.Kopf.ivok_betrag_brutto);
            Assert.Equal("ART-1", rechnung.Positionen.Single().ivop_artikelnr);
            Assert.Equal(19m, rechnung.Mwst.Single().ivom_betrag_mwst);
        }

        [Fact]
        public void NachrichtenWerdenUeberDieDiensteGespeichertUndDerStatusEinerOrdRspPositionGesetzt()
        {
            // Head 1 has two positions, both with status 0, so a change to position 2 alone can be
            // told apart from one to the whole head.
            TestDatenbank.FuehreAus(
                @"INSERT INTO dbo.ordk (ordk_mandant, ordk_key_ordk, ordk_bestnr, ordk_erstelldatum, ordk_nachrichtenid, ordk_kommissionsware, ordk_anlagedatum,
                    ordk_editor, ordk_editdat, ordk_status, ordk_vorl_auftrag, ordk_nos_aktiv) VALUES (1, 1, 2002, '2024-01-10', 'O1', 0, '2024-01-10', 1, '2024-01-10', 0, 0, 0)",
                @"INSERT INTO dbo.ordp (ordp_mandant, ordp_key_ordk, ordp_key_ordp, ordp_ean, ordp_menge, ordp_editor, ordp_editdat, ordp_status)
                    VALUES (1, 1, 1, '4001234567890', 5, 1, '2024-01-10', 0), (1, 1, 2, '4001234567891', 3, 1, '2024-01-10', 0)");

            // Only position 2 of head 1 gets status 3. Position 1 must keep 0, and the changed
            // row's editor becomes 7 from _Sp.
            _PruefeOhneFehler(_Kanal<IOrdpService>("OrdpImplementation").SetzeStatus(_Sp, new Ordp { ordp_mandant = 1, ordp_key_ordk = 1, ordp_key_ordp = 2, ordp_status = 3 }));
            var positionen = TestDatenbank.Lese("SELECT * FROM dbo.ordp WHERE ordp_key_ordk = 1 ORDER BY ordp_key_ordp");
            Assert.Equal(new[] { 0, 3 }, positionen.Select(p => Convert.ToInt32(p["ordp_status"])));
            Assert.Equal(7, Convert.ToInt32(positionen[1]["ordp_editor"]));

            var jetzt = DateTime.Now;
            // New heads are sent without a head key. The rows are found afterwards by message id
            // or file name, and each position must carry the key the service gave its head.
            _PruefeOhneFehler(_Kanal<IDesAdvService>("DesAdvImplementation").Speichere(_Sp, new DespatchAdvice
            {
                Kopf = new Dadk { dadk_mandant = 1, dadk_nachrichtenid = "SOAP-D", dadk_erstelldatum = jetzt, dadk_editdat = jetzt, Status = ElementStatus.NeuEinzufuegen },
                Positionen = new List<Dadp> { new Dadp { dadp_mandant = 1, dadp_key_dadp = 1, dadp_ean = "4001234567899", dadp_menge = 4, dadp_editdat = jetzt, Status = ElementStatus.NeuEinzufuegen } }
            }));
            _PruefeOhneFehler(_Kanal<IOrdRspService>("OrdRspImplementation").Speichere(_Sp, new OrdRsp
            {
                Kopf = new Ordk { ordk_mandant = 1, ordk_nachrichtenid = "SOAP-O", ordk_erstelldatum = jetzt, ordk_anlagedatum = jetzt, ordk_editdat = jetzt, Status = ElementStatus.NeuEinzufuegen },
                Positionen = new List<Ordp> { new Ordp { ordp_mandant = 1, ordp_key_ordp = 1, ordp_ean = "4001234567892", ordp_menge = 2, ordp_editdat = jetzt, Status = ElementStatus.NeuEinzufuegen } }
            }));
            // The invoice nests a file head, one invoice with one position, and empty VAT and
            // discount lists; the check finds the invoice through the ivod key.
            _PruefeOhneFehler(_Kanal<IInvoicService>("InvoicImplementation").Speichere(_Sp, new Invoic
            {
                Kopf = new Ivod { ivod_mandant = 1, ivod_dateiname = "SOAP.ASC", ivod_anlagedatum = jetzt, ivod_editdat = jetzt, ivod_mitgliedsnummer = 12345, Status = ElementStatus.NeuEinzufuegen },
                Rechnungen = new List<Rechnung> { new Rechnung
                {
                    Kopf = new Ivok { ivok_mandant = 1, ivok_key_ivok = 1, ivok_rechnungsnr = "RE-SOAP", ivok_rechnungsdatum = jetzt, ivok_buchungsdatum = jetzt, ivok_anlagedatum = jetzt, ivok_editdat = jetzt },
                    Positionen = new List<Ivop> { new Ivop { ivop_mandant = 1, ivop_key_ivok = 1, ivop_key_ivop = 1, ivop_positionsnr = 1, ivop_ean = "4006381333931", ivop_menge = 1, ivop_editdat = jetzt } },
                    Mwst = new List<Ivom>(),
                    Rabatte = new List<Ivor>()
                } }
            }));

            var dadk = TestDatenbank.Lese("SELECT * FROM dbo.dadk WHERE dadk_nachrichtenid = 'SOAP-D'").Single();
            Assert.Equal(4, Convert.ToInt32(TestDatenbank.Lese("SELECT * FROM dbo.dadp WHERE dadp_key_dadk = " + dadk["dadk_key_dadk"]).Single()["dadp_menge"]));
            var ordk = TestDatenbank.Lese("SELECT * FROM dbo.ordk WHERE ordk_nachrichtenid = 'SOAP-O'").Single();
            Assert.Equal("4001234567892", TestDatenbank.Lese("SELECT * FROM dbo.ordp WHERE ordp_key_ordk = " + ordk["ordk_key_ordk"]).Single()["ordp_ean"]);
            var ivod = TestDatenbank.Lese("SELECT * FROM dbo.ivod WHERE ivod_dateiname = 'SOAP.ASC'").Single();
            Assert.Equal("RE-SOAP", TestDatenbank.Lese("SELECT * FROM dbo.ivok WHERE ivok_key_ivod = " + ivod["ivod_key_ivod"]).Single()["ivok_rechnungsnr"]);
        }

        [Fact]
        public void MailkontoAnmeldungWirdAmSmtpServerGeprueftUndEinFalschesKennwortGemeldet()
        {
            // the mail accounts themselves (logins, passwords) are no service: only the module's contracts are published
            Assert.Contains(_Dienste.Basisadresse + "MailAusMktoSender", _Dienste.Adressen);
            Assert.DoesNotContain(_Dienste.Basisadresse + "MktoImplementation", _Dienste.Adressen);
            var dienst = _Kanal<IMailAusMktoSender>("MailAusMktoSender");
            // mkto_passwort: "geheim" encrypted as ElvoNexCryptoProvider decrypts it
            var konto = new Mkto { mkto_mandant = 1, mkto_key_mkto = 1, mkto_bez = "Bestellversand", mkto_server = "127.0.0.1", mkto_port = _Mailserver.SmtpPort,
                mkto_login = "bestellwesen", mkto_passwort = "J03g11C2etMuaXEFtjpAez==" };

            // With the stored encrypted password the SMTP login succeeds; Fehler is printed only
            // as the assertion message.
            var ergebnis = dienst.PruefeMailVerbindungsdaten(_Sp, new ObservableCollection<Mkto> { konto });
            Assert.True(ergebnis.Erfolgreich(), ergebnis.Fehler.ToString());

            // The test expects the plain-text password, once set, to be used for the check instead
            // of the stored one. The login then fails, and the error names the account by
            // mkto_bez.
            konto.mkto_passwort_entschluesselt = "falsch";
            ergebnis = dienst.PruefeMailVerbindungsdaten(_Sp, new ObservableCollection<Mkto> { konto });
            Assert.False(ergebnis.Erfolgreich());
            Assert.Contains("Bestellversand", ergebnis.Fehler.ToString());
        }

        [Fact]
        public void EdiBestellpositionenWerdenUeberDenDienstGeladen()
        {
            // Seeds one order 5001 with a single bpar line and two bpag lines for pos_ref 1 and 2
            // of the same article. aean maps each pos_ref to its own EAN, which is how the
            // expected EAN:quantity pairs come about.
            TestDatenbank.FuehreAus(
                "INSERT INTO dbo.mans (mans_mandant, mans_ilnummer, mans_hauswaer) VALUES (1, '4000001000005', 'EUR')",
                @"INSERT INTO dbo.lein (lein_mandant, lein_key_lief, lein_benutze_sortiment_ean, lein_einheitlicher_liefertermin, lein_auftragssplitting,
                    lein_rechnungsempfaenger_filialebene) VALUES (1, 0, 0, 0, 0, 0)",
                "INSERT INTO dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_ilnummer) VALUES (1, 11, 1, '4000001000111')",
                "INSERT INTO dbo.lief (lief_mandant, lief_key_lief, lief_ilnummer, lief_kurz) VALUES (1, 101, '4012345000009', 'DCC-Lieferant')",
                "INSERT INTO dbo.agru (agru_mandant, agru_key_agru, agru_gg, agru_anr) VALUES (1, 1001, 1, 'ART-1001')",
                "INSERT INTO dbo.grps (grps_mandant, grps_gg, grps_pos_ref, grps_groesse) VALUES (1, 1, 1, 'M'), (1, 1, 2, 'L')",
                @"INSERT INTO dbo.aean (aean_mandant, aean_ean13, aean_key_lief, aean_key_agru, aean_key_aaus, aean_pos_ref)
                    VALUES (1, '4001234500011', 101, 1001, 1, 1), (1, '4001234500028', 101, 1001, 1, 2)",
                "INSERT INTO dbo.bkop (bkop_mandant, bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bkop_statusWE, bkop_datum) VALUES (1, 5001, 'A5001', 101, 0, '2024-02-01')",
                "INSERT INTO dbo.bpar (bpar_mandant, bpar_bestnr, bpar_lfd_nr, bpar_key_agru, bpar_key_aaus, bpar_waer, bpar_kurs) VALUES (1, 5001, 1, 1001, 1, 'EUR', 1)",
                @"INSERT INTO dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_pos_ref, bpag_key_fili, bpag_menge, bpag_liefzeit, bpag_ek)
                    VALUES (1, 5001, 1, 1001, 1, 1, 11, 5, '2024-03-01', 12.50), (1, 5001, 1, 1001, 1, 2, 11, 3, '2024-03-01', 12.50)");

            var positionen = _Kanal<IEdiBestellungPositionService>("EdiBestellungPositionImplementation").LadeBestellungPositionen(_Sp, new List<int> { 5001 });

            // The order of the returned positions is not fixed, so the pairs are sorted before
            // they are compared.
            Assert.Equal(new[] { "4001234500011:5", "4001234500028:3" },
                positionen.Select(p => p.aean_ean13 + ":" + p.Bpag.bpag_menge).OrderBy(x => x));
            // Each position carries its supplier, here 101 with the short name DCC-Lieferant.
            Assert.All(positionen, p => Assert.Equal("DCC-Lieferant", p.Lief.lief_kurz));
        }

        [Fact]
        public void OhneServerParameterMeldetDerDienstDenFehlerUndDerHostDientWeiter()
        {
            // A null ServerParameter on a call that returns an error object must come back as an
            // error naming the parameter.
            var ergebnis = _Kanal<IMailAusMktoSender>("MailAusMktoSender").PruefeMailVerbindungsdaten(null, new ObservableCollection<Mkto> { new Mkto() });
            Assert.False(ergebnis.Erfolgreich());
            Assert.Contains("serverParameter", ergebnis.Fehler.ToString());

            // On a call without an error object in its result, the same fault arrives as a
            // FaultException.
            var fehler = Assert.ThrowsAny<FaultException>(() => _Kanal<IDadkService>("DadkImplementation").HoleAlleFuerFilter(null, new List<Filterkriterium>()));
            Assert.DoesNotContain("serverParameter", fehler.Message);   // no exception details to the caller

            // A valid call right after the faults shows the host still answers; with no filter and
            // emptied tables the result is empty.
            Assert.Empty(_Kanal<IDadkService>("DadkImplementation").HoleAlleFuerFilter(_Sp, new List<Filterkriterium>()));
        }

        // Under Mono the hosts answer their first call only about a minute after opening (each host's receive loops
        // wait for thread-pool threads, which Mono adds slowly); the send timeout allows for that.
        private TVertrag _Kanal<TVertrag>(string klasse)
        {
            // Each call builds a fresh channel to the base address plus the implementation's class
            // name. The unlimited message size lets results above WCF's default receive limit
            // through.
            var bindung = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, SendTimeout = TimeSpan.FromMinutes(5) };
            return new ChannelFactory<TVertrag>(bindung, new EndpointAddress(_Dienste.Basisadresse + klasse)).CreateChannel();
        }

        /// <summary>
        /// Builds a one-element list: a database filter testing feld for equality with wert.
        /// </summary>
        private static List<Filterkriterium> _Filter(string feld, object wert) =>
            new List<Filterkriterium> { new Filterkriterium { Filtertyp = Filtertyp.Datenbank, Operator = Operator.Gleich, Tabellenfeld = feld, Wert = wert } };

        /// <summary>
        /// Fails with the error object's text as the message when it reports an error.
        /// </summary>
        private static void _PruefeOhneFehler(FehlerObjekt fehler) => Assert.False(fehler.HatFehler(), fehler.ToString());
    }

    // Its own program run: the class fixture above holds the port while DiensteTests runs.
    public class DiensteEndeTests
    {
        [Fact]
        public void DiensteEndenMitDerStandardeingabeUndGebenDenPortFrei()
        {
            // The constructor first waits until the port is free, so this run can start once the
            // DiensteTests fixture has released it.
            var dienste = new DiensteServer();

            dienste.Dispose(); // throws unless the program ends by itself with 0 when its standard input ends

            // Binding the same port again succeeds only if the ended program has released it;
            // otherwise Start throws and the test fails.
            var lauscher = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, new Uri(dienste.Basisadresse).Port);
            lauscher.Start();
            lauscher.Stop();
        }
    }
}
