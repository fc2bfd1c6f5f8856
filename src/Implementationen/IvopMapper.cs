/*
 * Maps rows of dbo.ivop to Ivop objects and back for the inherited DatenMapper<Ivop>, and adds two
 * Mandant-wide bulk updates that run directly in the database. Rows are keyed by mandant, ivod,
 * ivok and ivop, and the single-row statements and both parameter-list methods share the @Ivop...
 * placeholder names. AktualisiereArtikeldaten copies article keys from dbo.aean into positions
 * that have none yet, matching on the cleaned EAN. AktualisiereStatus raises a position to status
 * 6 once the quantities summed in dbo.wezi equal the position's quantity. Both bulk methods read
 * private SQL fields that are assigned only in _DefiniereZusaetzlicheSqlStatements.
 */
namespace ElvoNex.Datenzugriff
{
    using global::GlobaleDefinitionen;
    using System;
    using System.Data;

    /// <summary>
    /// MapperClass fuer den Zugriff auf die Datenbanktabelle: dbo.ivop
    /// </summary>
    public class IvopMapper
	: DatenMapper<Ivop>, IIvopMapper
    {
        /// <summary>
        /// Assigned only in _DefiniereZusaetzlicheSqlStatements and read only by
        /// AktualisiereArtikeldaten, so the field stays null until that definition method has run.
        /// </summary>
        private string _SqlUpdateArtikel;
        /// <summary>
        /// Assigned only in _DefiniereZusaetzlicheSqlStatements and read only by
        /// AktualisiereStatus.
        /// </summary>
        private string _SqlUpdateStatus;

		#region sqlStatements
		/// <summary>
        /// Initialisiert die sqlStatements.
        /// </summary>
		protected override void _DefiniereZusaetzlicheSqlStatements()
        {
			// Selects only the ivop_mandant column for each row of the given Mandant.
			_SqlSelectKurzliste = "SELECT ivop_mandant FROM dbo.ivop WHERE ivop_mandant = @Mandant";

			// Copies aean_key_agru, aean_key_aaus and aean_pos_ref onto every position of the
			// Mandant whose status is below 9 and whose ivop_key_agru is still NULL. The join
			// requires the same Mandant and ivop_ean_bereinigt = aean_ean13_bereinigt. Positions
			// that already have a key_agru are skipped, so running the statement again leaves them
			// unchanged. Positions with no matching aean row keep NULL and are tried again on the
			// next run. The CR/LF and tab characters only lay out the SQL text.
			_SqlUpdateArtikel = "UPDATE p" +
				"\r\nSET ivop_key_agru = a.aean_key_agru," +
				"\r\n\tivop_key_aaus = a.aean_key_aaus," +
				"\r\n\tivop_pos_ref = a.aean_pos_ref" +
				"\r\nFROM dbo.ivop p" +
				"\r\nJOIN dbo.aean a ON a.aean_mandant = ivop_mandant " +
				"\r\n\t\t\tAND aean_ean13_bereinigt = ivop_ean_bereinigt" +
				"\r\nWHERE p.ivop_mandant = @Mandant" +
				"\r\n\tAND p.ivop_status < 9" +
				"\r\n\tAND p.ivop_key_agru IS NULL";

			// Sets ivop_status to 6 for positions of the Mandant below 6 whose ivop_menge equals
			// the sum of wezi_menge over wezi rows with the same mandant, ivod, ivok and ivop
			// keys. Example: ivop_menge 10 with wezi rows of 4 and 6 sums to 10, so the row
			// becomes 6; rows of 4 and 5 sum to 9, so it stays. With no wezi rows the SUM is NULL,
			// the comparison is not true and the row is unchanged. Rows already at 6 or above are
			// never lowered.
			_SqlUpdateStatus = "UPDATE dbo.ivop" +
				"\r\nSET ivop_status = 6" +
				"\r\nWHERE ivop_mandant = @Mandant" +
				"\r\n\tAND ivop_status < 6" +
                "\r\n\tAND ivop_menge = (SELECT SUM(wezi_menge) " +
                "\r\n                      FROM dbo.wezi " +
                "\r\n                      WHERE wezi_key_ivod = ivop_key_ivod AND wezi_key_ivok = ivop_key_ivok AND " +
                "wezi_key_ivop = ivop_key_ivop AND wezi_mandant = ivop_mandant)";

        }

        /// <summary>
        /// Aktualisiert die Artikeldaten der Positionen anhand der Tabelle EANs.
        /// </summary>
        /// <param name="serverParameter">Serverparameter</param>
        public void AktualisiereArtikeldaten(ServerParameter serverParameter)
        {
			// The check and the initialisation run before the statement text is used.
			// _SqlUpdateArtikel must already be set at this point, or a null command text reaches
			// FuehreStatementAus.
			_PruefeServerParameter(serverParameter);
			_Initialisiere();

            // Replaces any messages left from an earlier call with a fresh FehlerObjekt; this
            // method adds no messages itself.
            AktuelleFehlermeldungen = new FehlerObjekt();
            // The only parameter is the Mandant from the server parameters, bound to @Mandant in
            // the SQL text.
            IDataParameter[] parameter = { Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant) };

            // Runs as plain text against the whole Mandant in one statement. No Ivop objects are
            // loaded or returned, so Ivop objects already held in memory keep their old values.
            Abfragen.FuehreStatementAus(serverParameter, _SqlUpdateArtikel, parameter, CommandType.Text);
        }

        /// <summary>
        /// Aktualisiert den Status in der Tabelle.
        /// </summary>
        /// <param name="serverParameter">Serverparameter</param>
        public void AktualisiereStatus(ServerParameter serverParameter)
        {
            // Same order as in AktualisiereArtikeldaten: check, initialise, reset messages, then
            // one Mandant-wide statement, here _SqlUpdateStatus.
            _PruefeServerParameter(serverParameter);
            _Initialisiere();

            AktuelleFehlermeldungen = new FehlerObjekt();
            IDataParameter[] parameter = { Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant) };

            // Nothing is returned, so the changed positions can only be seen by reading the table
            // again.
            Abfragen.FuehreStatementAus(serverParameter, _SqlUpdateStatus, parameter, CommandType.Text);
        }


        /// <summary>
        /// Definiert die generierten sqlStatements.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Reads all columns for every row of the Mandant, using the plain @Mandant parameter
            // rather than the keyed names below.
            _SqlSelectAlle = "SELECT * FROM dbo.ivop WHERE ivop_mandant = @Mandant";
            _SqlSelectEinen = "SELECT * FROM " + " dbo.ivop WHERE ivop_mandant = @IvopMandant " +
                "  AND ivop_key_ivod = @IvopKeyIvod " +
                "  AND ivop_key_ivok = @IvopKeyIvok " +
                "  AND ivop_key_ivop = @IvopKeyIvop";
            _SqlDelete = "DELETE FROM " + " dbo.ivop WHERE ivop_mandant = @IvopMandant " +
                "  AND ivop_key_ivod = @IvopKeyIvod " +
                "  AND ivop_key_ivok = @IvopKeyIvok " +
                "  AND ivop_key_ivop = @IvopKeyIvop";
            // Writes all 32 non-key columns, including ivop_status and ivop_key_agru. Saving an
            // object that was loaded before AktualisiereStatus or AktualisiereArtikeldaten
            // therefore writes its earlier values for these columns back. The four key columns
            // appear only in the WHERE clause.
            _SqlUpdate = " UPDATE " + " dbo.ivop " +
                "   SET ivop_positionsnr = @IvopPositionsnr, " +
                "       ivop_rechnungsnr = @IvopRechnungsnr, " +
                "       ivop_lieferdatum = @IvopLieferdatum, " +
                "       ivop_lieferschein_nr = @IvopLieferscheinNr, " +
                "       ivop_lieferscheindatum = @IvopLieferscheindatum, " +
                "       ivop_lieferaderesse = @IvopLieferaderesse, " +
                "       ivop_bestellnummer = @IvopBestellnummer, " +
                "       ivop_bestelldatum = @IvopBestelldatum, " +
                "       ivop_auftragsnummer = @IvopAuftragsnummer, " +
                "       ivop_auftragsdatum = @IvopAuftragsdatum, " +
                "       ivop_kommision = @IvopKommision, " +
                "       ivop_ean = @IvopEan, " +
                "       ivop_artikelnr = @IvopArtikelnr, " +
                "       ivop_bezeichnung = @IvopBezeichnung, " +
                "       ivop_gesamt_netto = @IvopGesamtNetto, " +
                "       ivop_menge = @IvopMenge, " +
                "       ivop_mengeneinheit = @IvopMengeneinheit, " +
                "       ivop_netto = @IvopNetto, " +
                "       ivop_brutto = @IvopBrutto, " +
                "       ivop_mwst_satz = @IvopMwstSatz, " +
                "       ivop_artikelspezifikation = @IvopArtikelspezifikation, " +
                "       ivop_key_dadk = @IvopKeyDadk, " +
                "       ivop_key_dadp = @IvopKeyDadp, " +
                "       ivop_key_agru = @IvopKeyAgru, " +
                "       ivop_key_aaus = @IvopKeyAaus, " +
                "       ivop_pos_ref = @IvopPosRef, " +
                "       ivop_status = @IvopStatus, " +
                "       ivop_editdat = @IvopEditdat, " +
                "       ivop_kosten = @IvopKosten, " +
                "       ivop_gesamt_kosten = @IvopGesamtKosten, " +
                "       ivop_gesamt_ek_netto = @IvopGesamtEkNetto, " +
                "       ivop_ean_bereinigt = @IvopEanBereinigt" +
                " WHERE ivop_mandant = @IvopMandant " +
                "  AND ivop_key_ivod = @IvopKeyIvod " +
                "  AND ivop_key_ivok = @IvopKeyIvok " +
                "  AND ivop_key_ivop = @IvopKeyIvop";
            // The column list and the VALUES list are in the same order with 36 entries each. A
            // column added to one list must be added at the same position in the other and in the
            // save parameter array.
            _SqlInsert = "INSERT " + " dbo.ivop (ivop_mandant, ivop_key_ivod, ivop_key_ivok, ivop_key_ivop, " +
                "  ivop_positionsnr, ivop_rechnungsnr, ivop_lieferdatum, ivop_lieferschein_nr, " +
                "  ivop_lieferscheindatum, ivop_lieferaderesse, ivop_bestellnummer, ivop_bestelldatum, " +
                "  ivop_auftragsnummer, ivop_auftragsdatum, ivop_kommision, ivop_ean, " +
                "  ivop_artikelnr, ivop_bezeichnung, ivop_gesamt_netto, ivop_menge, " +
                "  ivop_mengeneinheit, ivop_netto, ivop_brutto, ivop_mwst_satz, " +
                "  ivop_artikelspezifikation, ivop_key_dadk, ivop_key_dadp, ivop_key_agru, " +
                "  ivop_key_aaus, ivop_pos_ref, ivop_status, ivop_editdat, " +
                "  ivop_kosten, ivop_gesamt_kosten, ivop_gesamt_ek_netto, ivop_ean_bereinigt) VALUES (@IvopMandant, @IvopKeyIvod, @IvopKeyIvok, @IvopKeyIvop, " +
                "  @IvopPositionsnr, @IvopRechnungsnr, @IvopLieferdatum, @IvopLieferscheinNr, " +
                "  @IvopLieferscheindatum, @IvopLieferaderesse, @IvopBestellnummer, @IvopBestelldatum, " +
                "  @IvopAuftragsnummer, @IvopAuftragsdatum, @IvopKommision, @IvopEan, " +
                "  @IvopArtikelnr, @IvopBezeichnung, @IvopGesamtNetto, @IvopMenge, " +
                "  @IvopMengeneinheit, @IvopNetto, @IvopBrutto, @IvopMwstSatz, " +
                "  @IvopArtikelspezifikation, @IvopKeyDadk, @IvopKeyDadp, @IvopKeyAgru, " +
                "  @IvopKeyAaus, @IvopPosRef, @IvopStatus, @IvopEditdat, " +
                "  @IvopKosten, @IvopGesamtKosten, @IvopGesamtEkNetto, @IvopEanBereinigt)";
            // Deletes every ivop row of the Mandant.
            _SqlDeleteFuerFilter = "DELETE FROM ivop WHERE ivop_mandant = @Mandant";
        }

        /// <summary>
        /// Prüft die Gültigkeit der Schlüsselfelder.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Ivop element)
        {
			// Any of mandant, ivok or ivop at zero or below raises an ArgumentException without a
			// message; for example, ivop_key_ivop = 0 is rejected.
			if (element.ivop_mandant <= 0 || element.ivop_key_ivok <= 0 || element.ivop_key_ivop <= 0)
			{
				throw new ArgumentException();
            }
        }

        #endregion sqlStatements

        /// <summary>
        /// Erzeugt aus einem DataReader-Datensatz ein Datenobjekt.
        /// </summary>
        public override Ivop ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // The dates and the dadk, dadp, agru, aaus and pos_ref keys are read as nullable
            // types, so these fields can hold null. A null ivop_key_agru is the condition
            // _SqlUpdateArtikel selects on. Every object built here gets Status Original.
            Ivop element = new Ivop
            {
                ivop_mandant = _ErmittleWert<byte>(datensatz, "ivop_mandant"),
                ivop_key_ivod = _ErmittleWert<int>(datensatz, "ivop_key_ivod"),
                ivop_key_ivok = _ErmittleWert<short>(datensatz, "ivop_key_ivok"),
                ivop_key_ivop = _ErmittleWert<short>(datensatz, "ivop_key_ivop"),
                ivop_positionsnr = _ErmittleWert<short>(datensatz, "ivop_positionsnr"),
                ivop_rechnungsnr = _ErmittleWert<string>(datensatz, "ivop_rechnungsnr"),
                ivop_lieferdatum = _ErmittleWert<DateTime?>(datensatz, "ivop_lieferdatum"),
                ivop_lieferschein_nr = _ErmittleWert<string>(datensatz, "ivop_lieferschein_nr"),
                ivop_lieferscheindatum = _ErmittleWert<DateTime?>(datensatz, "ivop_lieferscheindatum"),
                ivop_lieferaderesse = _ErmittleWert<string>(datensatz, "ivop_lieferaderesse"),
                ivop_bestellnummer = _ErmittleWert<string>(datensatz, "ivop_bestellnummer"),
                ivop_bestelldatum = _ErmittleWert<DateTime?>(datensatz, "ivop_bestelldatum"),
                ivop_auftragsnummer = _ErmittleWert<string>(datensatz, "ivop_auftragsnummer"),
                ivop_auftragsdatum = _ErmittleWert<DateTime?>(datensatz, "ivop_auftragsdatum"),
                ivop_kommision = _ErmittleWert<string>(datensatz, "ivop_kommision"),
                ivop_ean = _ErmittleWert<string>(datensatz, "ivop_ean"),
                ivop_artikelnr = _ErmittleWert<string>(datensatz, "ivop_artikelnr"),
                ivop_bezeichnung = _ErmittleWert<string>(datensatz, "ivop_bezeichnung"),
                ivop_gesamt_netto = _ErmittleWert<decimal>(datensatz, "ivop_gesamt_netto"),
                ivop_menge = _ErmittleWert<int>(datensatz, "ivop_menge"),
                ivop_mengeneinheit = _ErmittleWert<string>(datensatz, "ivop_mengeneinheit"),
                ivop_netto = _ErmittleWert<decimal>(datensatz, "ivop_netto"),
                ivop_brutto = _ErmittleWert<decimal>(datensatz, "ivop_brutto"),
                ivop_mwst_satz = _ErmittleWert<decimal>(datensatz, "ivop_mwst_satz"),
                ivop_artikelspezifikation = _ErmittleWert<string>(datensatz, "ivop_artikelspezifikation"),
                ivop_key_dadk = _ErmittleWert<int?>(datensatz, "ivop_key_dadk"),
                ivop_key_dadp = _ErmittleWert<int?>(datensatz, "ivop_key_dadp"),
                ivop_key_agru = _ErmittleWert<int?>(datensatz, "ivop_key_agru"),
                ivop_key_aaus = _ErmittleWert<byte?>(datensatz, "ivop_key_aaus"),
                ivop_pos_ref = _ErmittleWert<byte?>(datensatz, "ivop_pos_ref"),
                ivop_status = _ErmittleWert<byte>(datensatz, "ivop_status"),
                ivop_editdat = _ErmittleWert<DateTime>(datensatz, "ivop_editdat"),
                ivop_kosten = _ErmittleWert<decimal>(datensatz, "ivop_kosten"),
                ivop_gesamt_kosten = _ErmittleWert<decimal>(datensatz, "ivop_gesamt_kosten"),
                ivop_gesamt_ek_netto = _ErmittleWert<decimal>(datensatz, "ivop_gesamt_ek_netto"),
                ivop_ean_bereinigt = _ErmittleWert<string>(datensatz, "ivop_ean_bereinigt"),
                Status = ElementStatus.Original
            };
            return element;
        }

        /// <summary>
        /// Erzeugt die Parameterliste für eine Speicherung
        /// - Insert in die Datenbank
        /// - Update in der Datenbank.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Ivop element)
        {
            // One array serves both INSERT and UPDATE. It holds 36 parameters, the four keys plus
            // the 32 other columns, named exactly as the placeholders in those statements.
            return new IDataParameter[]
                {
                    Abfragen.ErzeugeParameter("@IvopMandant", element.ivop_mandant),
                    Abfragen.ErzeugeParameter("@IvopKeyIvod", element.ivop_key_ivod),
                    Abfragen.ErzeugeParameter("@IvopKeyIvok", element.ivop_key_ivok),
                    Abfragen.ErzeugeParameter("@IvopKeyIvop", element.ivop_key_ivop),
                    Abfragen.ErzeugeParameter("@IvopPositionsnr", element.ivop_positionsnr),
                    Abfragen.ErzeugeParameter("@IvopRechnungsnr", element.ivop_rechnungsnr),
                    Abfragen.ErzeugeParameter("@IvopLieferdatum", element.ivop_lieferdatum),
                    Abfragen.ErzeugeParameter("@IvopLieferscheinNr", element.ivop_lieferschein_nr),
                    Abfragen.ErzeugeParameter("@IvopLieferscheindatum", element.ivop_lieferscheindatum),
                    Abfragen.ErzeugeParameter("@IvopLieferaderesse", element.ivop_lieferaderesse),
                    Abfragen.ErzeugeParameter("@IvopBestellnummer", element.ivop_bestellnummer),
                    Abfragen.ErzeugeParameter("@IvopBestelldatum", element.ivop_bestelldatum),
                    Abfragen.ErzeugeParameter("@IvopAuftragsnummer", element.ivop_auftragsnummer),
                    Abfragen.ErzeugeParameter("@IvopAuftragsdatum", element.ivop_auftragsdatum),
                    Abfragen.ErzeugeParameter("@IvopKommision", element.ivop_kommision),
                    Abfragen.ErzeugeParameter("@IvopEan", element.ivop_ean),
                    Abfragen.ErzeugeParameter("@IvopArtikelnr", element.ivop_artikelnr),
                    Abfragen.ErzeugeParameter("@IvopBezeichnung", element.ivop_bezeichnung),
                    Abfragen.ErzeugeParameter("@IvopGesamtNetto", element.ivop_gesamt_netto),
                    Abfragen.ErzeugeParameter("@IvopMenge", element.ivop_menge),
                    Abfragen.ErzeugeParameter("@IvopMengeneinheit", element.ivop_mengeneinheit),
                    Abfragen.ErzeugeParameter("@IvopNetto", element.ivop_netto),
                    Abfragen.ErzeugeParameter("@IvopBrutto", element.ivop_brutto),
                    Abfragen.ErzeugeParameter("@IvopMwstSatz", element.ivop_mwst_satz),
                    Abfragen.ErzeugeParameter("@IvopArtikelspezifikation", element.ivop_artikelspezifikation),
                    Abfragen.ErzeugeParameter("@IvopKeyDadk", element.ivop_key_dadk),
                    Abfragen.ErzeugeParameter("@IvopKeyDadp", element.ivop_key_dadp),
                    Abfragen.ErzeugeParameter("@IvopKeyAgru", element.ivop_key_agru),
                    Abfragen.ErzeugeParameter("@IvopKeyAaus", element.ivop_key_aaus),
                    Abfragen.ErzeugeParameter("@IvopPosRef", element.ivop_pos_ref),
                    Abfragen.ErzeugeParameter("@IvopStatus", element.ivop_status),
                    Abfragen.ErzeugeParameter("@IvopEditdat", element.ivop_editdat),
                    Abfragen.ErzeugeParameter("@IvopKosten", element.ivop_kosten),
                    Abfragen.ErzeugeParameter("@IvopGesamtKosten", element.ivop_gesamt_kosten),
                    Abfragen.ErzeugeParameter("@IvopGesamtEkNetto", element.ivop_gesamt_ek_netto),
                    Abfragen.ErzeugeParameter("@IvopEanBereinigt", element.ivop_ean_bereinigt),
                };
        }

        /// <summary>
        /// Erzeugt die Parameterliste fuer einen Datensatz in der Datenbank.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Ivop element)
        {
            // Only the four key values, matching the placeholders of _SqlDelete.
            return new IDataParameter[]
                    {
                        Abfragen.ErzeugeParameter("@IvopMandant", element.ivop_mandant),
                        Abfragen.ErzeugeParameter("@IvopKeyIvod", element.ivop_key_ivod),
                        Abfragen.ErzeugeParameter("@IvopKeyIvok", element.ivop_key_ivok),
                        Abfragen.ErzeugeParameter("@IvopKeyIvop", element.ivop_key_ivop),
                    };
        }

        /// <summary>
        /// Liefert alle aktuell gültigen Fehlermeldungen für ein Element
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Ivop element)
        {
            // A new IvopPruefung validates the element, and its result replaces the messages in
            // AktuelleFehlermeldungen.
            AktuelleFehlermeldungen = new IvopPruefung().Pruefe(element);
        }



	}
}
