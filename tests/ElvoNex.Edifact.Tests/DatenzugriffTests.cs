/*
 * Checks the module's data mappers against the test database. Each test seeds rows with raw
 * INSERTs and then checks what a mapper reads, counts or writes back. The constructor empties
 * every table used here, and xUnit builds a new instance per test, so each test starts on empty
 * tables. Most tests end with AendereUndFuegeNeuEin, which sends the first row read through
 * Speichere twice. Results are compared as strings from Zeilen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ElvoNex.Datenzugriff;
using ElvoNex.Implementationen.Edifact;
using GlobaleDefinitionen;
using Xunit;

namespace ElvoNex.Edifact.Tests
{
    // The module's mappers called directly on the SQL Server stand-in, each with its own statements
    // (the SELECT/UPDATE/INSERT of Speichere through AendereUndFuegeNeuEin), plus key generator and DESADV storage.
    public class DatenzugriffTests
    {
        /// <summary>
        /// SQL date literal used for every required date column of the seeded rows.
        /// </summary>
        private const string _D = "'2024-01-10'";
        /// <summary>
        /// Mandant 1 and editor 1. Rows seeded for mandant 1 are the ones the mappers should see,
        /// and changed rows are expected to carry editor 1.
        /// </summary>
        private static readonly ServerParameter _Sp = new ServerParameter { Mandant = 1, Editor = 1, UserId = "T" };

        /// <summary>
        /// Lists every table that any test here reads or writes, including the order, article and
        /// branch tables used for joins.
        /// </summary>
        public DatenzugriffTests()
        {
            TestDatenbank.Leere("ordk", "ordp", "dadk", "dadp", "ivod", "ivok", "ivop", "ivom", "ivor", "wezi", "exlo", "mans",
                "opti", "fili", "lief", "lein", "nose", "adre", "edem", "agru", "grps", "aean", "bkop", "bpar", "bpag", "bafs",
                "wkop", "wpar", "wpag");
        }

        [Fact]
        public void SpeichereEinesVorhandenenSchluesselsAendertStattEinzufuegen()
        {
            var mapper = new WeziMapper();
            // The first Speichere has no key, so it inserts. The mapper assigns a positive
            // wezi_key_wezi, as checked below.
            Pruefe(mapper.Speichere(_Sp, new Wezi
            {
                wezi_mandant = 1, wezi_key_ivod = 1, wezi_key_ivok = 1, wezi_key_ivop = 1, wezi_key_wkop = 50, wezi_key_wpar = 1,
                wezi_key_wpag = 1, wezi_menge = 2, wezi_rechnungsdatum = new DateTime(2024, 1, 10), wezi_editdat = DateTime.Now
            }));
            var zuordnung = mapper.HoleAlle(_Sp).Single();
            Assert.True(zuordnung.wezi_key_wezi > 0);

            zuordnung.wezi_menge = 4;
            // The same object now carries its key, so the save must update: the table keeps one
            // row, shown as "key/4".
            Pruefe(mapper.Speichere(_Sp, zuordnung));

            Assert.Equal(new[] { zuordnung.wezi_key_wezi + "/4" }, Zeilen("SELECT wezi_key_wezi, wezi_menge FROM dbo.wezi"));
        }

        [Fact]
        public void DesAdvMitPositionenWirdGespeichertUndMitArtikeldatenGelesen()
        {
            // An existing head with key 4 and one aean row that matches only the first new
            // position's EAN.
            TestDatenbank.FuehreAus(ZeileDadk(1, 4), ZeileDadp(4, 1, "A1", 0),
                "INSERT INTO dbo.aean (aean_mandant, aean_ean13, aean_key_lief, aean_key_agru, aean_key_aaus, aean_pos_ref) VALUES (1, '4001234567890', 7, 100, 1, 2)");
            var nachricht = new DespatchAdvice
            {
                Kopf = new Dadk { Status = ElementStatus.NeuEinzufuegen, dadk_lieferscheinnummer = "LS-9", dadk_editor = 1, dadk_editdat = DateTime.Now },
                Positionen = new List<Dadp>
                {
                    new Dadp { Status = ElementStatus.NeuEinzufuegen, dadp_mandant = 1, dadp_key_dadp = 1, dadp_ean = "4001234567890", dadp_menge = 5, dadp_editor = 1, dadp_editdat = DateTime.Now },
                    new Dadp { Status = ElementStatus.NeuEinzufuegen, dadp_mandant = 1, dadp_key_dadp = 2, dadp_ean = "4009999999999", dadp_menge = 3, dadp_editor = 1, dadp_editdat = DateTime.Now }
                }
            };

            Pruefe(new DesAdvImplementation().Speichere(_Sp, nachricht));

            // The new head gets key 5, one above the highest existing key 4.
            Assert.Equal(5, nachricht.Kopf.dadk_key_dadk);
            Assert.Equal(new[] { "5/LS-9" }, Zeilen("SELECT dadk_key_dadk, dadk_lieferscheinnummer FROM dbo.dadk WHERE dadk_key_dadk > 4"));
            var positionen = new DadpImplementation().HoleAlleFuerFilterMitArtikeldaten(_Sp, Filter("dadp_key_dadk", 5));
            // Both positions come back, including the one whose EAN has no aean row, so the
            // article data join keeps positions without an article.
            Assert.Equal(new[] { "1/4001234567890/5", "2/4009999999999/3" },
                positionen.OrderBy(p => p.dadp_key_dadp).Select(p => $"{p.dadp_key_dadp}/{p.dadp_ean}/{p.dadp_menge}"));
        }

        [Fact]
        public void DadkMapperSpeichertAenderungenUndZaehltJeStatus()
        {
            var mapper = new DadkMapper();
            var kopf = new Dadk { dadk_mandant = 1, dadk_key_dadk = 7, dadk_lieferscheinnummer = "LS-1", dadk_editor = 1, dadk_editdat = DateTime.Now };
            // Saved twice under key 7: first inserted, then updated with a new delivery note
            // number and status.
            Pruefe(mapper.Speichere(_Sp, kopf));
            kopf.dadk_lieferscheinnummer = "LS-2";
            kopf.dadk_status = 5;
            Pruefe(mapper.Speichere(_Sp, kopf));
            TestDatenbank.FuehreAus(ZeileDadk(1, 8), ZeileDadk(1, 9), ZeileDadk(2, 1));

            Assert.Equal("LS-2", mapper.HoleAlleFuerFilter(_Sp, Filter("dadk_key_dadk", 7)).Single().dadk_lieferscheinnummer);
            // Rows 7 (status 5) and 8 and 9 (status 0) match mandant 1, which gives {0:2, 5:1}.
            // The mandant 2 row falls out through the filter.
            Assert.Equal(new Dictionary<byte, int> { { 0, 2 }, { 5, 1 } },
                mapper.ErmittleDesAdvStatus(_Sp, Filter("dadk_mandant", 1), "ORDER BY dadk_status"));
        }

        [Fact]
        public void DadpMapperFindetAuftragsnummernDerDesAdvUndSetztStatus()
        {
            // Customer order numbers A10012, A10013 and B-1 under head 1. The order table has only
            // A100, and the branch numbers are 12 and 13.
            TestDatenbank.FuehreAus(ZeileDadp(1, 1, "A10012", 3), ZeileDadp(1, 2, "A10013", 4), ZeileDadp(1, 3, "B-1", 4),
                "INSERT INTO dbo.bkop (bkop_mandant, bkop_bestnr, bkop_Auftragsnr) VALUES (1, 1, 'A100')",
                "INSERT INTO dbo.fili (fili_mandant, fili_key_fili, fili_fili) VALUES (1, 1, 12), (1, 2, 13)");
            var mapper = new DadpMapper();

            // A10012 and A10013 come back as the order number A100 plus branch 12 or 13, written
            // as "A100#12" and "A100#13". B-1 matches no order and is left out.
            Assert.Equal(new[] { "1/A100#12", "2/A100#13" },
                mapper.HoleAuftragsnummernFuerDesAdv(_Sp, 1).Select(p => $"{p.dadp_key_dadp}/{p.dadp_auftragsnummer_kunde}"));
            // Only position 2 changes, so the statuses read 3, 7, 4. SetzeStatusFuerAlle on head 1
            // then resets all three to 0.
            Pruefe(mapper.SetzeStatus(_Sp, new Dadp { dadp_key_dadk = 1, dadp_key_dadp = 2, dadp_status = 7 }));
            Assert.Equal(new[] { "3", "7", "4" }, Zeilen("SELECT dadp_status FROM dbo.dadp ORDER BY dadp_key_dadp"));
            Pruefe(mapper.SetzeStatusFuerAlle(_Sp, new Dadk { dadk_key_dadk = 1 }));
            Assert.Equal(new[] { "0", "0", "0" }, Zeilen("SELECT dadp_status FROM dbo.dadp ORDER BY dadp_key_dadp"));

            // The first position becomes 9, and its copy under key 4 adds a second 9 next to the
            // two untouched 1s.
            AendereUndFuegeNeuEin(mapper, p => p.dadp_menge = 9, p => p.dadp_key_dadp = 4);
            Assert.Equal(new[] { "1", "1", "9", "9" }, Zeilen("SELECT dadp_menge FROM dbo.dadp ORDER BY dadp_menge"));
        }

        [Fact]
        public void OrdkMapperZaehltJeStatusUndFindetDieErsteOrdRspJeBestellung()
        {
            // Keys 1 and 2 belong to order 10 (status 9). Keys 3 (status 9) and 4 (status 0)
            // belong to order 11. Key 5 belongs to order 12 (status 1).
            TestDatenbank.FuehreAus(ZeileOrdk(1, 10, 9), ZeileOrdk(2, 10, 9), ZeileOrdk(3, 11, 9), ZeileOrdk(4, 11, 0), ZeileOrdk(5, 12, 1));
            var mapper = new OrdkMapper();

            // Keys 1 and 3 come back, the lower key of each order with status-9 rows. Order 12
            // yields none.
            Assert.Equal(new[] { 1, 3 }, mapper.ErmittelErsteOrdRsp(_Sp, Filter("ordk_mandant", 1)).Select(k => k.ordk_key_ordk).OrderBy(k => k));
            Assert.Equal(new Dictionary<byte, int> { { 0, 1 }, { 1, 1 }, { 9, 3 } },
                mapper.ErmittleOrdRspStatus(_Sp, Filter("ordk_mandant", 1), "ORDER BY ordk_status"));

            AendereUndFuegeNeuEin(mapper, k => k.ordk_dateiname = "X.EDI", k => k.ordk_key_ordk = 6);
            // COUNT(column) skips NULLs: the seeded rows have no file name, so 2 of the 6 rows
            // carry X.EDI.
            Assert.Equal(new[] { "2/6" }, Zeilen("SELECT COUNT(ordk_dateiname), COUNT(*) FROM dbo.ordk"));
        }

        [Fact]
        public void OrdpMapperLiestArtikeldatenUndSetztStatusEinzelnFuerListeUndFuerAlle()
        {
            // Four positions under head 1. The aean row for the second EAN has a NULL supplier.
            TestDatenbank.FuehreAus(ZeileOrdp(1, "4001234567890", 0), ZeileOrdp(2, "4001234567891", 0), ZeileOrdp(3, "4001234567892", 9),
                ZeileOrdp(4, "4001234567893", 2), "INSERT INTO dbo.agru (agru_mandant, agru_key_agru) VALUES (1, 100)",
                "INSERT INTO dbo.aean (aean_mandant, aean_ean13, aean_key_lief, aean_key_agru, aean_key_aaus, aean_pos_ref) VALUES (1, '4001234567890', 7, 100, 1, 2), (1, '4001234567891', NULL, 100, 1, 3)");
            var mapper = new OrdpMapper();

            var positionen = mapper.HoleAlleFuerFilterMitArtikeldaten(_Sp, Filter("ordp_key_ordk", 1)).OrderBy(p => p.ordp_key_ordp).ToList();
            Assert.Equal(4, positionen.Count);
            // The first position takes article group 100, variant 1 and position reference 2 from
            // its aean row.
            Assert.Equal("100/1/2", $"{positionen[0].KeyAgru}/{positionen[0].KeyAaus}/{positionen[0].PosRef}");
            // The NULL-supplier aean row must not supply its reference 3. "?? 0" treats no
            // reference as 0.
            Assert.NotEqual(3, positionen[1].PosRef ?? 0);

            Pruefe(mapper.SetzeStatus(_Sp, new Ordp { ordp_key_ordk = 1, ordp_key_ordp = 1, ordp_status = 5 }));
            Pruefe(mapper.SetzeStatusFuerListe(_Sp, 1, new List<int> { 2, 4 }, 6));
            // Changed rows show editor 1 from _Sp instead of the seeded 0. Row 3 remains "9/0".
            Assert.Equal(new[] { "5/1", "6/1", "9/0", "6/1" }, Zeilen("SELECT ordp_status, ordp_editor FROM dbo.ordp ORDER BY ordp_key_ordp"));
            Pruefe(mapper.SetzeStatusFuerAlle(_Sp, new Ordk { ordk_key_ordk = 1 }));
            // Row 3 keeps status 9 while the others reset to 0.
            Assert.Equal(new[] { "0", "0", "9", "0" }, Zeilen("SELECT ordp_status FROM dbo.ordp ORDER BY ordp_key_ordp"));

            AendereUndFuegeNeuEin(mapper, p => p.ordp_menge = 7, p => p.ordp_key_ordp = 5);
            // One position becomes 7, and its copy under key 5 is the second 7.
            Assert.Equal(new[] { "1", "1", "1", "7", "7" }, Zeilen("SELECT ordp_menge FROM dbo.ordp ORDER BY ordp_menge"));
        }

        [Fact]
        public void IvokMapperErgaenztLieferantenSetztStatusUndErkenntImportierteRechnungen()
        {
            // Invoice heads 1 and 4 carry GLN7, head 2 GLN8, and head 3 an unknown GLN. Head 3's
            // only position has article group 100, whose supplier is 9.
            TestDatenbank.FuehreAus(ZeileIvok(1, "GLN7", 0, 0, "RE-1"), ZeileIvok(2, "GLN8", 0, 0, "RE-2"), ZeileIvok(3, "", 0, 0, "RE-3"),
                ZeileIvok(4, "GLN7", 0, 9, "RE-4"), ZeileIvop(1, 1, "4001234567890", 1, 6), ZeileIvop(1, 2, "4001234567891", 1, 0),
                ZeileIvop(3, 1, "4001234567890", 1, 6, ", ivop_key_agru", ", 100"),
                "INSERT INTO dbo.lief (lief_mandant, lief_key_lief, lief_ilnummer) VALUES (1, 7, 'GLN7')",
                "INSERT INTO dbo.adre (adre_mandant, adre_typ, adre_ansart, adre_key_adre, adre_gln) VALUES (1, 1, 1, 8, 'GLN8')",
                "INSERT INTO dbo.agru (agru_mandant, agru_key_agru, agru_key_lief) VALUES (1, 100, 9)");
            var mapper = new IvokMapper();

            mapper.AktualisiereLieferantendatenAusLieferantenstamm(_Sp);
            mapper.AktualisiereLieferantendatenAusArtikelstamm(_Sp);
            // Head 1 gets 7 from the supplier table, head 2 gets 8 from the address GLN, and head
            // 3 gets 9 through its position's article group. Head 4 (status 9) keeps 0.
            Assert.Equal(new[] { "7", "8", "9", "0" }, Zeilen("SELECT ivok_key_lief FROM dbo.ivok ORDER BY ivok_key_ivok"));
            mapper.AktualisiereStatus(_Sp);
            mapper.AktualisiereStatusFuer(_Sp, 1, 2, 8);
            // Head 3, whose only position has status 6, reaches 6. Head 1, with positions at 6 and
            // 0, stays 0. The call with 1, 2, 8 puts head 2 at 8, and head 4 keeps 9.
            Assert.Equal(new[] { "0", "8", "6", "9" }, Zeilen("SELECT ivok_status FROM dbo.ivok ORDER BY ivok_key_ivok"));
            Assert.True(mapper.WurdeDieRechnungBereitsImportiert(_Sp, "RE-2"));
            Assert.False(mapper.WurdeDieRechnungBereitsImportiert(_Sp, "RE-9"));

            // Of the five rows, only the changed one and its copy carry the supplier name.
            AendereUndFuegeNeuEin(mapper, k => k.ivok_lief_name = "X", k => k.ivok_key_ivok = 5);
            Assert.Equal(new[] { "2/5" }, Zeilen("SELECT COUNT(ivok_lief_name), COUNT(*) FROM dbo.ivok"));
        }

        [Fact]
        public void IvopMapperUebernimmtArtikelUeberBereinigteEanUndSetztStatusBeiVollerZuordnung()
        {
            const string bereinigt = ", ivop_ean_bereinigt";
            // Position 1 has EAN 04001234567890 and menge 5, and is assigned goods receipts of 2
            // and 3. Position 2 has the same EAN and status 9. Position 3 has a different EAN and
            // only 2 assigned. The aean row matches the cleaned EAN.
            TestDatenbank.FuehreAus(ZeileIvop(1, 1, "04001234567890", 5, 0, bereinigt, ", '4001234567890'"),
                ZeileIvop(1, 2, "04001234567890", 5, 9, bereinigt, ", '4001234567890'"),
                ZeileIvop(1, 3, "4001234567891", 5, 0, bereinigt, ", '4001234567891'"), ZeileWezi(1, 2), ZeileWezi(1, 3), ZeileWezi(3, 2),
                "INSERT INTO dbo.aean (aean_mandant, aean_ean13, aean_ean13_bereinigt, aean_key_lief, aean_key_agru, aean_key_aaus, aean_pos_ref) VALUES (1, '4001234567890', '4001234567890', 7, 100, 1, 3)");
            var mapper = new IvopMapper();

            mapper.AktualisiereArtikeldaten(_Sp);
            mapper.AktualisiereStatus(_Sp);

            // Position 1 gets its article data through the cleaned EAN, and status 6 because 2 + 3
            // equals its menge 5. Position 2 (status 9) is left as it was. Position 3 has no
            // article and only 2 of 5 assigned, so it stays 0.
            Assert.Equal(new[] { "100/1/3/6", "///9", "///0" },
                Zeilen("SELECT ivop_key_agru, ivop_key_aaus, ivop_pos_ref, ivop_status FROM dbo.ivop ORDER BY ivop_key_ivop"));
            AendereUndFuegeNeuEin(mapper, p => p.ivop_menge = 8, p => p.ivop_key_ivop = 4);
            Assert.Equal(new[] { "5", "5", "8", "8" }, Zeilen("SELECT ivop_menge FROM dbo.ivop ORDER BY ivop_menge"));
        }

        [Fact]
        public void IvodIvomUndIvorMapperAendernVorhandeneUndFuegenNeueZeilenEin()
        {
            // One row each for ivod, ivom and ivor, so each mapper's HoleAlle has a first row to
            // change and copy.
            TestDatenbank.FuehreAus(
                $"INSERT INTO dbo.ivod (ivod_mandant, ivod_key_ivod, ivod_anlagedatum, ivod_mitgliedsnummer, ivod_lfdnr, ivod_positionssumme, ivod_bruttosumme, ivod_status, ivod_editdat) VALUES (1, 1, {_D}, 1, 1, 0, 0, 0, {_D})",
                $"INSERT INTO dbo.ivom (ivom_mandant, ivom_key_ivod, ivom_key_ivok, ivom_key_ivom, ivom_mwst_satz, ivom_netto, ivom_betrag_mwst, ivom_editdat) VALUES (1, 1, 1, 1, 19, 100, 19, {_D})",
                $"INSERT INTO dbo.ivor (ivor_mandant, ivor_key_ivod, ivor_key_ivok, ivor_kennzeichen, ivor_key_ivop, ivor_lfdnr, ivor_positionsnummer, ivor_netto_rabattbetrag, ivor_mwst_satz, ivor_editdat) VALUES (1, 1, 1, 'RA', 1, 1, 1, 5, 19, {_D})");

            AendereUndFuegeNeuEin(new IvodMapper(), d => d.ivod_dateiname = "X", d => d.ivod_key_ivod = 2);
            AendereUndFuegeNeuEin(new IvomMapper(), m => m.ivom_rechnungsnr = "X", m => m.ivom_key_ivom = 2);
            // ivor rows get their new key through ivor_lfdnr.
            AendereUndFuegeNeuEin(new IvorMapper(), r => r.ivor_rechnungsnr = "X", r => r.ivor_lfdnr = 2);

            Assert.Equal(new[] { "2/2", "2/2", "2/2" }, Zeilen("SELECT COUNT(ivod_dateiname), COUNT(*) FROM dbo.ivod UNION ALL " +
                "SELECT COUNT(ivom_rechnungsnr), COUNT(*) FROM dbo.ivom UNION ALL SELECT COUNT(ivor_rechnungsnr), COUNT(*) FROM dbo.ivor"));
        }

        [Fact]
        public void InvoiceWeZuordnungMapperFindetOffeneMengenUeberLieferscheinOhneFuehrendeNullen()
        {
            const string spalten = ", ivop_lieferschein_nr, ivop_key_agru, ivop_key_aaus, ivop_pos_ref";
            // Position 1 has 5 pieces, 2 of them already assigned, and delivery note 00123. The
            // receipt head carries 123. Position 2 has status 6.
            TestDatenbank.FuehreAus(ZeileIvok(1, "GLN7", 7, 0, "RE-1"), ZeileIvop(1, 1, "4001234567890", 5, 0, spalten, ", '00123', 100, 1, 2"),
                ZeileIvop(1, 2, "4001234567890", 5, 6, spalten, ", '00123', 100, 1, 2"), ZeileWezi(1, 2),
                "INSERT INTO dbo.lief (lief_mandant, lief_key_lief, lief_rechkontrol_aktiv) VALUES (1, 7, 1)",
                "INSERT INTO dbo.agru (agru_mandant, agru_key_agru, agru_key_saison, agru_warengrp) VALUES (1, 100, 5, 'WG')",
                "INSERT INTO dbo.wkop VALUES (1, 50, '123', 7, '2024-01-05', 'N')", "INSERT INTO dbo.wpar VALUES (1, 50, 1, 100, 1)",
                "INSERT INTO dbo.wpag VALUES (1, 50, 1, 1, 2, 8, 10, 12, 10, 1, 3, 4)");

            // Single: only position 1 is expected. Its delivery note 00123 matches 123, and
            // position 2 is left out.
            var z = new InvoiceWeZuordnungMapper().HoleAlle(_Sp).Single();

            // ReMengeOffen 3 is the 5 invoiced minus the 2 assigned. The goods receipt quantity,
            // branch, price and date come from the positional wkop, wpar and wpag rows.
            Assert.Equal("1/3/6/7/4/WG/10/2024-01-05", $"{z.KeyIvop}/{z.ReMengeOffen}/{z.WeMengeOffen}/{z.KeyLief}/{z.KeyFili}/{z.AgruWarengrp}/{z.EkNetto:0}/{z.Wareneingangsdatum:yyyy-MM-dd}");
        }

        [Fact]
        public void ExloMapperFindetLetztenExportUndHoechsteNummern()
        {
            var mapper = new ExloMapper();
            // Rows as supplier, month, number: bkor_nummer_bis is 100 times the month, and
            // nachrichtennr is 10 times the number.
            foreach (var (lieferant, monat, nr) in new[] { ("G1", 1, 1), ("G2", 3, 2), ("G2", 2, 3) })
            {
                Pruefe(mapper.Speichere(_Sp, new Exlo
                {
                    exlo_mandant = 1, exlo_lieferant = lieferant, exlo_exporttyp = "T", exlo_exportgruppe = "X", exlo_bkor_nummer_bis = 100 * monat,
                    exlo_sendedatum = new DateTime(2024, monat, 1), exlo_zeitraum_von = new DateTime(2024, 1, 1),
                    exlo_zeitraum_bis = new DateTime(2024, monat, 1), exlo_dateinr = nr, exlo_nachrichtennr = 10 * nr
                }));
            }

            var gln = mapper.ErmittleDateiUndNachrichtenNrFuerGlnUndGruppe(_Sp, "G1", "X");
            // G1 has one row, which gives 1/10.
            Assert.Equal("1/10", $"{gln.exlo_dateinr}/{gln.exlo_nachrichtennr}");
            var typ = mapper.ErmittleDateiUndNachrichtenNrFuerTypUndGruppe(_Sp, "T", "X");
            // The highest numbers for type and group come from G2's number 3 row, which gives
            // 3/30.
            Assert.Equal("3/30", $"{typ.exlo_dateinr}/{typ.exlo_nachrichtennr}");
            // The last export is the one with the latest send month (3), which has number 2, not
            // the highest number 3.
            Assert.Equal(2, mapper.ErmittleLetztenExport(_Sp, "T").exlo_dateinr);
            Assert.Equal(1, mapper.ErmittleLetztenExportNachLieferant(_Sp, "T", "G1").exlo_dateinr);
            var start = mapper.ErmittleStartWerte(_Sp, "T", "X");
            // 300 and month 3 come from the latest export, and 3 is the highest file number.
            Assert.Equal("300/3/3", $"{start.exlo_bkor_nummer_bis}/{start.exlo_sendedatum.Month}/{start.exlo_dateinr}");

            // Key 0 on the changed row makes the second save insert a fourth row.
            AendereUndFuegeNeuEin(mapper, e => e.exlo_empfaenger = "E", e => e.exlo_key_exlo = 0);
            Assert.Equal(new[] { "2/4" }, Zeilen("SELECT COUNT(exlo_empfaenger), COUNT(*) FROM dbo.exlo"));
        }

        [Fact]
        public void BestellInfoMapperLiestLieferanteneinstellungenUndOffeneBestellungen()
        {
            TestDatenbank.FuehreAus(
                "INSERT INTO dbo.lein (lein_mandant, lein_key_lief, lein_benutze_sortiment_ean, lein_einheitlicher_liefertermin) VALUES (1, 0, 0, 1), (1, 7, 1, 0)",
                "INSERT INTO dbo.bkop (bkop_mandant, bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bkop_beig, bkop_statusWE) VALUES (1, 1, 'A100', 7, 'N', 0), (1, 2, 'A200', 8, 'N', 1), (1, 3, 'A300', 8, 'N', 0), (1, 4, 'A400', 7, 'X', 0)",
                "INSERT INTO dbo.nose VALUES (1, 7, 'N'), (1, 8, 'N')");
            var mapper = new BestellInfoMapper();

            // Both lein rows are returned for order 1, the generic one with key 0 and supplier 7's
            // own. The bit columns are read as booleans.
            Assert.Equal(new[] { "0/False/True", "7/True/False" }, mapper.HoleBestellInfoFuer(_Sp, new[] { 1 })
                .Select(i => $"{i.lein_key_lief}/{i.lein_benutze_sortiment_ean}/{i.lein_einheitlicher_liefertermin}").OrderBy(s => s));
            // Order 2 (statusWE 1) and order 4 (beig X) drop out. Order 3's supplier 8 has no lein
            // row, yet is expected with key 8 and the key-0 row's unified-date flag set.
            Assert.Equal(new[] { "1/A100/7/False", "3/A300/8/True" }, mapper.HoleInfosFuerOffenenBestellungen(_Sp, new[] { 1, 2, 3, 4 })
                .Select(i => $"{i.bkop_bestnr}/{i.bkop_Auftragsnr}/{i.lein_key_lief}/{i.lein_einheitlicher_liefertermin}").OrderBy(s => s));
        }

        [Fact]
        public void EdiBestellungPositionMapperVerteiltAufLieferortUndZentraleUndFasstSortimenteZusammen()
        {
            // Order 1 has no delivery location and splits into branch 1 and branch 0. Order 2 goes
            // to branch 2, and its two sizes form assortment 4 with 2 pieces each. Option 620
            // names branch key 3, and option 621 lists supplier GLNs.
            TestDatenbank.FuehreAus("INSERT INTO dbo.mans VALUES (1, '4098765000004', 'EUR')",
                "INSERT INTO dbo.lief (lief_mandant, lief_key_lief, lief_ilnummer, lief_EDEM_Empf) VALUES (1, 7, 'GLN2', 5)",
                "INSERT INTO dbo.edem (edem_mandant, edem_edem, edem_format) VALUES (1, 5, 'DCC')",
                "INSERT INTO dbo.fili (fili_mandant, fili_key_fili, fili_fili, fili_ilnummer) VALUES (1, 0, 0, ''), (1, 1, 12, 'F12'), (1, 2, 13, 'F13'), (1, 3, 99, 'F99')",
                "INSERT INTO dbo.agru (agru_mandant, agru_key_agru, agru_gg, agru_anr) VALUES (1, 100, 1, 'ART-100')",
                "INSERT INTO dbo.grps VALUES (1, 1, 1, 'M'), (1, 1, 2, 'L')",
                "INSERT INTO dbo.aean (aean_mandant, aean_ean13, aean_key_lief, aean_key_agru, aean_key_aaus, aean_pos_ref) VALUES (1, '4001234567890', 7, 100, 1, 1), (1, '4001234567891', 7, 100, 1, 2)",
                "INSERT INTO dbo.lein (lein_mandant, lein_key_lief, lein_auftragssplitting, lein_rechnungsempfaenger_filialebene) VALUES (1, 0, 0, 1)",
                "INSERT INTO dbo.bkop (bkop_mandant, bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bkop_key_fili_Lieferort) VALUES (1, 1, 'A100', 7, NULL), (1, 2, 'A200', 7, 2)",
                "INSERT INTO dbo.bpar (bpar_mandant, bpar_bestnr, bpar_lfd_nr, bpar_key_agru, bpar_key_aaus, bpar_waer, bpar_kurs, bpar_fs_nr, bpar_fs_anzahl) VALUES (1, 1, 1, 100, 1, 'EUR', 1, NULL, NULL), (1, 2, 1, 100, 1, 'EUR', 1, 4, 2)",
                "INSERT INTO dbo.bpag (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_pos_ref, bpag_key_fili, bpag_menge, bpag_liefzeit, bpag_ek) VALUES " +
                "(1, 1, 1, 100, 1, 1, 1, 3, '2024-02-01', 10), (1, 1, 1, 100, 1, 1, 0, 4, '2024-02-01', 10), (1, 2, 1, 100, 1, 1, 1, 2, '2024-02-01', 10), (1, 2, 1, 100, 1, 2, 1, 2, '2024-02-01', 12)",
                "INSERT INTO dbo.bafs VALUES (1, 2, 1, 100, 1, 4, '4000000000004')", "INSERT INTO dbo.opti VALUES (1, 621, 'GLN1;GLN2'), (1, 620, '3')");
            var mapper = new EdiBestellungPositionMapper();
            // Each position as order/branch/EAN/quantity/price/GLN. The lines are sorted, so load
            // order does not matter.
            Func<IEnumerable<EdiBestellungPosition>, IEnumerable<string>> text = liste => liste
                .Select(p => $"{p.Bkop.bkop_bestnr}/{p.Fili.fili_fili}/{p.aean_ean13}/{p.Bpag.bpag_menge}/{p.Bpag.bpag_ek:0.00}/{p.GlnDesLegoLieferantenVonOption}")
                .OrderBy(s => s);

            // Branch 0 becomes branch 99, the branch key 3 of option 620. Order 2's rows go to its
            // delivery location 13 instead of branch 12. GLN2 is the list entry that matches
            // supplier 7's GLN.
            Assert.Equal(new[] { "1/12/4001234567890/3/10.00/GLN2", "1/99/4001234567890/4/10.00/GLN2", "2/13/4001234567890/2/10.00/GLN2",
                "2/13/4001234567891/2/12.00/GLN2" }, text(mapper.LadeBestellungPositionen(_Sp, new[] { 1, 2 })));
            // Order 2's sizes merge into one row with the assortment EAN, quantity 2 and price
            // 22.00 (10.00 + 12.00). Order 1, without an assortment, stays unchanged.
            Assert.Equal(new[] { "1/12/4001234567890/3/10.00/GLN2", "1/99/4001234567890/4/10.00/GLN2", "2/13/4000000000004/2/22.00/GLN2" },
                text(mapper.LadeBestellungPositionenFuerSortimentEan(_Sp, new[] { 1, 2 })));
        }

        // HoleAlle, then the first row changed (SELECT einen + UPDATE) and under a new key (INSERT).
        private static void AendereUndFuegeNeuEin<T>(DatenMapper<T> mapper, Action<T> aendere, Action<T> neuerSchluessel)
        {
            // First throws on an empty table, so every caller seeds or saves at least one row
            // before calling this.
            var element = mapper.HoleAlle(_Sp).First();
            aendere(element);
            // The element still has its own key, so this save must update in place.
            Pruefe(mapper.Speichere(_Sp, element));
            neuerSchluessel(element);
            // Under the new key, the same object must be inserted. The table gains one row, and
            // both rows carry the change.
            Pruefe(mapper.Speichere(_Sp, element));
        }

        /// <summary>
        /// Fails the test with the error object's text as its message.
        /// </summary>
        private static void Pruefe(FehlerObjekt fehler) => Assert.False(fehler.HatFehler(), fehler.ToString());

        /// <summary>
        /// A single equality criterion on one column.
        /// </summary>
        private static List<Filterkriterium> Filter(string feld, object wert) =>
            new List<Filterkriterium> { Filterkriterium.FilterkriteriumFuer(Filtertyp.Normal, Operator.Gleich, feld, wert) };

        /// <summary>
        /// Joins a row's values with "/". Convert.ToString turns DBNull and null into empty text,
        /// so NULL columns appear as empty parts, as in "///9". Invariant culture keeps decimals
        /// with a dot.
        /// </summary>
        private static List<string> Zeilen(string sql) => TestDatenbank.Lese(sql)
            .Select(z => string.Join("/", z.Values.Select(w => Convert.ToString(w, CultureInfo.InvariantCulture)))).ToList();

        private static string ZeileDadk(int mandant, int key) =>
            $"INSERT INTO dbo.dadk (dadk_mandant, dadk_key_dadk, dadk_status, dadk_editor, dadk_editdat) VALUES ({mandant}, {key}, 0, 1, {_D})";

        /// <summary>
        /// Every seeded position has menge 1 and zero receipt and order quantities.
        /// </summary>
        private static string ZeileDadp(int dadk, int key, string kunde, int status) =>
            "INSERT INTO dbo.dadp (dadp_mandant, dadp_key_dadk, dadp_key_dadp, dadp_auftragsnummer_kunde, dadp_we_menge, dadp_menge, dadp_best_menge, " +
            $"dadp_status, dadp_editor, dadp_editdat) VALUES (1, {dadk}, {key}, '{kunde}', 0, 1, 0, {status}, 1, {_D})";

        private static string ZeileOrdk(int key, int bestnr, int status) =>
            "INSERT INTO dbo.ordk (ordk_mandant, ordk_key_ordk, ordk_bestnr, ordk_erstelldatum, ordk_kommissionsware, ordk_anlagedatum, ordk_editor, " +
            $"ordk_editdat, ordk_status, ordk_vorl_auftrag, ordk_nos_aktiv) VALUES (1, {key}, {bestnr}, {_D}, 0, {_D}, 1, {_D}, {status}, 0, 0)";

        /// <summary>
        /// All positions belong to order head 1 with menge 1 and editor 0, so an editor of 1 marks
        /// the rows a mapper changed.
        /// </summary>
        private static string ZeileOrdp(int key, string ean, int status) =>
            "INSERT INTO dbo.ordp (ordp_mandant, ordp_key_ordk, ordp_key_ordp, ordp_ean, ordp_menge, ordp_editor, ordp_editdat, ordp_status) " +
            $"VALUES (1, 1, {key}, '{ean}', 1, 0, {_D}, {status})";

        /// <summary>
        /// All amounts are zero, and the supplier's invoice number is "L-" plus renr.
        /// </summary>
        private static string ZeileIvok(int key, string gln, int lief, int status, string renr) =>
            "INSERT INTO dbo.ivok (ivok_mandant, ivok_key_ivod, ivok_key_ivok, ivok_gln_lieferant, ivok_key_lief, ivok_status, ivok_rechnungsnr, " +
            "ivok_rechnungsnr_lief, ivok_lief_nr, ivok_rechnungsdatum, ivok_buchungsdatum, ivok_editdat, ivok_anlagedatum, ivok_editor, " +
            "ivok_umsatz_netto_mwst_halb, ivok_umsatz_netto_mwst_voll, ivok_betrag_mwst_halb, ivok_betrag_mwst_voll, ivok_betrag_brutto, " +
            "ivok_skontierfaehiger_betrag, ivok_positionen, ivok_menge, ivok_ek_brutto, ivok_ek_netto, ivok_zuschlag, ivok_abschlag, ivok_erledigt) " +
            $"VALUES (1, 1, {key}, '{gln}', {lief}, {status}, '{renr}', 'L-{renr}', 0, {_D}, {_D}, {_D}, {_D}, 1, 0, 0, 0, 0, 0, 0, 1, 1, 0, 0, 0, 0, 0)";

        /// <summary>
        /// spalten and werte are appended after the fixed lists. Both must start with ", " and name
        /// and fill the same number of columns.
        /// </summary>
        private static string ZeileIvop(int ivok, int key, string ean, int menge, int status, string spalten = "", string werte = "") =>
            "INSERT INTO dbo.ivop (ivop_mandant, ivop_key_ivod, ivop_key_ivok, ivop_key_ivop, ivop_positionsnr, ivop_ean, ivop_menge, ivop_status, " +
            $"ivop_gesamt_netto, ivop_netto, ivop_brutto, ivop_mwst_satz, ivop_editdat, ivop_kosten, ivop_gesamt_kosten, ivop_gesamt_ek_netto{spalten}) " +
            $"VALUES (1, 1, {ivok}, {key}, {key}, '{ean}', {menge}, {status}, 0, 0, 0, 19, {_D}, 0, 0, 0{werte})";

        private static string ZeileWezi(int ivop, int menge) =>
            "INSERT INTO dbo.wezi (wezi_mandant, wezi_key_ivod, wezi_key_ivok, wezi_key_ivop, wezi_key_wkop, wezi_key_wpar, wezi_key_wpag, wezi_menge, " +
            "wezi_ek_brutto, wezi_ek_netto, wezi_kosten, wezi_rechnungsdatum, wezi_editor, wezi_editdat, wezi_anreizpraemie_betrag) " +
            $"VALUES (1, 1, 1, {ivop}, 50, 1, 1, {menge}, 0, 0, 0, {_D}, 1, {_D}, 0)";
    }
}
