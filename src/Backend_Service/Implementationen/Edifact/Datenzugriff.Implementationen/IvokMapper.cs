/*
 * Maps rows of the ivok table, keyed by mandant, key_ivod and key_ivok, to Ivok objects and back
 * through the DatenMapper overrides. It also runs set-based updates for one mandant straight
 * against the database. Two of these fill a missing supplier key: one from the lief table by GLN
 * with an adre fallback, the other from the agru rows that the header's ivop positions reference.
 * A third moves headers to status 6 once all their positions that carry an EAN have that status.
 * Other methods set one header's status directly, and count headers with a given invoice number to
 * report whether that number is already present.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class IvokMapper : DatenMapper<Ivok>, IIvokMapper
    {
        #region Private Fields

        /// <summary>
        /// Statement that fills ivok_key_lief from lief or adre by GLN; assigned only in
        /// _DefiniereZusaetzlicheSqlStatements, like the four fields below.
        /// </summary>
        private string _SqlUpdateKeyLiefAusLief;
        /// <summary>
        /// Statement that fills ivok_key_lief from agru by way of the header's positions.
        /// </summary>
        private string _SqlUpdateKeyLiefAusAgru;
        /// <summary>
        /// Statement that raises headers from status 0 to 6 based on their positions.
        /// </summary>
        private string _SqlUpdateStatus;
        /// <summary>
        /// Statement that sets an explicit status on one header.
        /// </summary>
        private string _SqlUpdateStatusFuer;
        /// <summary>
        /// Counting query for one invoice number within a mandant.
        /// </summary>
        private string _SqlSelectRechnugsNr;
        #endregion

        #region Protected Methods

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The short list selects only the mandant column for the @Mandant value.
            _SqlSelectKurzliste = "SELECT ivok_mandant FROM dbo.ivok WHERE ivok_mandant = @Mandant";

            // Only headers of the mandant whose supplier key is exactly 0 and whose status is
            // below 9 are touched; a NULL key does not satisfy the = 0 test here. The key comes
            // from the lief row whose ilnummer equals the header's GLN. If no such row exists, it
            // comes from the adre row of type 1 with that GLN, else 0. Example: the GLN has no
            // lief row, and an adre row of type 1 with that GLN has key 57, so ivok_key_lief
            // becomes 57. Edit date and editor are stamped as well.
            _SqlUpdateKeyLiefAusLief = @"
UPDATE k
   SET ivok_key_lief = ISNULL(lief_key_lief, ISNULL((SELECT DISTINCT adre_key_adre FROM dbo.adre WHERE adre_mandant = ivok_mandant AND adre_typ = 1 AND adre_gln = ivok_gln_lieferant), 0)),
       ivok_editdat = GETDATE(),
       ivok_editor = @IvokEditor
  FROM dbo.ivok k
  LEFT JOIN lief ON lief_mandant = ivok_mandant AND lief_ilnummer = ivok_gln_lieferant
 WHERE k.ivok_mandant = @Mandant 
   AND ivok_key_lief = 0 
   AND k.ivok_status < 9";

            // Only headers with neither a supplier key (NULL or 0) nor a GLN (NULL or empty) and
            // status below 9 are touched. They are joined to their own positions that carry a
            // key_agru, then to those agru rows, and take agru_key_lief when it is not NULL. When
            // several positions match, the header receives one of their values. Headers with no
            // such position remain unchanged.
            _SqlUpdateKeyLiefAusAgru = @"
UPDATE dbo.ivok
   SET ivok_key_lief = agru_key_lief,
       ivok_editdat = GETDATE(),
       ivok_editor = @IvokEditor
  FROM dbo.ivok 
  JOIN dbo.ivop ON ivop_mandant  = ivok_mandant 
               AND ivop_key_ivod = ivok_key_ivod 
               AND ivop_key_ivok = ivok_key_ivok 
               AND ivop_key_agru IS NOT NULL
  JOIN dbo.agru ON agru_mandant  = ivok_mandant 
               AND agru_key_agru = ivop_key_agru 
               AND ivop_key_agru IS NOT NULL
 WHERE ivok_mandant  = @Mandant
   AND ISNULL(ivok_key_lief, 0) = 0 
   AND ISNULL(ivok_gln_lieferant, '') = ''
   AND ivok_status < 9
   AND agru_key_lief IS NOT NULL";

            // Only headers of the mandant with status 0 are considered, and only positions with a
            // non-empty EAN count. A header is set to 6 when every such position has status 6 and
            // there is at least one. Example: 3 EAN positions, all with status 6, gives 3 = 3 and
            // 3 > 0, so the status is set; with 2 of 3 it stays 0. With no EAN positions, 0 = 0
            // holds but 0 > 0 fails, so it stays 0.
            _SqlUpdateStatus = @"
UPDATE dbo.ivok 
   SET ivok_status = 6,
       ivok_editdat = GETDATE(),
       ivok_editor = @IvokEditor
 WHERE (SELECT COUNT(*) FROM dbo.ivop s WHERE s.ivop_mandant = @Mandant AND s.ivop_ean > '' AND s.ivop_status = 6 AND s.ivop_key_ivod = ivok_key_ivod AND s.ivop_key_ivok = ivok_key_ivok)
	 = (SELECT COUNT(*) FROM dbo.ivop e WHERE e.ivop_mandant = @Mandant AND e.ivop_ean > '' AND e.ivop_key_ivod = ivok_key_ivod AND e.ivop_key_ivok = ivok_key_ivok)
   AND (SELECT COUNT(*) FROM dbo.ivop s WHERE s.ivop_mandant = @Mandant AND s.ivop_ean > '' AND s.ivop_status = 6 AND s.ivop_key_ivod = ivok_key_ivod AND s.ivop_key_ivok = ivok_key_ivok) > 0
   AND ivok_status = 0
   AND ivok_mandant = @Mandant
";
            // Writes the given status to exactly one header, chosen by mandant, key_ivod and
            // key_ivok, with no check of its current status.
            _SqlUpdateStatusFuer = @"
UPDATE dbo.ivok 
   SET ivok_status = @Status,
       ivok_editdat = GETDATE(),
       ivok_editor = @IvokEditor
 WHERE ivok_mandant = @Mandant 
   AND ivok_key_ivod = @KeyIvod
   AND ivok_key_ivok = @KeyIvok
";

            // Counts the headers of the mandant carrying this invoice number; the result is read
            // as an int in _WurdeDieRechnungBereitsImportiert.
            _SqlSelectRechnugsNr = @"
SELECT COUNT(*) 
  FROM dbo.ivok 
 WHERE ivok_mandant = @Mandant 
   AND ivok_rechnungsnr = @RechnungsNr
";
        }

        /// <summary>
        /// Runs the lief/adre update for the whole mandant in serverParameter.
        /// _PruefeServerParameter runs before its Mandant and Editor are read, and
        /// AktuelleFehlermeldungen is reset to an empty FehlerObjekt before the statement runs.
        /// </summary>
        public void AktualisiereLieferantendatenAusLieferantenstamm(ServerParameter serverParameter)
        {
            _PruefeServerParameter(serverParameter);
            _Initialisiere();
            AktuelleFehlermeldungen = new FehlerObjekt();
            IDataParameter[] parameter = new IDataParameter[] 
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant), 
                Abfragen.ErzeugeParameter("@IvokEditor", serverParameter.Editor)
            };
            Abfragen.FuehreStatementAus(serverParameter, _SqlUpdateKeyLiefAusLief, parameter, CommandType.Text);
        }

        /// <summary>
        /// Same sequence as the method above, but it runs the agru-based supplier update.
        /// </summary>
        public void AktualisiereLieferantendatenAusArtikelstamm(ServerParameter serverParameter)
        {
            _PruefeServerParameter(serverParameter);
            _Initialisiere();
            AktuelleFehlermeldungen = new FehlerObjekt();
            IDataParameter[] parameter = new IDataParameter[] 
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant), 
                Abfragen.ErzeugeParameter("@IvokEditor", serverParameter.Editor)
            };
            Abfragen.FuehreStatementAus(serverParameter, _SqlUpdateKeyLiefAusAgru, parameter, CommandType.Text);
        }

        /// <summary>
        /// Same sequence, running the status-6 promotion for every qualifying header of the
        /// mandant.
        /// </summary>
        public void AktualisiereStatus(ServerParameter serverParameter)
        {
            _PruefeServerParameter(serverParameter);
            _Initialisiere();
            AktuelleFehlermeldungen = new FehlerObjekt();
            IDataParameter[] parameter = new IDataParameter[] 
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant), 
                Abfragen.ErzeugeParameter("@IvokEditor", serverParameter.Editor)
            };
            Abfragen.FuehreStatementAus(serverParameter, _SqlUpdateStatus, parameter, CommandType.Text);
        }

        /// <summary>
        /// Sets the status of one header. Only _PruefeServerParameter and the reset of
        /// AktuelleFehlermeldungen come before the statement; the key and status values are passed
        /// through as given.
        /// </summary>
        public void AktualisiereStatusFuer(ServerParameter serverParameter, int keyIvod, short keyIvok, byte status)
        {
            _PruefeServerParameter(serverParameter);
            AktuelleFehlermeldungen = new FehlerObjekt();
            IDataParameter[] parameter = new IDataParameter[] 
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant), 
                Abfragen.ErzeugeParameter("@Status", status), 
                Abfragen.ErzeugeParameter("@KeyIvod", keyIvod),
                Abfragen.ErzeugeParameter("@KeyIvok", keyIvok),
                Abfragen.ErzeugeParameter("@IvokEditor", serverParameter.Editor)
            };
            Abfragen.FuehreStatementAus(serverParameter, _SqlUpdateStatusFuer, parameter, CommandType.Text);
        }

        /// <summary>
        /// Binds the mandant from parameter and the invoice number, then hands both to the private
        /// overload that runs the count.
        /// </summary>
        public bool WurdeDieRechnungBereitsImportiert( ServerParameter parameter, string rechnungsNr)
        {
            IDataParameter[] param = new IDataParameter[] 
            {
                Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant), 
                Abfragen.ErzeugeParameter("@RechnungsNr", rechnungsNr)
            };
            return _WurdeDieRechnungBereitsImportiert( parameter, param);
        }

        /// <summary>
        /// Returns true when at least one header of the mandant has that invoice number. The scalar
        /// result is unboxed straight to int, which matches the int that COUNT(*) returns.
        /// </summary>
        private bool _WurdeDieRechnungBereitsImportiert(ServerParameter parameter, System.Data.IDataParameter[] dataParameter)
        {
            int anz = (int) Abfragen.ErmittleWertAusStatement(parameter, _SqlSelectRechnugsNr, dataParameter, CommandType.Text);
            return (anz != 0);
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.ivok WHERE ivok_mandant = @Mandant";

            _SqlSelectEinen = "SELECT * FROM ivok WHERE ivok_mandant = @IvokMandant   AND ivok_key_ivod = @IvokKeyIvod   AND ivok_key_ivok = @IvokKeyIvok";

            _SqlDelete = "DELETE FROM ivok WHERE ivok_mandant = @IvokMandant   AND ivok_key_ivod = @IvokKeyIvod   AND ivok_key_ivok = @IvokKeyIvok";

            _SqlUpdate = " UPDATE ivok    SET ivok_gln_lieferant = @IvokGlnLieferant,        ivok_lief_nr = @IvokLiefNr,        ivok_lief_name = @IvokLiefName,        ivok_rechnungsnr_lief = @IvokRechnungsnrLief,        ivok_rechnungsnr = @IvokRechnungsnr,        ivok_rechnungsdatum = @IvokRechnungsdatum,        ivok_waehrung = @IvokWaehrung,        ivok_umsatz_netto_mwst_ohne = @IvokUmsatzNettoMwstOhne,        ivok_umsatz_netto_mwst_halb = @IvokUmsatzNettoMwstHalb,        ivok_umsatz_netto_mwst_voll = @IvokUmsatzNettoMwstVoll,        ivok_betrag_mwst_halb = @IvokBetragMwstHalb,        ivok_betrag_mwst_voll = @IvokBetragMwstVoll,        ivok_betrag_brutto = @IvokBetragBrutto,        ivok_skontierfaehiger_betrag = @IvokSkontierfaehigerBetrag,        ivok_skonto_betrag = @IvokSkontoBetrag,        ivok_buchungsdatum = @IvokBuchungsdatum,        ivok_skontodatum = @IvokSkontodatum,        ivok_skonto_satz = @IvokSkontoSatz,        ivok_valutadatum = @IvokValutadatum,        ivok_abrechnungszuschlag1 = @IvokAbrechnungszuschlag1,        ivok_abrechnungszuschlag2 = @IvokAbrechnungszuschlag2,        ivok_abrechnungszuschlag3 = @IvokAbrechnungszuschlag3,        ivok_abrechnungszuschlag4 = @IvokAbrechnungszuschlag4,        ivok_editdat = @IvokEditdat,        ivok_editor = @IvokEditor,        ivok_key_lief = @IvokKeyLief,        ivok_positionen = @IvokPositionen,        ivok_menge = @IvokMenge,        ivok_ek_brutto = @IvokEkBrutto,        ivok_ek_netto = @IvokEkNetto,        ivok_zuschlag = @IvokZuschlag,        ivok_abschlag = @IvokAbschlag,        ivok_status = @IvokStatus,        ivok_anlagedatum = @IvokAnlagedatum,        ivok_abgleich_datum = @IvokAbgleichDatum,        ivok_abgleich_editor = @IvokAbgleichEditor,        ivok_erledigt = @IvokErledigt WHERE ivok_mandant = @IvokMandant   AND ivok_key_ivod = @IvokKeyIvod   AND ivok_key_ivok = @IvokKeyIvok";

            _SqlInsert = "INSERT ivok (ivok_mandant, ivok_key_ivod, ivok_key_ivok, ivok_gln_lieferant,   ivok_lief_nr, ivok_lief_name, ivok_rechnungsnr_lief, ivok_rechnungsnr,   ivok_rechnungsdatum, ivok_waehrung, ivok_umsatz_netto_mwst_ohne, ivok_umsatz_netto_mwst_halb,   ivok_umsatz_netto_mwst_voll, ivok_betrag_mwst_halb, ivok_betrag_mwst_voll, ivok_betrag_brutto,   ivok_skontierfaehiger_betrag, ivok_skonto_betrag, ivok_buchungsdatum, ivok_skontodatum,   ivok_skonto_satz, ivok_valutadatum, ivok_abrechnungszuschlag1, ivok_abrechnungszuschlag2,   ivok_abrechnungszuschlag3, ivok_abrechnungszuschlag4, ivok_editdat, ivok_editor,   ivok_key_lief, ivok_positionen, ivok_menge, ivok_ek_brutto,   ivok_ek_netto, ivok_zuschlag, ivok_abschlag, ivok_status,   ivok_anlagedatum, ivok_abgleich_datum, ivok_abgleich_editor, ivok_erledigt) VALUES (@IvokMandant, @IvokKeyIvod, @IvokKeyIvok, @IvokGlnLieferant,   @IvokLiefNr, @IvokLiefName, @IvokRechnungsnrLief, @IvokRechnungsnr,   @IvokRechnungsdatum, @IvokWaehrung, @IvokUmsatzNettoMwstOhne, @IvokUmsatzNettoMwstHalb,   @IvokUmsatzNettoMwstVoll, @IvokBetragMwstHalb, @IvokBetragMwstVoll, @IvokBetragBrutto,   @IvokSkontierfaehigerBetrag, @IvokSkontoBetrag, @IvokBuchungsdatum, @IvokSkontodatum,   @IvokSkontoSatz, @IvokValutadatum, @IvokAbrechnungszuschlag1, @IvokAbrechnungszuschlag2,   @IvokAbrechnungszuschlag3, @IvokAbrechnungszuschlag4, @IvokEditdat, @IvokEditor,   @IvokKeyLief, @IvokPositionen, @IvokMenge, @IvokEkBrutto,   @IvokEkNetto, @IvokZuschlag, @IvokAbschlag, @IvokStatus,   @IvokAnlagedatum, @IvokAbgleichDatum, @IvokAbgleichEditor, @IvokErledigt)";

            // Deletes every ivok row of one mandant, whatever its keys.
            _SqlDeleteFuerFilter = "DELETE FROM ivok WHERE ivok_mandant = @Mandant";
        }

        /// <summary>
        /// Throws an ArgumentException when the mandant or key_ivok is zero or negative; key_ivod
        /// is not checked here.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Ivok element)
        {
            if (element.ivok_mandant <= 0 || element.ivok_key_ivok <= 0)
            {
                throw new System.ArgumentException();
            }
        }

        /// <summary>
        /// Each column is read by name with the type given to _ErmittleWert; the nullable types
        /// mark the columns whose values may be absent, such as the discount, value-date and
        /// surcharge fields. The object is marked Element_kann_gespeichert_Werden.
        /// </summary>
        public override Ivok ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Ivok
            {
                ivok_mandant = _ErmittleWert<byte>(datensatz, "ivok_mandant"),
                ivok_key_ivod = _ErmittleWert<int>(datensatz, "ivok_key_ivod"),
                ivok_key_ivok = _ErmittleWert<short>(datensatz, "ivok_key_ivok"),
                ivok_gln_lieferant = _ErmittleWert<string>(datensatz, "ivok_gln_lieferant"),
                ivok_lief_nr = _ErmittleWert<int>(datensatz, "ivok_lief_nr"),
                ivok_lief_name = _ErmittleWert<string>(datensatz, "ivok_lief_name"),
                ivok_rechnungsnr_lief = _ErmittleWert<string>(datensatz, "ivok_rechnungsnr_lief"),
                ivok_rechnungsnr = _ErmittleWert<string>(datensatz, "ivok_rechnungsnr"),
                ivok_rechnungsdatum = _ErmittleWert<DateTime>(datensatz, "ivok_rechnungsdatum"),
                ivok_waehrung = _ErmittleWert<string>(datensatz, "ivok_waehrung"),
                ivok_umsatz_netto_mwst_ohne = _ErmittleWert<decimal?>(datensatz, "ivok_umsatz_netto_mwst_ohne"),
                ivok_umsatz_netto_mwst_halb = _ErmittleWert<decimal>(datensatz, "ivok_umsatz_netto_mwst_halb"),
                ivok_umsatz_netto_mwst_voll = _ErmittleWert<decimal>(datensatz, "ivok_umsatz_netto_mwst_voll"),
                ivok_betrag_mwst_halb = _ErmittleWert<decimal>(datensatz, "ivok_betrag_mwst_halb"),
                ivok_betrag_mwst_voll = _ErmittleWert<decimal>(datensatz, "ivok_betrag_mwst_voll"),
                ivok_betrag_brutto = _ErmittleWert<decimal>(datensatz, "ivok_betrag_brutto"),
                ivok_skontierfaehiger_betrag = _ErmittleWert<decimal>(datensatz, "ivok_skontierfaehiger_betrag"),
                ivok_skonto_betrag = _ErmittleWert<decimal?>(datensatz, "ivok_skonto_betrag"),
                ivok_buchungsdatum = _ErmittleWert<DateTime>(datensatz, "ivok_buchungsdatum"),
                ivok_skontodatum = _ErmittleWert<DateTime?>(datensatz, "ivok_skontodatum"),
                ivok_skonto_satz = _ErmittleWert<decimal?>(datensatz, "ivok_skonto_satz"),
                ivok_valutadatum = _ErmittleWert<DateTime?>(datensatz, "ivok_valutadatum"),
                ivok_abrechnungszuschlag1 = _ErmittleWert<decimal?>(datensatz, "ivok_abrechnungszuschlag1"),
                ivok_abrechnungszuschlag2 = _ErmittleWert<decimal?>(datensatz, "ivok_abrechnungszuschlag2"),
                ivok_abrechnungszuschlag3 = _ErmittleWert<decimal?>(datensatz, "ivok_abrechnungszuschlag3"),
                ivok_abrechnungszuschlag4 = _ErmittleWert<decimal?>(datensatz, "ivok_abrechnungszuschlag4"),
                ivok_editdat = _ErmittleWert<DateTime>(datensatz, "ivok_editdat"),
                ivok_editor = _ErmittleWert<short>(datensatz, "ivok_editor"),
                ivok_key_lief = _ErmittleWert<int>(datensatz, "ivok_key_lief"),
                ivok_positionen = _ErmittleWert<int>(datensatz, "ivok_positionen"),
                ivok_menge = _ErmittleWert<int>(datensatz, "ivok_menge"),
                ivok_ek_brutto = _ErmittleWert<decimal>(datensatz, "ivok_ek_brutto"),
                ivok_ek_netto = _ErmittleWert<decimal>(datensatz, "ivok_ek_netto"),
                ivok_zuschlag = _ErmittleWert<decimal>(datensatz, "ivok_zuschlag"),
                ivok_abschlag = _ErmittleWert<decimal>(datensatz, "ivok_abschlag"),
                ivok_status = _ErmittleWert<byte>(datensatz, "ivok_status"),
                ivok_anlagedatum = _ErmittleWert<DateTime>(datensatz, "ivok_anlagedatum"),
                ivok_abgleich_datum = _ErmittleWert<DateTime?>(datensatz, "ivok_abgleich_datum"),
                ivok_abgleich_editor = _ErmittleWert<short?>(datensatz, "ivok_abgleich_editor"),
                ivok_erledigt = _ErmittleWert<bool>(datensatz, "ivok_erledigt"),
                Status = ElementStatus.Element_kann_gespeichert_Werden
            };
        }

        /// <summary>
        /// Binds every column, including the three keys. The names match the placeholders of both
        /// _SqlUpdate and _SqlInsert, so one list serves either statement, and any new column must
        /// be added to all three.
        /// </summary>
        protected override System.Data.IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Ivok element)
        {
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@IvokMandant", element.ivok_mandant),
                Abfragen.ErzeugeParameter("@IvokKeyIvod", element.ivok_key_ivod),
                Abfragen.ErzeugeParameter("@IvokKeyIvok", element.ivok_key_ivok),
                Abfragen.ErzeugeParameter("@IvokGlnLieferant", element.ivok_gln_lieferant),
                Abfragen.ErzeugeParameter("@IvokLiefNr", element.ivok_lief_nr),
                Abfragen.ErzeugeParameter("@IvokLiefName", element.ivok_lief_name),
                Abfragen.ErzeugeParameter("@IvokRechnungsnrLief", element.ivok_rechnungsnr_lief),
                Abfragen.ErzeugeParameter("@IvokRechnungsnr", element.ivok_rechnungsnr),
                Abfragen.ErzeugeParameter("@IvokRechnungsdatum", element.ivok_rechnungsdatum),
                Abfragen.ErzeugeParameter("@IvokWaehrung", element.ivok_waehrung),
                Abfragen.ErzeugeParameter("@IvokUmsatzNettoMwstOhne", element.ivok_umsatz_netto_mwst_ohne),
                Abfragen.ErzeugeParameter("@IvokUmsatzNettoMwstHalb", element.ivok_umsatz_netto_mwst_halb),
                Abfragen.ErzeugeParameter("@IvokUmsatzNettoMwstVoll", element.ivok_umsatz_netto_mwst_voll),
                Abfragen.ErzeugeParameter("@IvokBetragMwstHalb", element.ivok_betrag_mwst_halb),
                Abfragen.ErzeugeParameter("@IvokBetragMwstVoll", element.ivok_betrag_mwst_voll),
                Abfragen.ErzeugeParameter("@IvokBetragBrutto", element.ivok_betrag_brutto),
                Abfragen.ErzeugeParameter("@IvokSkontierfaehigerBetrag", element.ivok_skontierfaehiger_betrag),
                Abfragen.ErzeugeParameter("@IvokSkontoBetrag", element.ivok_skonto_betrag),
                Abfragen.ErzeugeParameter("@IvokBuchungsdatum", element.ivok_buchungsdatum),
                Abfragen.ErzeugeParameter("@IvokSkontodatum", element.ivok_skontodatum),
                Abfragen.ErzeugeParameter("@IvokSkontoSatz", element.ivok_skonto_satz),
                Abfragen.ErzeugeParameter("@IvokValutadatum", element.ivok_valutadatum),
                Abfragen.ErzeugeParameter("@IvokAbrechnungszuschlag1", element.ivok_abrechnungszuschlag1),
                Abfragen.ErzeugeParameter("@IvokAbrechnungszuschlag2", element.ivok_abrechnungszuschlag2),
                Abfragen.ErzeugeParameter("@IvokAbrechnungszuschlag3", element.ivok_abrechnungszuschlag3),
                Abfragen.ErzeugeParameter("@IvokAbrechnungszuschlag4", element.ivok_abrechnungszuschlag4),
                Abfragen.ErzeugeParameter("@IvokEditdat", element.ivok_editdat),
                Abfragen.ErzeugeParameter("@IvokEditor", element.ivok_editor),
                Abfragen.ErzeugeParameter("@IvokKeyLief", element.ivok_key_lief),
                Abfragen.ErzeugeParameter("@IvokPositionen", element.ivok_positionen),
                Abfragen.ErzeugeParameter("@IvokMenge", element.ivok_menge),
                Abfragen.ErzeugeParameter("@IvokEkBrutto", element.ivok_ek_brutto),
                Abfragen.ErzeugeParameter("@IvokEkNetto", element.ivok_ek_netto),
                Abfragen.ErzeugeParameter("@IvokZuschlag", element.ivok_zuschlag),
                Abfragen.ErzeugeParameter("@IvokAbschlag", element.ivok_abschlag),
                Abfragen.ErzeugeParameter("@IvokStatus", element.ivok_status),
                Abfragen.ErzeugeParameter("@IvokAnlagedatum", element.ivok_anlagedatum),
                Abfragen.ErzeugeParameter("@IvokAbgleichDatum", element.ivok_abgleich_datum),
                Abfragen.ErzeugeParameter("@IvokAbgleichEditor", element.ivok_abgleich_editor),
                Abfragen.ErzeugeParameter("@IvokErledigt", element.ivok_erledigt)
            };
        }

        /// <summary>
        /// Only the three key columns are bound, matching the WHERE clause of _SqlDelete.
        /// </summary>
        protected override System.Data.IDataParameter[] _ErstelleParameterListeFuerLoeschung(Ivok element)
        {
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@IvokMandant", element.ivok_mandant),
                Abfragen.ErzeugeParameter("@IvokKeyIvod", element.ivok_key_ivod),
                Abfragen.ErzeugeParameter("@IvokKeyIvok", element.ivok_key_ivok)
            };
        }

        /// <summary>
        /// Replaces AktuelleFehlermeldungen with the result of a new IvokPruefung run on the
        /// element.
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Ivok element)
        {
            AktuelleFehlermeldungen = new IvokPruefung().Pruefe(element);
        }
        #endregion
    }
}
