-- ElvoNex EDIFACT: the tables and columns the module reads or writes (SQL Server, T-SQL).
-- Own tables: ordk/ordp (ORDRSP), dadk/dadp (DESADV), ivod/ivok/ivop/ivom/ivor (INVOIC), wezi (invoice <-> goods
-- receipt), exlo (export log), edex (ORDERS export log). ERP tables: only the columns the module touches.
-- The SQL Server stand-in (stubs/sqlserver-standin.sh) loads this file into MariaDB as database dbo: it leaves out
-- the lines GO and the block marked "SQL Server only" and reads TINYINT as TINYINT UNSIGNED, BIT as BOOLEAN and
-- IDENTITY(1,1) as AUTO_INCREMENT.

-- ORDRSP
CREATE TABLE dbo.ordk (
  ordk_mandant TINYINT NOT NULL, ordk_key_ordk INT NOT NULL, ordk_bestnr INT NULL, ordk_format VARCHAR(3) NULL,
  ordk_dateiname VARCHAR(250) NULL, ordk_ersteller VARCHAR(50) NULL, ordk_empfaenger VARCHAR(50) NULL,
  ordk_erstelldatum DATETIME NOT NULL, ordk_nachrichtentyp VARCHAR(50) NULL, ordk_nachrichtenid VARCHAR(50) NULL,
  ordk_version VARCHAR(50) NULL, ordk_dokumentencode VARCHAR(50) NULL, ordk_dokumentendatum DATETIME NULL,
  ordk_liefertermin DATETIME NULL, ordk_liefertermin_von DATETIME NULL, ordk_liefertermin_bis DATETIME NULL,
  ordk_kommissionsware BIT NOT NULL, ordk_auftragsdatum_haendler DATETIME NULL, ordk_auftragsdatum_lieferant DATETIME NULL,
  ordk_auftragsnummer_haendler VARCHAR(50) NULL, ordk_auftragsnummer_lieferant VARCHAR(50) NULL,
  ordk_vertragsnummer_haendler VARCHAR(50) NULL, ordk_vertragsnummer_lieferant VARCHAR(50) NULL,
  ordk_interne_kundennummer VARCHAR(50) NULL, ordk_katalognr VARCHAR(50) NULL, ordk_gln_lieferant VARCHAR(50) NULL,
  ordk_gln_kunde VARCHAR(50) NULL, ordk_gln_rechnungsempfaenger VARCHAR(50) NULL, ordk_gln_lieferort VARCHAR(50) NULL,
  ordk_gln_warenempfaenger VARCHAR(50) NULL, ordk_gln_verbundgruppe VARCHAR(50) NULL,
  ordk_gln_zentralregulierung VARCHAR(50) NULL, ordk_anlagedatum DATETIME NOT NULL, ordk_editor SMALLINT NOT NULL,
  ordk_editdat DATETIME NOT NULL, ordk_status TINYINT NOT NULL, ordk_vorl_auftrag BIT NOT NULL, ordk_nos_aktiv BIT NOT NULL,
  PRIMARY KEY (ordk_mandant, ordk_key_ordk));

CREATE TABLE dbo.ordp (
  ordp_mandant TINYINT NOT NULL, ordp_key_ordk INT NOT NULL, ordp_key_ordp INT NOT NULL, ordp_ean VARCHAR(50) NULL,
  ordp_menge INT NOT NULL, ordp_liefertermin DATETIME NULL, ordp_ek_waer VARCHAR(3) NULL, ordp_ek_netto DECIMAL(18,4) NULL,
  ordp_ek_brutto DECIMAL(18,4) NULL, ordp_vk_waer VARCHAR(3) NULL, ordp_vk_soll DECIMAL(18,4) NULL,
  ordp_mwst_proz DECIMAL(18,4) NULL, ordp_katalognr VARCHAR(50) NULL, ordp_editor SMALLINT NOT NULL,
  ordp_editdat DATETIME NOT NULL, ordp_aktion VARCHAR(50) NULL, ordp_status TINYINT NOT NULL,
  PRIMARY KEY (ordp_mandant, ordp_key_ordk, ordp_key_ordp));

-- DESADV
CREATE TABLE dbo.dadk (
  dadk_mandant TINYINT NOT NULL, dadk_key_dadk INT NOT NULL, dadk_nachrichtenid VARCHAR(50) NULL,
  dadk_nachrichtentyp VARCHAR(50) NULL, dadk_version VARCHAR(50) NULL, dadk_gln_ersteller VARCHAR(50) NULL,
  dadk_auftragsnummer_lieferant VARCHAR(50) NULL, dadk_auftragsnummer_kunde VARCHAR(50) NULL,
  dadk_lieferscheinnummer VARCHAR(50) NULL, dadk_referenznummer VARCHAR(50) NULL, dadk_lieferdatum DATETIME NULL,
  dadk_erstelldatum DATETIME NULL, dadk_gln_lieferant VARCHAR(50) NULL, dadk_gln_hersteller VARCHAR(50) NULL,
  dadk_gln_kaeufer VARCHAR(50) NULL, dadk_gln_empfaenger VARCHAR(50) NULL, dadk_gln_filiale VARCHAR(50) NULL,
  dadk_gln_rechnungsempfaenger VARCHAR(50) NULL, dadk_gln_zentralregulierer VARCHAR(50) NULL,
  dadk_vertragsnummer VARCHAR(50) NULL, dadk_dateiname VARCHAR(100) NULL, dadk_status TINYINT NOT NULL,
  dadk_key_fili INT NULL, dadk_key_lief INT NULL, dadk_editor TINYINT NOT NULL, dadk_editdat DATETIME NOT NULL,
  PRIMARY KEY (dadk_mandant, dadk_key_dadk));

CREATE TABLE dbo.dadp (
  dadp_mandant TINYINT NOT NULL, dadp_key_dadp INT NOT NULL, dadp_key_dadk INT NOT NULL,
  dadp_auftragsnummer_lieferant VARCHAR(50) NULL, dadp_auftragsnummer_kunde VARCHAR(50) NULL,
  dadp_lieferscheinnummer VARCHAR(50) NULL, dadp_referenznummer VARCHAR(50) NULL, dadp_ean VARCHAR(50) NULL,
  dadp_paketnummer VARCHAR(35) NULL, dadp_we_menge INT NOT NULL, dadp_menge INT NOT NULL, dadp_key_agru INT NULL,
  dadp_key_aaus TINYINT NULL, dadp_pos_ref TINYINT NULL, dadp_bestnr INT NULL, dadp_best_menge INT NOT NULL,
  dadp_best_lfd_nr SMALLINT NULL, dadp_best_key_fili INT NULL, dadp_nachlieferdatum DATETIME NULL,
  dadp_mengenabweichung INT NULL, dadp_nachlieferung BIT NULL, dadp_key_wkop INT NULL, dadp_key_wpar SMALLINT NULL,
  dadp_key_wpag INT NULL, dadp_status TINYINT NOT NULL, dadp_editor SMALLINT NOT NULL, dadp_editdat DATETIME NOT NULL,
  PRIMARY KEY (dadp_mandant, dadp_key_dadk, dadp_key_dadp));

-- INVOIC
CREATE TABLE dbo.ivod (
  ivod_mandant TINYINT NOT NULL, ivod_key_ivod INT NOT NULL, ivod_dateiname VARCHAR(50) NULL,
  ivod_anlagedatum DATETIME NOT NULL, ivod_kennzeichen VARCHAR(2) NULL, ivod_mitgliedsnummer INT NOT NULL,
  ivod_lfdnr INT NOT NULL, ivod_version VARCHAR(10) NULL, ivod_abrechnungsnummer VARCHAR(15) NULL,
  ivod_positionssumme DECIMAL(18,4) NOT NULL, ivod_bruttosumme DECIMAL(18,4) NOT NULL, ivod_status TINYINT NOT NULL,
  ivod_editdat DATETIME NOT NULL,
  PRIMARY KEY (ivod_mandant, ivod_key_ivod));

CREATE TABLE dbo.ivok (
  ivok_mandant TINYINT NOT NULL, ivok_key_ivod INT NOT NULL, ivok_key_ivok SMALLINT NOT NULL,
  ivok_gln_lieferant VARCHAR(50) NULL, ivok_lief_nr INT NOT NULL, ivok_lief_name VARCHAR(100) NULL,
  ivok_rechnungsnr_lief VARCHAR(30) NULL, ivok_rechnungsnr VARCHAR(20) NULL, ivok_rechnungsdatum DATETIME NOT NULL,
  ivok_waehrung VARCHAR(3) NULL, ivok_umsatz_netto_mwst_ohne DECIMAL(18,4) NULL,
  ivok_umsatz_netto_mwst_halb DECIMAL(18,4) NOT NULL, ivok_umsatz_netto_mwst_voll DECIMAL(18,4) NOT NULL,
  ivok_betrag_mwst_halb DECIMAL(18,4) NOT NULL, ivok_betrag_mwst_voll DECIMAL(18,4) NOT NULL,
  ivok_betrag_brutto DECIMAL(18,4) NOT NULL, ivok_skontierfaehiger_betrag DECIMAL(18,4) NOT NULL,
  ivok_skonto_betrag DECIMAL(18,4) NULL, ivok_buchungsdatum DATETIME NOT NULL, ivok_skontodatum DATETIME NULL,
  ivok_skonto_satz DECIMAL(18,4) NULL, ivok_valutadatum DATETIME NULL, ivok_abrechnungszuschlag1 DECIMAL(18,4) NULL,
  ivok_abrechnungszuschlag2 DECIMAL(18,4) NULL, ivok_abrechnungszuschlag3 DECIMAL(18,4) NULL,
  ivok_abrechnungszuschlag4 DECIMAL(18,4) NULL, ivok_editdat DATETIME NOT NULL, ivok_editor SMALLINT NOT NULL,
  ivok_key_lief INT NOT NULL, ivok_positionen INT NOT NULL, ivok_menge INT NOT NULL, ivok_ek_brutto DECIMAL(18,4) NOT NULL,
  ivok_ek_netto DECIMAL(18,4) NOT NULL, ivok_zuschlag DECIMAL(18,4) NOT NULL, ivok_abschlag DECIMAL(18,4) NOT NULL,
  ivok_status TINYINT NOT NULL, ivok_anlagedatum DATETIME NOT NULL, ivok_abgleich_datum DATETIME NULL,
  ivok_abgleich_editor SMALLINT NULL, ivok_erledigt BIT NOT NULL,
  PRIMARY KEY (ivok_mandant, ivok_key_ivod, ivok_key_ivok));

CREATE TABLE dbo.ivom (
  ivom_mandant TINYINT NOT NULL, ivom_key_ivod INT NOT NULL, ivom_key_ivok SMALLINT NOT NULL, ivom_key_ivom TINYINT NOT NULL,
  ivom_rechnungsnr VARCHAR(20) NULL, ivom_mwst_satz DECIMAL(18,4) NOT NULL, ivom_netto DECIMAL(18,4) NOT NULL,
  ivom_betrag_mwst DECIMAL(18,4) NOT NULL, ivom_editdat DATETIME NOT NULL,
  PRIMARY KEY (ivom_mandant, ivom_key_ivod, ivom_key_ivok, ivom_key_ivom));

CREATE TABLE dbo.ivop (
  ivop_mandant TINYINT NOT NULL, ivop_key_ivod INT NOT NULL, ivop_key_ivok SMALLINT NOT NULL, ivop_key_ivop SMALLINT NOT NULL,
  ivop_positionsnr SMALLINT NOT NULL, ivop_rechnungsnr VARCHAR(20) NULL, ivop_lieferdatum DATETIME NULL,
  ivop_lieferschein_nr VARCHAR(20) NULL, ivop_lieferscheindatum DATETIME NULL, ivop_lieferaderesse VARCHAR(300) NULL,
  ivop_bestellnummer VARCHAR(300) NULL, ivop_bestelldatum DATETIME NULL, ivop_auftragsnummer VARCHAR(30) NULL,
  ivop_auftragsdatum DATETIME NULL, ivop_kommision VARCHAR(300) NULL, ivop_ean VARCHAR(50) NULL,
  ivop_artikelnr VARCHAR(50) NULL, ivop_bezeichnung VARCHAR(300) NULL, ivop_gesamt_netto DECIMAL(18,4) NOT NULL,
  ivop_menge INT NOT NULL, ivop_mengeneinheit VARCHAR(10) NULL, ivop_netto DECIMAL(18,4) NOT NULL,
  ivop_brutto DECIMAL(18,4) NOT NULL, ivop_mwst_satz DECIMAL(18,4) NOT NULL, ivop_artikelspezifikation VARCHAR(300) NULL,
  ivop_key_dadk INT NULL, ivop_key_dadp INT NULL, ivop_key_agru INT NULL, ivop_key_aaus TINYINT NULL,
  ivop_pos_ref TINYINT NULL, ivop_status TINYINT NOT NULL, ivop_editdat DATETIME NOT NULL, ivop_kosten DECIMAL(18,4) NOT NULL,
  ivop_gesamt_kosten DECIMAL(18,4) NOT NULL, ivop_gesamt_ek_netto DECIMAL(18,4) NOT NULL, ivop_ean_bereinigt VARCHAR(50) NULL,
  PRIMARY KEY (ivop_mandant, ivop_key_ivod, ivop_key_ivok, ivop_key_ivop));

CREATE TABLE dbo.ivor (
  ivor_mandant TINYINT NOT NULL, ivor_key_ivod INT NOT NULL, ivor_key_ivok SMALLINT NOT NULL,
  ivor_kennzeichen VARCHAR(2) NOT NULL, ivor_key_ivop SMALLINT NOT NULL, ivor_lfdnr TINYINT NOT NULL,
  ivor_positionsnummer SMALLINT NOT NULL, ivor_rechnungsnr VARCHAR(20) NULL, ivor_rabattkenner VARCHAR(300) NULL,
  ivor_netto_rabattbetrag DECIMAL(18,2) NOT NULL, ivor_mwst_satz DECIMAL(18,2) NOT NULL, ivor_rabatttext VARCHAR(300) NULL,
  ivor_editdat DATETIME NOT NULL, ivor_rabatt_prozent DECIMAL(18,5) NULL,
  PRIMARY KEY (ivor_mandant, ivor_key_ivod, ivor_key_ivok, ivor_kennzeichen, ivor_key_ivop, ivor_lfdnr));

CREATE TABLE dbo.wezi (
  wezi_mandant TINYINT NOT NULL, wezi_key_wezi INT IDENTITY(1,1) NOT NULL, wezi_key_ivok SMALLINT NOT NULL,
  wezi_key_ivod INT NOT NULL, wezi_key_ivop INT NULL, wezi_key_wkop INT NOT NULL, wezi_key_wpar SMALLINT NOT NULL,
  wezi_key_wpag INT NOT NULL, wezi_menge INT NOT NULL, wezi_ek_brutto DECIMAL(18,4) NOT NULL,
  wezi_ek_netto DECIMAL(18,4) NOT NULL, wezi_kosten DECIMAL(18,4) NOT NULL, wezi_rechnungsnr_lief VARCHAR(30) NULL,
  wezi_rechnungsdatum DATETIME NOT NULL, wezi_editor SMALLINT NOT NULL, wezi_editdat DATETIME NOT NULL,
  wezi_anreizpraemie_betrag DECIMAL(18,4) NOT NULL,
  PRIMARY KEY (wezi_key_wezi));

-- export logs
CREATE TABLE dbo.exlo (
  exlo_key_exlo INT IDENTITY(1,1) NOT NULL, exlo_mandant TINYINT NOT NULL, exlo_bkor_nummer_bis INT NOT NULL,
  exlo_sendedatum DATETIME NOT NULL, exlo_zeitraum_von DATETIME NOT NULL, exlo_zeitraum_bis DATETIME NOT NULL,
  exlo_empfaenger VARCHAR(50) NULL, exlo_lieferant VARCHAR(50) NULL, exlo_nachrichtennr INT NOT NULL,
  exlo_dateinr INT NOT NULL, exlo_exporttyp VARCHAR(50) NULL, exlo_exportgruppe VARCHAR(50) NULL,
  PRIMARY KEY (exlo_key_exlo));

CREATE TABLE dbo.edex (
  edex_mandant TINYINT NOT NULL, edex_BestNr INT NOT NULL, edex_key_fili INT NOT NULL, edex_wdh TINYINT NOT NULL,
  edex_lief_wdh SMALLINT NOT NULL, edex_fili_iln VARCHAR(50) NULL, edex_key_lief INT NULL, edex_edem DECIMAL(18,0) NULL,
  edex_Format VARCHAR(10) NULL, edex_Filialweise TINYINT NULL, edex_Datei VARCHAR(250) NULL, edex_Gesendet DATETIME NULL,
  edex_Datei_Id VARCHAR(50) NULL, edex_Nachricht_ID VARCHAR(50) NULL, edex_Anlagedatum DATETIME NULL,
  edex_anlageeditor SMALLINT NULL,
  PRIMARY KEY (edex_mandant, edex_BestNr, edex_key_fili, edex_wdh));

-- ERP master data and orders (only the columns the module touches)
CREATE TABLE dbo.mans (
  mans_mandant TINYINT NOT NULL, mans_ilnummer VARCHAR(50) NULL, mans_hauswaer VARCHAR(3) NULL,
  PRIMARY KEY (mans_mandant));

CREATE TABLE dbo.opti (
  opti_mandant TINYINT NOT NULL, opti_option INT NOT NULL, opti_wert VARCHAR(4000) NULL,
  PRIMARY KEY (opti_mandant, opti_option));

CREATE TABLE dbo.mwst (
  mwst_mandant TINYINT NOT NULL, mwst_mwkz_typ TINYINT NOT NULL, mwst_proz DECIMAL(18,4) NULL,
  PRIMARY KEY (mwst_mandant, mwst_mwkz_typ));

CREATE TABLE dbo.fili (
  fili_mandant TINYINT NOT NULL, fili_key_fili INT NOT NULL, fili_fili INT NULL, fili_ilnummer VARCHAR(50) NULL,
  fili_kurz VARCHAR(50) NULL,
  PRIMARY KEY (fili_mandant, fili_key_fili));

CREATE TABLE dbo.lief (
  lief_mandant TINYINT NOT NULL, lief_key_lief INT NOT NULL, lief_ilnummer VARCHAR(50) NULL, lief_kurz VARCHAR(50) NULL,
  lief_EDEM_Empf DECIMAL(18,0) NULL, lief_edi_abrufart TINYINT NULL, lief_key_mkto_versand INT NULL,
  lief_rechkontrol_aktiv BIT NULL,
  PRIMARY KEY (lief_mandant, lief_key_lief));

CREATE TABLE dbo.lein (
  lein_mandant TINYINT NOT NULL, lein_key_lief INT NOT NULL, lein_benutze_sortiment_ean BIT NULL,
  lein_einheitlicher_liefertermin BIT NULL, lein_auftragssplitting BIT NULL, lein_rechnungsempfaenger_filialebene BIT NULL,
  PRIMARY KEY (lein_mandant, lein_key_lief));

CREATE TABLE dbo.nose (
  nose_mandant TINYINT NOT NULL, nose_key_lief INT NOT NULL, nose_beig VARCHAR(10) NOT NULL,
  PRIMARY KEY (nose_mandant, nose_key_lief, nose_beig));

CREATE TABLE dbo.adre (
  adre_mandant TINYINT NOT NULL, adre_typ TINYINT NOT NULL, adre_ansart TINYINT NOT NULL, adre_key_adre INT NOT NULL,
  adre_email VARCHAR(250) NULL, adre_gln VARCHAR(50) NULL,
  PRIMARY KEY (adre_mandant, adre_typ, adre_ansart, adre_key_adre));

CREATE TABLE dbo.edem (
  edem_mandant TINYINT NOT NULL, edem_edem DECIMAL(18,0) NOT NULL, edem_format VARCHAR(10) NULL,
  edem_Server1 VARCHAR(250) NULL, edem_Login VARCHAR(100) NULL, edem_Password_private VARCHAR(250) NULL,
  edem_Passives_Ftp BIT NULL, edem_Pfad_Order VARCHAR(250) NULL, edem_Pfad_DesAdv VARCHAR(250) NULL,
  edem_Pfad_Kataloge VARCHAR(250) NULL, edem_Pfad_bilder VARCHAR(250) NULL,
  PRIMARY KEY (edem_mandant, edem_edem));

CREATE TABLE dbo.mkto (
  mkto_mandant TINYINT NOT NULL, mkto_key_mkto INT NOT NULL, mkto_bez VARCHAR(50) NULL, mkto_name VARCHAR(100) NULL,
  mkto_adresse VARCHAR(250) NULL, mkto_kopie_adresse VARCHAR(250) NULL, mkto_empfaenger VARCHAR(250) NULL,
  mkto_server VARCHAR(250) NULL, mkto_port INT NULL, mkto_ssl_tls TINYINT NULL, mkto_login VARCHAR(250) NULL,
  mkto_passwort VARCHAR(500) NULL, mkto_verbindungsart TINYINT NULL, mkto_client_id VARCHAR(250) NULL,
  mkto_token VARCHAR(4000) NULL, mkto_token_ablaufdatum DATETIME NULL, mkto_loeschen BIT NULL,
  mkto_session_max_email INT NULL, mkto_mailabruf_format VARCHAR(10) NULL,
  PRIMARY KEY (mkto_mandant, mkto_key_mkto));

CREATE TABLE dbo.agru (
  agru_mandant TINYINT NOT NULL, agru_key_agru INT NOT NULL, agru_deldat DATETIME NULL, agru_key_lief INT NULL,
  agru_gg INT NULL, agru_anr VARCHAR(50) NULL, agru_key_saison SMALLINT NULL, agru_warengrp VARCHAR(20) NULL,
  PRIMARY KEY (agru_mandant, agru_key_agru));

CREATE TABLE dbo.grps (
  grps_mandant TINYINT NOT NULL, grps_gg INT NOT NULL, grps_pos_ref TINYINT NOT NULL, grps_groesse VARCHAR(20) NULL,
  PRIMARY KEY (grps_mandant, grps_gg, grps_pos_ref));

CREATE TABLE dbo.aean (
  aean_mandant TINYINT NOT NULL, aean_ean13 VARCHAR(50) NOT NULL, aean_ean13_bereinigt VARCHAR(50) NULL,
  aean_key_lief INT NULL, aean_key_agru INT NULL, aean_key_aaus TINYINT NULL, aean_pos_ref TINYINT NULL,
  PRIMARY KEY (aean_mandant, aean_ean13));

CREATE TABLE dbo.akek (
  akek_mandant TINYINT NOT NULL, akek_key_akek INT NOT NULL, akek_key_akez INT NOT NULL, akek_key_raba INT NULL,
  akek_rabatt DECIMAL(18,4) NOT NULL, akek_additiv BIT NOT NULL, akek_key_lief INT NULL, akek_key_fili INT NULL,
  akek_datum_von DATETIME NULL, akek_datum_bis DATETIME NULL, akek_beig VARCHAR(10) NULL, akek_warengrp VARCHAR(20) NULL,
  akek_key_sais SMALLINT NULL, akek_deldat DATETIME NULL,
  PRIMARY KEY (akek_mandant, akek_key_akek));

CREATE TABLE dbo.bkop (
  bkop_mandant TINYINT NOT NULL, bkop_bestnr INT NOT NULL, bkop_Auftragsnr VARCHAR(30) NULL, bkop_key_lief INT NULL,
  bkop_beig VARCHAR(10) NULL, bkop_statusWE SMALLINT NULL, bkop_key_fili_Lieferort INT NULL,
  bkop_auftrag_lief VARCHAR(30) NULL, bkop_datum DATETIME NULL, bkop_edi_datei VARCHAR(250) NULL,
  bkop_edi_auftragsnr VARCHAR(50) NULL,
  PRIMARY KEY (bkop_mandant, bkop_bestnr));

CREATE TABLE dbo.bpar (
  bpar_mandant TINYINT NOT NULL, bpar_bestnr INT NOT NULL, bpar_lfd_nr SMALLINT NOT NULL, bpar_key_agru INT NOT NULL,
  bpar_key_aaus TINYINT NOT NULL, bpar_waer VARCHAR(3) NULL, bpar_kurs DECIMAL(18,6) NULL, bpar_fs_nr INT NULL,
  bpar_fs_anzahl INT NULL, bpar_edi_datei VARCHAR(250) NULL,
  PRIMARY KEY (bpar_mandant, bpar_bestnr, bpar_lfd_nr, bpar_key_agru, bpar_key_aaus));

CREATE TABLE dbo.bpag (
  bpag_mandant TINYINT NOT NULL, bpag_bestnr INT NOT NULL, bpag_lfd_nr SMALLINT NOT NULL, bpag_key_agru INT NOT NULL,
  bpag_key_aaus TINYINT NOT NULL, bpag_pos_ref TINYINT NOT NULL, bpag_key_fili INT NOT NULL, bpag_menge INT NULL,
  bpag_liefzeit DATETIME NULL, bpag_ek DECIMAL(18,4) NULL, bpag_eing_menge INT NULL, bpag_edi_datei VARCHAR(250) NULL,
  PRIMARY KEY (bpag_mandant, bpag_bestnr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpag_pos_ref, bpag_key_fili));

CREATE TABLE dbo.bafs (
  bafs_mandant TINYINT NOT NULL, bafs_bestnr INT NOT NULL, bafs_lfd_nr SMALLINT NOT NULL, bafs_key_agru INT NOT NULL,
  bafs_key_aaus TINYINT NOT NULL, bafs_fs_nr INT NOT NULL, bafs_ean VARCHAR(50) NULL,
  PRIMARY KEY (bafs_mandant, bafs_bestnr, bafs_lfd_nr, bafs_key_agru, bafs_key_aaus, bafs_fs_nr));

CREATE TABLE dbo.wkop (
  wkop_mandant TINYINT NOT NULL, wkop_key_wkop INT NOT NULL, wkop_Lieferschein_Lief VARCHAR(30) NULL,
  wkop_key_lief INT NULL, wkop_Eingangsdatum DATETIME NULL, wkop_beig VARCHAR(10) NULL,
  PRIMARY KEY (wkop_mandant, wkop_key_wkop));

CREATE TABLE dbo.wpar (
  wpar_mandant TINYINT NOT NULL, wpar_key_wkop INT NOT NULL, wpar_key_wpar SMALLINT NOT NULL, wpar_key_agru INT NULL,
  wpar_key_aaus TINYINT NULL,
  PRIMARY KEY (wpar_mandant, wpar_key_wkop, wpar_key_wpar));

CREATE TABLE dbo.wpag (
  wpag_mandant TINYINT NOT NULL, wpag_key_wkop INT NOT NULL, wpag_key_wpar SMALLINT NOT NULL, wpag_key_wpag INT NOT NULL,
  wpag_pos_ref TINYINT NULL, wpag_menge INT NULL, wpag_ek_netto DECIMAL(18,4) NULL, wpag_ek_brutto_anlage DECIMAL(18,4) NULL,
  wpag_ek_netto_anlage DECIMAL(18,4) NULL, wpag_kosten_anlage DECIMAL(18,4) NULL, wpag_key_akez INT NULL,
  wpag_key_fili INT NULL,
  PRIMARY KEY (wpag_mandant, wpag_key_wkop, wpag_key_wpar, wpag_key_wpag));

-- BEGIN SQL Server only: the stand-in translates dbo.FRD_StringSplit(text, delimiter) itself.
GO
CREATE FUNCTION dbo.FRD_StringSplit (@Text VARCHAR(MAX), @Trenner VARCHAR(10))
RETURNS @Ergebnis TABLE (Data VARCHAR(4000))
AS
BEGIN
  DECLARE @Pos INT
  IF @Text IS NULL RETURN
  SET @Pos = CHARINDEX(@Trenner, @Text)
  WHILE @Pos > 0
  BEGIN
    INSERT INTO @Ergebnis (Data) VALUES (LEFT(@Text, @Pos - 1))
    SET @Text = SUBSTRING(@Text, @Pos + LEN(@Trenner), LEN(@Text))
    SET @Pos = CHARINDEX(@Trenner, @Text)
  END
  INSERT INTO @Ergebnis (Data) VALUES (@Text)
  RETURN
END
GO
-- END SQL Server only
