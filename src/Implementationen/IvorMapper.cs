/*
 * Maps rows of dbo.ivor to Ivor objects and back for the inherited DatenMapper<Ivor>. A row is
 * identified by six columns: mandant, ivod, ivok, kennzeichen, ivop and lfdnr. The single-row
 * select, the update and the delete filter on all six, and both parameter-list methods supply them
 * under @Ivor... names. The key check ties ivop to kennzeichen: "PR" requires a positive ivop and
 * "R" requires ivop 0, while a new IvorPruefung supplies the further validation messages.
 */
namespace ElvoNex.Datenzugriff
{
    using global::GlobaleDefinitionen;
    using System;
    using System.Data;

    /// <summary>
    /// MapperClass fuer den Zugriff auf die Datenbanktabelle: dbo.ivor
    /// </summary>
    public class IvorMapper
	: DatenMapper<Ivor>, IIvorMapper
    {

		#region sqlStatements
		/// <summary>
        /// Initialisiert die sqlStatements.
        /// </summary>
		protected override void _DefiniereZusaetzlicheSqlStatements()
        {
			// Selects only the ivor_mandant column for each row of the given Mandant.
			_SqlSelectKurzliste = "SELECT ivor_mandant FROM dbo.ivor WHERE ivor_mandant = @Mandant";
		}

        /// <summary>
        /// Definiert die generierten sqlStatements.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Reads every row of the Mandant through the plain @Mandant parameter rather than the
            // keyed names.
            _SqlSelectAlle = "SELECT * FROM dbo.ivor WHERE ivor_mandant = @Mandant";
            // Because kennzeichen is part of the key, two rows may differ in it alone. Every keyed
            // statement therefore lists all six key columns in the same order.
            _SqlSelectEinen = "SELECT * FROM ivor WHERE ivor_mandant = @IvorMandant " +
                "  AND ivor_key_ivod = @IvorKeyIvod " +
                "  AND ivor_key_ivok = @IvorKeyIvok " +
                "  AND ivor_kennzeichen = @IvorKennzeichen " +
                "  AND ivor_key_ivop = @IvorKeyIvop " +
                "  AND ivor_lfdnr = @IvorLfdnr";
            _SqlDelete = "DELETE FROM ivor WHERE ivor_mandant = @IvorMandant " +
                "  AND ivor_key_ivod = @IvorKeyIvod " +
                "  AND ivor_key_ivok = @IvorKeyIvok " +
                "  AND ivor_kennzeichen = @IvorKennzeichen " +
                "  AND ivor_key_ivop = @IvorKeyIvop " +
                "  AND ivor_lfdnr = @IvorLfdnr";
            // Writes the eight non-key columns. The six key columns appear only in the WHERE
            // clause, so an update can never change them.
            _SqlUpdate = " UPDATE ivor " +
                "   SET ivor_positionsnummer = @IvorPositionsnummer, " +
                "       ivor_rechnungsnr = @IvorRechnungsnr, " +
                "       ivor_rabattkenner = @IvorRabattkenner, " +
                "       ivor_netto_rabattbetrag = @IvorNettoRabattbetrag, " +
                "       ivor_mwst_satz = @IvorMwstSatz, " +
                "       ivor_rabatttext = @IvorRabatttext, " +
                "       ivor_editdat = @IvorEditdat, " +
                "       ivor_rabatt_prozent = @IvorRabattProzent" +
                " WHERE ivor_mandant = @IvorMandant " +
                "  AND ivor_key_ivod = @IvorKeyIvod " +
                "  AND ivor_key_ivok = @IvorKeyIvok " +
                "  AND ivor_kennzeichen = @IvorKennzeichen " +
                "  AND ivor_key_ivop = @IvorKeyIvop " +
                "  AND ivor_lfdnr = @IvorLfdnr";
            // Fourteen columns and fourteen values in matching order; the save parameter array
            // must contain each placeholder.
            _SqlInsert = "INSERT ivor (ivor_mandant, ivor_key_ivod, ivor_key_ivok, ivor_kennzeichen, " +
                "  ivor_key_ivop, ivor_lfdnr, ivor_positionsnummer, ivor_rechnungsnr, " +
                "  ivor_rabattkenner, ivor_netto_rabattbetrag, ivor_mwst_satz, ivor_rabatttext, " +
                "  ivor_editdat, ivor_rabatt_prozent) VALUES (@IvorMandant, @IvorKeyIvod, @IvorKeyIvok, @IvorKennzeichen, " +
                "  @IvorKeyIvop, @IvorLfdnr, @IvorPositionsnummer, @IvorRechnungsnr, " +
                "  @IvorRabattkenner, @IvorNettoRabattbetrag, @IvorMwstSatz, @IvorRabatttext, " +
                "  @IvorEditdat, @IvorRabattProzent)";
            // Deletes every ivor row of the Mandant.
            _SqlDeleteFuerFilter = "DELETE FROM ivor WHERE ivor_mandant = @Mandant";
        }

        /// <summary>
        /// Prüft die Gültigkeit der Schlüsselfelder.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Ivor element)
        {
			// Rejects an element if mandant, ivok or lfdnr is zero or below, or if kennzeichen is
			// null, empty or whitespace. It also rejects "PR" with ivop at 0 or below, and "R"
			// with ivop other than 0. Because && binds tighter than ||, the last group reads as (R
			// and ivop != 0) or lfdnr <= 0. Examples: "R" with ivop 3 throws, "PR" with ivop 0
			// throws, and "PR" with ivop 2 and lfdnr 1 passes. Other kennzeichen values place no
			// rule on ivop.
			if (element.ivor_mandant <= 0 || element.ivor_key_ivok <= 0 || string.IsNullOrWhiteSpace(element.ivor_kennzeichen) || (element.ivor_kennzeichen == "PR" && element.ivor_key_ivop <= 0) || (element.ivor_kennzeichen == "R" && element.ivor_key_ivop != 0 || element.ivor_lfdnr <= 0))
			{
				throw new ArgumentException();
            }
        }

        #endregion sqlStatements

        /// <summary>
        /// Erzeugt aus einem DataReader-Datensatz ein Datenobjekt.
        /// </summary>
        public override Ivor ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Kennzeichen is read as a string and lfdnr as a byte, so lfdnr stays within 0 to 255.
            // ivor_rabatt_prozent is the only nullable field read here. Every result gets Status
            // Original.
            Ivor element = new Ivor
            {
                ivor_mandant = _ErmittleWert<byte>(datensatz, "ivor_mandant"),
                ivor_key_ivod = _ErmittleWert<int>(datensatz, "ivor_key_ivod"),
                ivor_key_ivok = _ErmittleWert<short>(datensatz, "ivor_key_ivok"),
                ivor_kennzeichen = _ErmittleWert<string>(datensatz, "ivor_kennzeichen"),
                ivor_key_ivop = _ErmittleWert<short>(datensatz, "ivor_key_ivop"),
                ivor_lfdnr = _ErmittleWert<byte>(datensatz, "ivor_lfdnr"),
                ivor_positionsnummer = _ErmittleWert<short>(datensatz, "ivor_positionsnummer"),
                ivor_rechnungsnr = _ErmittleWert<string>(datensatz, "ivor_rechnungsnr"),
                ivor_rabattkenner = _ErmittleWert<string>(datensatz, "ivor_rabattkenner"),
                ivor_netto_rabattbetrag = _ErmittleWert<decimal>(datensatz, "ivor_netto_rabattbetrag"),
                ivor_mwst_satz = _ErmittleWert<decimal>(datensatz, "ivor_mwst_satz"),
                ivor_rabatttext = _ErmittleWert<string>(datensatz, "ivor_rabatttext"),
                ivor_editdat = _ErmittleWert<DateTime>(datensatz, "ivor_editdat"),
                ivor_rabatt_prozent = _ErmittleWert<decimal?>(datensatz, "ivor_rabatt_prozent"),
                Status = ElementStatus.Original
            };
            return element;
        }

        /// <summary>
        /// Erzeugt die Parameterliste für eine Speicherung
        /// - Insert in die Datenbank
        /// - Update in der Datenbank.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Ivor element)
        {
            // One array of 14 parameters serves both INSERT and UPDATE, covering the six keys for
            // the WHERE clause and the eight written columns.
            return new IDataParameter[]
                {
                    Abfragen.ErzeugeParameter("@IvorMandant", element.ivor_mandant),
                    Abfragen.ErzeugeParameter("@IvorKeyIvod", element.ivor_key_ivod),
                    Abfragen.ErzeugeParameter("@IvorKeyIvok", element.ivor_key_ivok),
                    Abfragen.ErzeugeParameter("@IvorKennzeichen", element.ivor_kennzeichen),
                    Abfragen.ErzeugeParameter("@IvorKeyIvop", element.ivor_key_ivop),
                    Abfragen.ErzeugeParameter("@IvorLfdnr", element.ivor_lfdnr),
                    Abfragen.ErzeugeParameter("@IvorPositionsnummer", element.ivor_positionsnummer),
                    Abfragen.ErzeugeParameter("@IvorRechnungsnr", element.ivor_rechnungsnr),
                    Abfragen.ErzeugeParameter("@IvorRabattkenner", element.ivor_rabattkenner),
                    Abfragen.ErzeugeParameter("@IvorNettoRabattbetrag", element.ivor_netto_rabattbetrag),
                    Abfragen.ErzeugeParameter("@IvorMwstSatz", element.ivor_mwst_satz),
                    Abfragen.ErzeugeParameter("@IvorRabatttext", element.ivor_rabatttext),
                    Abfragen.ErzeugeParameter("@IvorEditdat", element.ivor_editdat),
                    Abfragen.ErzeugeParameter("@IvorRabattProzent", element.ivor_rabatt_prozent),
                };
        }

        /// <summary>
        /// Erzeugt die Parameterliste fuer einen Datensatz in der Datenbank.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Ivor element)
        {
            // The six key values, matching the placeholders of _SqlDelete, including kennzeichen.
            return new IDataParameter[]
                    {
                        Abfragen.ErzeugeParameter("@IvorMandant", element.ivor_mandant),
                        Abfragen.ErzeugeParameter("@IvorKeyIvod", element.ivor_key_ivod),
                        Abfragen.ErzeugeParameter("@IvorKeyIvok", element.ivor_key_ivok),
                        Abfragen.ErzeugeParameter("@IvorKennzeichen", element.ivor_kennzeichen),
                        Abfragen.ErzeugeParameter("@IvorKeyIvop", element.ivor_key_ivop),
                        Abfragen.ErzeugeParameter("@IvorLfdnr", element.ivor_lfdnr),
                    };
        }

        /// <summary>
        /// Liefert alle aktuell gültigen Fehlermeldungen für ein Element
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Ivor element)
        {
            // A new IvorPruefung validates the element, and its result replaces the messages in
            // AktuelleFehlermeldungen.
            AktuelleFehlermeldungen = new IvorPruefung().Pruefe(element);
        }



	}
}
