/*
 * Maps rows of dbo.ivom to Ivom objects and back by filling in the table-specific parts that the
 * inherited DatenMapper<Ivom> works with: SQL texts, a key check, a row-to-object reader, two
 * parameter arrays and a validator. A row is identified by four columns: mandant, ivod, ivok and
 * ivom. The single-row select, the update and the delete all filter on these four columns, and the
 * parameter arrays supply the matching @Ivom... values. The list select and the filter delete take
 * a single @Mandant parameter instead and cover every row of that Mandant.
 */
namespace ElvoNex.Datenzugriff
{
    using global::GlobaleDefinitionen;
    using System;
    using System.Data;

    /// <summary>
    /// MapperClass fuer den Zugriff auf die Datenbanktabelle: dbo.ivom
    /// </summary>
    public class IvomMapper
	: DatenMapper<Ivom>, IIvomMapper
    {

		#region sqlStatements
		/// <summary>
        /// Initialisiert die sqlStatements.
        /// </summary>
		protected override void _DefiniereZusaetzlicheSqlStatements()
        {
			// Selects only the ivom_mandant column, once for each row of the given Mandant, using
			// the plain @Mandant parameter.
			_SqlSelectKurzliste = "SELECT ivom_mandant FROM dbo.ivom WHERE ivom_mandant = @Mandant";
		}

        /// <summary>
        /// Definiert die generierten sqlStatements.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The list-style statements bind @Mandant, while the single-row statements below use
            // the @Ivom-prefixed key names built in the two parameter-list methods.
            _SqlSelectAlle = "SELECT * FROM dbo.ivom WHERE ivom_mandant = @Mandant";
            _SqlSelectEinen = "SELECT * FROM ivom WHERE ivom_mandant = @IvomMandant " +
                "  AND ivom_key_ivod = @IvomKeyIvod " +
                "  AND ivom_key_ivok = @IvomKeyIvok " +
                "  AND ivom_key_ivom = @IvomKeyIvom";
            _SqlDelete = "DELETE FROM ivom WHERE ivom_mandant = @IvomMandant " +
                "  AND ivom_key_ivod = @IvomKeyIvod " +
                "  AND ivom_key_ivok = @IvomKeyIvok " +
                "  AND ivom_key_ivom = @IvomKeyIvom";
            // Only the five non-key columns are written. The four key columns appear solely in the
            // WHERE clause, so an update can never change a row's key.
            _SqlUpdate = " UPDATE ivom " +
                "   SET ivom_rechnungsnr = @IvomRechnungsnr, " +
                "       ivom_mwst_satz = @IvomMwstSatz, " +
                "       ivom_netto = @IvomNetto, " +
                "       ivom_betrag_mwst = @IvomBetragMwst, " +
                "       ivom_editdat = @IvomEditdat" +
                " WHERE ivom_mandant = @IvomMandant " +
                "  AND ivom_key_ivod = @IvomKeyIvod " +
                "  AND ivom_key_ivok = @IvomKeyIvok " +
                "  AND ivom_key_ivom = @IvomKeyIvom";
            // The column list and the VALUES list are in the same order with nine entries each, so
            // a new column must go into both lists at the same position and into the save
            // parameter array.
            _SqlInsert = "INSERT ivom (ivom_mandant, ivom_key_ivod, ivom_key_ivok, ivom_key_ivom, " +
                "  ivom_rechnungsnr, ivom_mwst_satz, ivom_netto, ivom_betrag_mwst, " +
                "  ivom_editdat) VALUES (@IvomMandant, @IvomKeyIvod, @IvomKeyIvok, @IvomKeyIvom, " +
                "  @IvomRechnungsnr, @IvomMwstSatz, @IvomNetto, @IvomBetragMwst, " +
                "  @IvomEditdat)";
            // Removes every ivom row of the Mandant in one statement.
            _SqlDeleteFuerFilter = "DELETE FROM ivom WHERE ivom_mandant = @Mandant";
        }

        /// <summary>
        /// Prüft die Gültigkeit der Schlüsselfelder.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Ivom element)
        {
			// Any of mandant, ivok or ivom at zero or below fails the check; for example,
			// ivom_key_ivom = 0 throws an ArgumentException that carries no message.
			if (element.ivom_mandant <= 0 || element.ivom_key_ivok <= 0 || element.ivom_key_ivom <= 0)
			{
				throw new ArgumentException();
            }
        }

        #endregion sqlStatements

        /// <summary>
        /// Erzeugt aus einem DataReader-Datensatz ein Datenobjekt.
        /// </summary>
        public override Ivom ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Each column is read with the type argument matching its field: the keys as byte,
            // int, short and byte. Every object built here gets Status ElementStatus.Original.
            return new Ivom
            {
                ivom_mandant = _ErmittleWert<byte>(datensatz, "ivom_mandant"),
                ivom_key_ivod = _ErmittleWert<int>(datensatz, "ivom_key_ivod"),
                ivom_key_ivok = _ErmittleWert<short>(datensatz, "ivom_key_ivok"),
                ivom_key_ivom = _ErmittleWert<byte>(datensatz, "ivom_key_ivom"),
                ivom_rechnungsnr = _ErmittleWert<string>(datensatz, "ivom_rechnungsnr"),
                ivom_mwst_satz = _ErmittleWert<decimal>(datensatz, "ivom_mwst_satz"),
                ivom_netto = _ErmittleWert<decimal>(datensatz, "ivom_netto"),
                ivom_betrag_mwst = _ErmittleWert<decimal>(datensatz, "ivom_betrag_mwst"),
                ivom_editdat = _ErmittleWert<DateTime>(datensatz, "ivom_editdat"),
                Status = ElementStatus.Original
            };
        }

        /// <summary>
        /// Erzeugt die Parameterliste für eine Speicherung
        /// - Insert in die Datenbank
        /// - Update in der Datenbank.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Ivom element)
        {
            // One array serves both INSERT and UPDATE, so it holds all nine columns, including the
            // keys needed by the UPDATE's WHERE clause. Each name must match a placeholder in
            // those statements exactly.
            return new IDataParameter[]
                {
                    Abfragen.ErzeugeParameter("@IvomMandant", element.ivom_mandant),
                    Abfragen.ErzeugeParameter("@IvomKeyIvod", element.ivom_key_ivod),
                    Abfragen.ErzeugeParameter("@IvomKeyIvok", element.ivom_key_ivok),
                    Abfragen.ErzeugeParameter("@IvomKeyIvom", element.ivom_key_ivom),
                    Abfragen.ErzeugeParameter("@IvomRechnungsnr", element.ivom_rechnungsnr),
                    Abfragen.ErzeugeParameter("@IvomMwstSatz", element.ivom_mwst_satz),
                    Abfragen.ErzeugeParameter("@IvomNetto", element.ivom_netto),
                    Abfragen.ErzeugeParameter("@IvomBetragMwst", element.ivom_betrag_mwst),
                    Abfragen.ErzeugeParameter("@IvomEditdat", element.ivom_editdat),
                };
        }

        /// <summary>
        /// Erzeugt die Parameterliste fuer einen Datensatz in der Datenbank.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Ivom element)
        {
            // Holds only the four key values, matching the placeholders of _SqlDelete.
            return new IDataParameter[]
                    {
                        Abfragen.ErzeugeParameter("@IvomMandant", element.ivom_mandant),
                        Abfragen.ErzeugeParameter("@IvomKeyIvod", element.ivom_key_ivod),
                        Abfragen.ErzeugeParameter("@IvomKeyIvok", element.ivom_key_ivok),
                        Abfragen.ErzeugeParameter("@IvomKeyIvom", element.ivom_key_ivom),
                    };
        }

        /// <summary>
        /// Liefert alle aktuell gültigen Fehlermeldungen für ein Element
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Ivom element)
        {
            // A new IvomPruefung is created on each call, and its result replaces the messages
            // held in AktuelleFehlermeldungen rather than adding to them.
            AktuelleFehlermeldungen = new IvomPruefung().Pruefe(element);
        }



	}
}
