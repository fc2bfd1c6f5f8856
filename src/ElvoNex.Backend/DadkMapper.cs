/*
 * Maps the dadk table to Dadk objects for the DatenMapper base class, which calls the hooks
 * overridden here. The two statement hooks fill the SQL string fields. The save and delete
 * parameter lists supply values whose names match the @Dadk... placeholders in those statements.
 * _PruefeSchluesselFelder and _SetzeAktuelleFehlermeldungenFuer check an element.
 * ErmittleDesAdvStatus sends its own grouped statement through the base filter path to count rows
 * per dadk_status.
 */
namespace ElvoNex.Datenzugriff
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using global::GlobaleDefinitionen;

    /// <summary>
    /// Klasse für automatisierte Datenabbildung von »Element«n
    /// </summary>
    public class DadkMapper : DatenMapper<Dadk>, IDadkMapper
    {
        #region SQL Statements
        /// <summary>
        /// Grouped status query containing the &lt;&lt;PlatzhalterWhere&gt;&gt; and
        /// &lt;&lt;PlatzhalterOrderBy&gt;&gt; markers. It is null until
        /// _DefiniereZusaetzlicheSqlStatements has run, and in that case ErmittleDesAdvStatus would
        /// throw a NullReferenceException on Replace.
        /// </summary>
        private string _SqlSelectStatusGruppiert;

        #endregion

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The short list selects only dadk_mandant for the client.
            this._SqlSelectKurzliste = @"SELECT dadk_mandant FROM dbo.dadk WHERE dadk_mandant = @Mandant";

            // COUNT(*) is aliased as dadk_key_dadk, so each group comes back as a Dadk whose key
            // field carries the count; ErzeugeDatenObjektAus reads it as int. This class replaces
            // only the ORDER BY marker.
            this._SqlSelectStatusGruppiert = @"
SELECT dadk_status, COUNT(*) AS 'dadk_key_dadk'
  FROM dbo.dadk
<<PlatzhalterWhere>>
 GROUP BY dadk_status
<<PlatzhalterOrderBy>>";
        }

        /// <summary>
        /// Holt die Status informationen der »DADK«
        /// </summary>
        /// <param name="serverParameter">Serverparameter für die Datenbankabfragen</param>
        /// <param name="filterkriterien">Filterkriterien zum Einschränken des SQL Statements</param>
        /// <param name="orderByStatement">Sortier kriterien zum Sortieren der Ergebnisse</param>
        /// <returns>List aus Status und Anzahl</returns>
        public Dictionary<byte, int> ErmittleDesAdvStatus(
            ServerParameter serverParameter,
            IList<Filterkriterium> filterkriterien,
            string orderByStatement)
        {
            // orderByStatement is inserted verbatim, e.g. " ORDER BY dadk_status". An empty string
            // removes the marker and leaves the row order unspecified. The variable holds the
            // whole statement, not just the clause.
            var orderBy = this._SqlSelectStatusGruppiert.Replace("<<PlatzhalterOrderBy>>", orderByStatement);
            // <<PlatzhalterWhere>> is still in the statement here and is passed to
            // _HoleAlleFuerFilter together with the filter criteria.
            var ergebnis = this._HoleAlleFuerFilter(serverParameter, filterkriterien, orderBy);

            var liste = new Dictionary<byte, int>();

            // Null or empty results give an empty dictionary, so callers never receive null.
            if (ergebnis == null || ergebnis.Count == 0)
            {
                return liste;
            }

            // Each row adds its status as the key and its count as the value. For example, 3 rows
            // with status 1 and 5 with status 2 give {1: 3, 2: 5}. Dictionary.Add throws
            // ArgumentException on a repeated status, which GROUP BY dadk_status does not produce.
            foreach (var item in ergebnis)
            {
                liste.Add(item.dadk_status, item.dadk_key_dadk);
            }

            return liste;
        }

        /// <summary>
        /// Initialisiert die Sql-Statements für das Handling der Datenobjekte.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // _SqlSelectAlle takes @Mandant, like the short list and the filter delete. The
            // single-row statements use @DadkMandant and @DadkKeyDadk, the names produced by the
            // parameter list builders below; together (dadk_mandant, dadk_key_dadk) identify one
            // row.
            this._SqlSelectAlle = @"SELECT * FROM dbo.dadk WHERE dadk_mandant = @Mandant";
            this._SqlSelectEinen = @"SELECT * FROM dadk WHERE dadk_mandant = @DadkMandant   AND dadk_key_dadk = @DadkKeyDadk";

            // Uses exactly the two parameters from _ErstelleParameterListeFuerLoeschung.
            this._SqlDelete = @"DELETE FROM dadk WHERE dadk_mandant = @DadkMandant   AND dadk_key_dadk = @DadkKeyDadk";

            // Sets every non-key column. The two key columns appear only in the WHERE clause, so
            // an update cannot move a row to another key.
            this._SqlUpdate = @" UPDATE dadk    SET dadk_nachrichtenid = @DadkNachrichtenid,        dadk_nachrichtentyp = @DadkNachrichtentyp,        dadk_version = @DadkVersion,        dadk_gln_ersteller = @DadkGlnErsteller,        dadk_auftragsnummer_lieferant = @DadkAuftragsnummerLieferant,        dadk_auftragsnummer_kunde = @DadkAuftragsnummerKunde,        dadk_lieferscheinnummer = @DadkLieferscheinnummer,        dadk_referenznummer = @DadkReferenznummer,        dadk_lieferdatum = @DadkLieferdatum,        dadk_erstelldatum = @DadkErstelldatum,        dadk_gln_lieferant = @DadkGlnLieferant,        dadk_gln_hersteller = @DadkGlnHersteller,        dadk_gln_kaeufer = @DadkGlnKaeufer,        dadk_gln_empfaenger = @DadkGlnEmpfaenger,        dadk_gln_filiale = @DadkGlnFiliale,        dadk_gln_rechnungsempfaenger = @DadkGlnRechnungsempfaenger,        dadk_gln_zentralregulierer = @DadkGlnZentralregulierer,        dadk_vertragsnummer = @DadkVertragsnummer,        dadk_dateiname = @DadkDateiname,        dadk_status = @DadkStatus,        dadk_key_fili = @DadkKeyFili,        dadk_key_lief = @DadkKeyLief,        dadk_editor = @DadkEditor,        dadk_editdat = @DadkEditdat WHERE dadk_mandant = @DadkMandant   AND dadk_key_dadk = @DadkKeyDadk";

            // The key value dadk_key_dadk is not generated by this statement; it is taken from the
            // element. The 26 columns line up with the 26 parameters of
            // _ErstelleParameterListeFuerSpeicherung.
            this._SqlInsert = @"INSERT dadk (dadk_mandant, dadk_key_dadk, dadk_nachrichtenid, dadk_nachrichtentyp,   dadk_version, dadk_gln_ersteller, dadk_auftragsnummer_lieferant, dadk_auftragsnummer_kunde,   dadk_lieferscheinnummer, dadk_referenznummer, dadk_lieferdatum, dadk_erstelldatum,   dadk_gln_lieferant, dadk_gln_hersteller, dadk_gln_kaeufer, dadk_gln_empfaenger,   dadk_gln_filiale, dadk_gln_rechnungsempfaenger, dadk_gln_zentralregulierer, dadk_vertragsnummer,   dadk_dateiname, dadk_status, dadk_key_fili, dadk_key_lief,   dadk_editor, dadk_editdat) VALUES (@DadkMandant, @DadkKeyDadk, @DadkNachrichtenid, @DadkNachrichtentyp,   @DadkVersion, @DadkGlnErsteller, @DadkAuftragsnummerLieferant, @DadkAuftragsnummerKunde,   @DadkLieferscheinnummer, @DadkReferenznummer, @DadkLieferdatum, @DadkErstelldatum,   @DadkGlnLieferant, @DadkGlnHersteller, @DadkGlnKaeufer, @DadkGlnEmpfaenger,   @DadkGlnFiliale, @DadkGlnRechnungsempfaenger, @DadkGlnZentralregulierer, @DadkVertragsnummer,   @DadkDateiname, @DadkStatus, @DadkKeyFili, @DadkKeyLief,   @DadkEditor, @DadkEditdat)";

            // Deletes all dadk rows of the client given as @Mandant.
            this._SqlDeleteFuerFilter = @"DELETE FROM dadk WHERE dadk_mandant = @Mandant";

        }

        protected override void _PruefeSchluesselFelder(Dadk element)
        {
            // dadk_mandant is a byte, so this rejects only 0. The ArgumentException carries no
            // message, and dadk_key_dadk is not checked.
            if (element.dadk_mandant <= 0)
            {
                throw new ArgumentException();
            }
        }

        public override Dadk ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // The nullable columns (both dates, dadk_key_fili and dadk_key_lief) are read as
            // nullable types. Every object built here is marked ElementStatus.Vorhanden.
            return new Dadk
                       {
                            dadk_mandant = this._ErmittleWert<byte>(datensatz, "dadk_mandant"), 
                            dadk_key_dadk = this._ErmittleWert<int>(datensatz, "dadk_key_dadk"), 
                            dadk_nachrichtenid = this._ErmittleWert<string>(datensatz, "dadk_nachrichtenid"), 
                            dadk_nachrichtentyp = this._ErmittleWert<string>(datensatz, "dadk_nachrichtentyp"), 
                            dadk_version = this._ErmittleWert<string>(datensatz, "dadk_version"), 
                            dadk_gln_ersteller = this._ErmittleWert<string>(datensatz, "dadk_gln_ersteller"), 
                            dadk_auftragsnummer_lieferant = this._ErmittleWert<string>(datensatz, "dadk_auftragsnummer_lieferant"), 
                            dadk_auftragsnummer_kunde = this._ErmittleWert<string>(datensatz, "dadk_auftragsnummer_kunde"), 
                            dadk_lieferscheinnummer = this._ErmittleWert<string>(datensatz, "dadk_lieferscheinnummer"), 
                            dadk_referenznummer = this._ErmittleWert<string>(datensatz, "dadk_referenznummer"), 
                            dadk_lieferdatum = this._ErmittleWert<DateTime?>(datensatz, "dadk_lieferdatum"), 
                            dadk_erstelldatum = this._ErmittleWert<DateTime?>(datensatz, "dadk_erstelldatum"), 
                            dadk_gln_lieferant = this._ErmittleWert<string>(datensatz, "dadk_gln_lieferant"), 
                            dadk_gln_hersteller = this._ErmittleWert<string>(datensatz, "dadk_gln_hersteller"), 
                            dadk_gln_kaeufer = this._ErmittleWert<string>(datensatz, "dadk_gln_kaeufer"), 
                            dadk_gln_empfaenger = this._ErmittleWert<string>(datensatz, "dadk_gln_empfaenger"), 
                            dadk_gln_filiale = this._ErmittleWert<string>(datensatz, "dadk_gln_filiale"), 
                            dadk_gln_rechnungsempfaenger = this._ErmittleWert<string>(datensatz, "dadk_gln_rechnungsempfaenger"), 
                            dadk_gln_zentralregulierer = this._ErmittleWert<string>(datensatz, "dadk_gln_zentralregulierer"), 
                            dadk_vertragsnummer = this._ErmittleWert<string>(datensatz, "dadk_vertragsnummer"), 
                            dadk_dateiname = this._ErmittleWert<string>(datensatz, "dadk_dateiname"), 
                            dadk_status = this._ErmittleWert<byte>(datensatz, "dadk_status"), 
                            dadk_key_fili = this._ErmittleWert<int?>(datensatz, "dadk_key_fili"), 
                            dadk_key_lief = this._ErmittleWert<int?>(datensatz, "dadk_key_lief"), 
                            dadk_editor = this._ErmittleWert<byte>(datensatz, "dadk_editor"), 
                            dadk_editdat = this._ErmittleWert<DateTime>(datensatz, "dadk_editdat"), 
                            Status = ElementStatus.Vorhanden
                        };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Dadk element)
        {
            // One list serves both _SqlInsert and _SqlUpdate, and both statements use all 26
            // names. Adding a column therefore means adding it here and in both strings.
            return new IDataParameter[]
                       { 
                           this.Abfragen.ErzeugeParameter("@DadkMandant", element.dadk_mandant),
                           this.Abfragen.ErzeugeParameter("@DadkKeyDadk", element.dadk_key_dadk),
                           this.Abfragen.ErzeugeParameter("@DadkNachrichtenid", element.dadk_nachrichtenid),
                           this.Abfragen.ErzeugeParameter("@DadkNachrichtentyp", element.dadk_nachrichtentyp),
                           this.Abfragen.ErzeugeParameter("@DadkVersion", element.dadk_version),
                           this.Abfragen.ErzeugeParameter("@DadkGlnErsteller", element.dadk_gln_ersteller),
                           this.Abfragen.ErzeugeParameter("@DadkAuftragsnummerLieferant", element.dadk_auftragsnummer_lieferant),
                           this.Abfragen.ErzeugeParameter("@DadkAuftragsnummerKunde", element.dadk_auftragsnummer_kunde),
                           this.Abfragen.ErzeugeParameter("@DadkLieferscheinnummer", element.dadk_lieferscheinnummer),
                           this.Abfragen.ErzeugeParameter("@DadkReferenznummer", element.dadk_referenznummer),
                           this.Abfragen.ErzeugeParameter("@DadkLieferdatum", element.dadk_lieferdatum),
                           this.Abfragen.ErzeugeParameter("@DadkErstelldatum", element.dadk_erstelldatum),
                           this.Abfragen.ErzeugeParameter("@DadkGlnLieferant", element.dadk_gln_lieferant),
                           this.Abfragen.ErzeugeParameter("@DadkGlnHersteller", element.dadk_gln_hersteller),
                           this.Abfragen.ErzeugeParameter("@DadkGlnKaeufer", element.dadk_gln_kaeufer),
                           this.Abfragen.ErzeugeParameter("@DadkGlnEmpfaenger", element.dadk_gln_empfaenger),
                           this.Abfragen.ErzeugeParameter("@DadkGlnFiliale", element.dadk_gln_filiale),
                           this.Abfragen.ErzeugeParameter("@DadkGlnRechnungsempfaenger", element.dadk_gln_rechnungsempfaenger),
                           this.Abfragen.ErzeugeParameter("@DadkGlnZentralregulierer", element.dadk_gln_zentralregulierer),
                           this.Abfragen.ErzeugeParameter("@DadkVertragsnummer", element.dadk_vertragsnummer),
                           this.Abfragen.ErzeugeParameter("@DadkDateiname", element.dadk_dateiname),
                           this.Abfragen.ErzeugeParameter("@DadkStatus", element.dadk_status),
                           this.Abfragen.ErzeugeParameter("@DadkKeyFili", element.dadk_key_fili),
                           this.Abfragen.ErzeugeParameter("@DadkKeyLief", element.dadk_key_lief),
                           this.Abfragen.ErzeugeParameter("@DadkEditor", element.dadk_editor), 
                           this.Abfragen.ErzeugeParameter("@DadkEditdat", element.dadk_editdat)
                       };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Dadk element)
        {
            // The two key parameters, matching _SqlDelete and _SqlSelectEinen.
            return new IDataParameter[]
                       { 
                           this.Abfragen.ErzeugeParameter("@DadkMandant", element.dadk_mandant),
                           this.Abfragen.ErzeugeParameter("@DadkKeyDadk", element.dadk_key_dadk)
                       };
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Dadk element)
        {
            // Each call creates a new DadkPruefung and replaces AktuelleFehlermeldungen with the
            // result of its Pruefe for the element.
            this.AktuelleFehlermeldungen = new DadkPruefung().Pruefe(element);
        }
    }
}
