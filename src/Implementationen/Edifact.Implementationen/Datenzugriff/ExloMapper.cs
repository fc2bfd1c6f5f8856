/*
 * Reads and writes rows of the dbo.exlo table, each scoped to a Mandant, on top of the generic
 * DatenMapper<Exlo> base. The two _Definiere overrides fill the SQL text fields. The public
 * lookups bind named parameters with Abfragen.ErzeugeParameter and pass them, with that text, to
 * the inherited _FuehreSqlStatementAus. Besides plain load, save and delete, the lookups fetch the
 * newest export row by send date, and the highest file, message, number and period values recorded
 * for a Mandant, type, group or supplier GLN.
 */
using System;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;
using ElvoNex.Tools;

namespace ElvoNex.Datenzugriff
{
    public class ExloMapper : DatenMapper<Exlo>, IExloMapper
    {
        #region Strings

        /// <summary>
        /// SQL text fields set by _DefiniereZusaetzlicheSqlStatements; the public lookups read
        /// them, so they hold null until that method has run.
        /// </summary>
        private string _SqlErmittleDateiUndNachrichtenNrFuerGln;
        private string _SqlErmittleDateiUndNachrichtenNrFuerExportTyp;
        private string _SqlSelectLetzterExportDatumNachLieferant;
        private string _SqlSelectLetzterExport;
        private string _SqlSelectExportStartwerte;

        /// <summary>
        /// Also fills the inherited _SqlSelectKurzliste, which yields only the Mandant column, one
        /// row per exlo row of that Mandant.
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _SqlSelectKurzliste = @"SELECT exlo_mandant FROM dbo.exlo WHERE exlo_mandant = @Mandant";
            // Newest row for a Mandant, export type and supplier GLN: sorting exlo_sendedatum
            // descending and keeping TOP 1 picks the latest send date, and on equal dates SQL
            // Server may return either row.
            _SqlSelectLetzterExportDatumNachLieferant = @"
SELECT TOP 1 * 
    FROM dbo.exlo 
 WHERE exlo_mandant = @Mandant 
    AND exlo_exporttyp = @ExportTyp 
    AND exlo_lieferant = @GLN
    ORDER BY exlo_sendedatum DESC
";
            // Same as the supplier query without the GLN filter, so it returns the newest row of
            // the export type across all suppliers.
            _SqlSelectLetzterExport = @"
SELECT TOP 1 * 
    FROM dbo.exlo 
 WHERE exlo_mandant = @Mandant 
    AND exlo_exporttyp = @ExportTyp 
    ORDER BY exlo_sendedatum DESC
";
            // Each MAX is taken over its own column, so the four values can come from different
            // rows; with no matching row the aggregate still yields one row whose columns are
            // NULL.
            _SqlSelectExportStartwerte = @"
SELECT MAX(exlo_bkor_nummer_bis) AS exlo_bkor_nummer_bis, MAX(exlo_zeitraum_bis) AS exlo_zeitraum_bis, MAX(exlo_sendedatum) AS exlo_sendedatum, MAX(exlo_dateinr) AS exlo_dateinr
    FROM dbo.exlo 
   WHERE exlo_mandant      = @Mandant
     AND exlo_exporttyp    = @ExportTyp
     AND exlo_exportgruppe = @ExportGruppe";

            // Highest file and message numbers for a supplier GLN, export group and Mandant,
            // regardless of export type; as an aggregate without GROUP BY it returns one row even
            // when nothing matches.
            _SqlErmittleDateiUndNachrichtenNrFuerGln = @"
SELECT MAX(exlo_dateinr) AS exlo_dateinr, MAX(exlo_nachrichtennr) AS exlo_nachrichtennr  
  FROM dbo.exlo
 WHERE exlo_lieferant = @GLN
   AND exlo_exportgruppe = @Gruppe
   AND exlo_mandant = @Mandant";

            // Same maxima, but filtered by export type and group instead of by supplier.
            _SqlErmittleDateiUndNachrichtenNrFuerExportTyp = @"
SELECT MAX(exlo_dateinr) AS exlo_dateinr, MAX(exlo_nachrichtennr) AS exlo_nachrichtennr  
  FROM dbo.exlo
 WHERE exlo_mandant = @Mandant
   AND exlo_exporttyp = @ExportTyp
   AND exlo_exportgruppe = @ExportGruppe";
        }

        #endregion Strings

        #region IExloMapper

        /// <summary>
        /// The MAX query yields a single row, so elementListe normally holds one element; a fresh
        /// Exlo is returned only if the inherited executor hands back null or an empty list.
        /// </summary>
        public Exlo ErmittleDateiUndNachrichtenNrFuerGlnUndGruppe(ServerParameter serverparameter, string glnLieferant, string exportGruppe)
        {
            // The three-argument check routes the group through the two-argument overload, so a
            // null serverparameter, a blank group or a blank GLN each throw ArgumentNullException.
            _PruefeParameterFuerErmittleDateiUndNachrichtenNr(serverparameter, glnLieferant, exportGruppe);

            var parameters = _ErzeugeAbfrageParameterFuerErmittleDateiUndNachrichtenNrFuerGln(serverparameter, glnLieferant, exportGruppe);

            var elementListe = _FuehreSqlStatementAus(serverparameter, parameters, _SqlErmittleDateiUndNachrichtenNrFuerGln);

            if (elementListe == null || elementListe.Any() == false)
            {
                return new Exlo();
            }

            return elementListe.First();
        }

        public Exlo ErmittleDateiUndNachrichtenNrFuerTypUndGruppe(ServerParameter serverparameter, string exportTyp, string exportGruppe)
        {
            // Only serverparameter and exportTyp are checked here; exportGruppe reaches the query
            // without a blank check.
            _PruefeParameterFuerErmittleDateiUndNachrichtenNr(serverparameter, exportTyp);

            var parameters = _ErzeugeAbfrageParameterFuerErmittleDateiUndNachrichtenNrFuerExportTyp(serverparameter, exportTyp, exportGruppe);

            var elementListe = _FuehreSqlStatementAus(serverparameter, parameters, _SqlErmittleDateiUndNachrichtenNrFuerExportTyp);

            if (elementListe == null || elementListe.Any() == false)
            {
                return new Exlo();
            }

            return elementListe.First();
        }

        /// <summary>
        /// Names must match the placeholders of _SqlErmittleDateiUndNachrichtenNrFuerExportTyp
        /// exactly.
        /// </summary>
        private IDataParameter[] _ErzeugeAbfrageParameterFuerErmittleDateiUndNachrichtenNrFuerExportTyp(ServerParameter serverParameter, string exportTyp, string exportGruppe)
        {
            return new[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@ExportTyp", exportTyp),
                Abfragen.ErzeugeParameter("@ExportGruppe", exportGruppe)
            };
        }

        private IDataParameter[] _ErzeugeAbfrageParameterFuerErmittleDateiUndNachrichtenNrFuerGln(ServerParameter serverParameter, string glnLieferant, string gruppe)
        {
            return new[]
            {
                Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                Abfragen.ErzeugeParameter("@Gruppe", gruppe),
                Abfragen.ErzeugeParameter("@GLN", glnLieferant)
            };
        }

        /// <summary>
        /// Runs the shared checks with the group in the exportTyp slot, then requires a GLN that is
        /// not null, empty or whitespace only.
        /// </summary>
        private void _PruefeParameterFuerErmittleDateiUndNachrichtenNr(ServerParameter serverparameter, string glnLieferant, string gruppe)
        {
            _PruefeParameterFuerErmittleDateiUndNachrichtenNr(serverparameter, gruppe);

            if (string.IsNullOrWhiteSpace(glnLieferant))
            {
                throw new ArgumentNullException("glnLieferant");
            }
        }

        private void _PruefeParameterFuerErmittleDateiUndNachrichtenNr(ServerParameter serverparameter, string exportTyp)
        {
            if (serverparameter == null)
            {
                throw new ArgumentNullException("serverparameter");
            }
            if (string.IsNullOrWhiteSpace(exportTyp))
            {
                throw new ArgumentNullException("exportTyp");
            }
        }

        /// <summary>
        /// parameter must not be null, because its Mandant is read directly. FirstOrDefault gives
        /// null when the supplier has no row of that type, unlike the number lookups, which return
        /// an empty Exlo.
        /// </summary>
        public Exlo ErmittleLetztenExportNachLieferant(ServerParameter parameter, string exporttyp, string gln)
        {
            var parameters = new[]
            {
                Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant),
                Abfragen.ErzeugeParameter("@GLN", gln),
                Abfragen.ErzeugeParameter("@ExportTyp", exporttyp)
            };

            return _FuehreSqlStatementAus(parameter, parameters, _SqlSelectLetzterExportDatumNachLieferant).FirstOrDefault();

        }

        /// <summary>
        /// Returns the newest row of the export type for the Mandant, regardless of supplier, or
        /// null when none exists.
        /// </summary>
        public Exlo ErmittleLetztenExport(ServerParameter parameter, string exporttyp)
        {
            var parameters = new[]
            {
                Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant),
                Abfragen.ErzeugeParameter("@ExportTyp", exporttyp)
            };

            return _FuehreSqlStatementAus(parameter, parameters, _SqlSelectLetzterExport).FirstOrDefault();

        }

        /// <summary>
        /// Because the aggregate query yields a row even when no export exists, the result is
        /// normally an Exlo built from NULL columns rather than null.
        /// </summary>
        public Exlo ErmittleStartWerte(ServerParameter parameter, string exliExporttyp, string exliExportGruppe)
        {
            return _FuehreSqlStatementAus(parameter, _ErzeugeAbfrageParameterFuerStartwerte(parameter, exliExporttyp, exliExportGruppe), _SqlSelectExportStartwerte).FirstOrDefault();
        }

        private IDataParameter[] _ErzeugeAbfrageParameterFuerStartwerte(ServerParameter parameter, string exporttyp, string exliExportGruppe)
        {
            return new[]
            {
                Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant),
                Abfragen.ErzeugeParameter("@ExportTyp", exporttyp),
                Abfragen.ErzeugeParameter("@ExportGruppe", exliExportGruppe)
            };
        }


        #endregion IExloMapper

        #region IDatenMapper

        /// <summary>
        /// Every generated statement filters by Mandant, and the single-row ones also by
        /// exlo_key_exlo, so the key is always used together with its Mandant.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * " +
                             "FROM dbo.exlo " +
                             "WHERE exlo_mandant = @Mandant";

            _SqlSelectEinen = "SELECT * " +
                              "FROM dbo.exlo " +
                              "WHERE exlo_key_exlo = @ExloKeyExlo " +
                              "  AND exlo_mandant = @ExloMandant";

            _SqlDelete = "DELETE FROM dbo.exlo " +
                         "WHERE exlo_key_exlo = @ExloKeyExlo " +
                         "  AND exlo_mandant = @ExloMandant";

            _SqlUpdate = " UPDATE dbo.exlo " +
                         "   SET exlo_bkor_nummer_bis = @ExloBkorNummerBis, " +
                         "       exlo_sendedatum = @ExloSendedatum, " +
                         "       exlo_zeitraum_von = @ExloZeitraumVon, " +
                         "       exlo_zeitraum_bis = @ExloZeitraumBis, " +
                         "       exlo_empfaenger = @ExloEmpfaenger, " +
                         "       exlo_lieferant = @ExloLieferant, " +
                         "       exlo_nachrichtennr = @ExloNachrichtennr, " +
                         "       exlo_dateinr = @ExloDateinr, " +
                         "       exlo_exporttyp = @ExloExporttyp, " +
                         "       exlo_exportgruppe = @ExloExportgruppe" +
                         " WHERE exlo_key_exlo = @ExloKeyExlo " +
                         "  AND exlo_mandant = @ExloMandant";

            // exlo_key_exlo is not in the column list, so a new row's key comes from the table
            // definition, not from element.exlo_key_exlo.
            _SqlInsert = "INSERT dbo.exlo (exlo_mandant, exlo_bkor_nummer_bis, exlo_sendedatum, " +
                         "  exlo_zeitraum_von, exlo_zeitraum_bis, exlo_empfaenger, exlo_lieferant, " +
                         "  exlo_nachrichtennr, exlo_dateinr, exlo_exporttyp, exlo_exportgruppe)" +
                         " VALUES (@ExloMandant, @ExloBkorNummerBis, @ExloSendedatum, " +
                         "  @ExloZeitraumVon, @ExloZeitraumBis, @ExloEmpfaenger, @ExloLieferant, " +
                         "  @ExloNachrichtennr, @ExloDateinr, @ExloExporttyp, @ExloExportgruppe)";

            // Removes every exlo row of the Mandant given in @Mandant.
            _SqlDeleteFuerFilter = "DELETE FROM dbo.exlo " +
                                   "WHERE exlo_mandant = @Mandant";

        }

        /// <summary>
        /// exlo_mandant is a byte, so the &lt;= 0 test rejects only 0; exlo_key_exlo itself is not
        /// checked.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Exlo element)
        {
            if (element.exlo_mandant <= 0)
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Each property is read from the column of the same name, and every object built from a
        /// record gets Status Original.
        /// </summary>
        public override Exlo ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Exlo()
            {
                exlo_key_exlo = _ErmittleWert<int>(datensatz, "exlo_key_exlo"),
                exlo_mandant = _ErmittleWert<byte>(datensatz, "exlo_mandant"),
                exlo_bkor_nummer_bis = _ErmittleWert<int>(datensatz, "exlo_bkor_nummer_bis"),
                exlo_sendedatum = _ErmittleWert<DateTime>(datensatz, "exlo_sendedatum"),
                exlo_zeitraum_von = _ErmittleWert<DateTime>(datensatz, "exlo_zeitraum_von"),
                exlo_zeitraum_bis = _ErmittleWert<DateTime>(datensatz, "exlo_zeitraum_bis"),
                exlo_empfaenger = _ErmittleWert<string>(datensatz, "exlo_empfaenger"),
                exlo_lieferant = _ErmittleWert<string>(datensatz, "exlo_lieferant"),
                exlo_nachrichtennr = _ErmittleWert<int>(datensatz, "exlo_nachrichtennr"),
                exlo_dateinr = _ErmittleWert<int>(datensatz, "exlo_dateinr"),
                exlo_exporttyp = _ErmittleWert<string>(datensatz, "exlo_exporttyp"),
                exlo_exportgruppe = _ErmittleWert<string>(datensatz, "exlo_exportgruppe"),
                Status = ElementStatus.Original,
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Exlo element)
        {
            return new[]
            {
                Abfragen.ErzeugeParameter("@ExloKeyExlo", element.exlo_key_exlo),
                Abfragen.ErzeugeParameter("@ExloMandant", element.exlo_mandant),
                Abfragen.ErzeugeParameter("@ExloBkorNummerBis", element.exlo_bkor_nummer_bis),
                Abfragen.ErzeugeParameter("@ExloSendedatum", element.exlo_sendedatum),
                Abfragen.ErzeugeParameter("@ExloZeitraumVon", element.exlo_zeitraum_von),
                Abfragen.ErzeugeParameter("@ExloZeitraumBis", element.exlo_zeitraum_bis),
                Abfragen.ErzeugeParameter("@ExloEmpfaenger", element.exlo_empfaenger),
                Abfragen.ErzeugeParameter("@ExloLieferant", element.exlo_lieferant),
                Abfragen.ErzeugeParameter("@ExloNachrichtennr", element.exlo_nachrichtennr),
                Abfragen.ErzeugeParameter("@ExloDateinr", element.exlo_dateinr),
                Abfragen.ErzeugeParameter("@ExloExporttyp", element.exlo_exporttyp),
                Abfragen.ErzeugeParameter("@ExloExportgruppe", element.exlo_exportgruppe),
            };
        }

        /// <summary>
        /// Only key and Mandant, matching the WHERE clause of _SqlDelete.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Exlo element)
        {
            return new[]
            {
                Abfragen.ErzeugeParameter("@ExloKeyExlo", element.exlo_key_exlo),
                Abfragen.ErzeugeParameter("@ExloMandant", element.exlo_mandant),
            };
        }

        /// <summary>
        /// Assigning replaces AktuelleFehlermeldungen with the messages ExloPruefung.Pruefe returns
        /// for this element, so earlier messages are discarded.
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Exlo element)
        {
            AktuelleFehlermeldungen = new ExloPruefung().Pruefe(element);
        }

        #endregion IDatenMapper
    }
}
