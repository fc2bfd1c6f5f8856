/*
 * Reads and writes positions of the dadp table for one client (Mandant) through the generic
 * DatenMapper base, which is given SQL text and parameter lists and runs them. The base is handed
 * the standard statements for select, insert, update and delete, together with the row-to-object
 * mapping and the parameter builders whose names must match those statements. Further statements
 * serve three purposes: a filtered read enriched with article data from AEAN, status updates for
 * one position or for all positions of a dadk key, and a lookup that rebuilds customer order
 * numbers from bkop and fili. Failures in the status updates are collected in
 * AktuelleFehlermeldungen and returned instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using GlobaleDefinitionen;


namespace ElvoNex.Datenzugriff
{
    public class DadpMapper : DatenMapper<Dadp>, IDadpMapper
    {
        /// <summary>
        /// Extra statements beyond the generated set; each is filled in
        /// _DefiniereZusaetzlicheSqlStatements and passed as the statement text to the base
        /// execution methods.
        /// </summary>
        protected string _SqlSelectAlleArtikelMitArtikeldaten;
        protected string _SqlUpdateDadpStatus;
        protected string _SqlUpdateDadpStatusFuerAlle;
        protected string _SqlHoleAuftragsnummerFuerDesAdv;


        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The short list reads only the client column, so objects built from it cannot carry
            // any other dadp values.
            _SqlSelectKurzliste =
                "SELECT dadp_mandant " +
                  "FROM dbo.dadp " +
                 "WHERE dadp_mandant = @Mandant";

            // The LEFT JOIN keeps every dadp row even when no AEAN entry has the same EAN and a
            // supplier key, and the three aean columns are then NULL; if several AEAN rows match,
            // the dadp row comes back once per match.
            _SqlSelectAlleArtikelMitArtikeldaten = @"
   SELECT aean_key_agru, aean_key_aaus, aean_pos_ref, dadp.*
     FROM dbo.dadp 
LEFT JOIN dbo.AEAN 
       ON aean_mandant = dadp_mandant
      AND aean_ean13 = dadp_ean
      AND aean_key_lief IS NOT NULL
    WHERE dadp_mandant = @Mandant";

            // Changes only the status and stamps the edit date with the server clock, leaving all
            // other columns of the position as they are.
            _SqlUpdateDadpStatus = @"
UPDATE dbo.dadp 
   SET dadp_status = @Status, dadp_editdat = GETDATE()
 WHERE dadp_mandant = @Mandant 
   AND dadp_key_dadk = @KeyDadk 
   AND dadp_key_dadp = @KeyDadp
";

            // Resets every position of one dadk key to status 0; rows already at 0 are skipped so
            // their edit date is not touched again.
            _SqlUpdateDadpStatusFuerAlle = @"
UPDATE dbo.dadp 
   SET dadp_status = 0, dadp_editdat = GETDATE()
 WHERE dadp_mandant = @Mandant 
   AND dadp_key_dadk = @KeyDadk
   AND dadp_status <> 0
";

            // Splits dadp_auftragsnummer_kunde into a bkop order number prefix and a numeric fili
            // remainder and returns them joined by '#'; for the stored value 12345 with order
            // number 1234, the remainder 5 matches branch 5 and the result is 1234#5. Because the
            // WHERE clause compares the joined columns, positions without a matching order and
            // branch are dropped despite the LEFT JOINs.
            _SqlHoleAuftragsnummerFuerDesAdv = @"
SELECT RTRIM(bkop_Auftragsnr) + '#' + LTRIM(RTRIM(CONVERT(VARCHAR(5), fili_fili))) AS dadp_auftragsnummer_kunde , dadp_key_dadp
FROM dbo.dadp WITH (NOLOCK)
LEFT JOIN dbo.bkop WITH (NOLOCK) ON bkop_mandant = dadp_mandant AND bkop_Auftragsnr = LEFT(dadp_auftragsnummer_kunde, LEN(bkop_auftragsnr))
LEFT JOIN dbo.fili WITH (NOLOCK) ON fili_mandant = bkop_mandant AND fili_fili = CONVERT(INT, REPLACE(dadp_auftragsnummer_kunde, RTRIM(bkop_auftragsnr), ''))
WHERE dadp_mandant = @Mandant
  AND dadp_key_dadk = @KeyDadk
  AND RTRIM(bkop_Auftragsnr) + LTRIM(RTRIM(CONVERT(VARCHAR(5), fili_fili))) = LTRIM(RTRIM(dadp_auftragsnummer_kunde))
ORDER BY dadp.dadp_key_dadp";

        }


        /// <summary>
        /// Uses the base filter routine with the AEAN-enriched select instead of the plain
        /// _SqlSelectAlle, so the filter criteria are applied on top of that statement.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Dadp> HoleAlleFuerFilterMitArtikeldaten(ServerParameter parameter, List<Filterkriterium> filterkriterien)
        {
            return _HoleAlleFuerFilter(parameter, filterkriterien, _SqlSelectAlleArtikelMitArtikeldaten);
        }

        /// <summary>
        /// Updates only the status of the single position addressed by client, dadk key and dadp
        /// key, taking the new value from dadp.dadp_status.
        /// </summary>
        public FehlerObjekt SetzeStatus(ServerParameter serverParameter, Dadp dadp)
        {
            var parameterListe = new IDataParameter[]
                                  {
                                      Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                                      Abfragen.ErzeugeParameter("@KeyDadk", dadp.dadp_key_dadk),
                                      Abfragen.ErzeugeParameter("@KeyDadp", dadp.dadp_key_dadp),
                                      Abfragen.ErzeugeParameter("@Status", dadp.dadp_status)
                                  };

            // Any exception is turned into a text entry in AktuelleFehlermeldungen, so callers
            // must inspect the returned object rather than expect an exception.
            try
            {
                _FuehreSqlStatementAus(serverParameter, parameterListe, _SqlUpdateDadpStatus);
            }
            catch (Exception exception)
            {
                AktuelleFehlermeldungen.Add(exception.ToString());
            }

            // Returns a fresh empty FehlerObjekt when no error collection exists, so the result is
            // never null.
            return AktuelleFehlermeldungen ?? new FehlerObjekt();
        }

        /// <summary>
        /// Only the client and dadk key of the passed header are used; the target status 0 is fixed
        /// in the statement.
        /// </summary>
        public FehlerObjekt SetzeStatusFuerAlle(ServerParameter serverParameter, Dadk dadk)
        {
            var parameterListe = new IDataParameter[]
                                  {
                                      Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                                      Abfragen.ErzeugeParameter("@KeyDadk", dadk.dadk_key_dadk)
                                  };

            // Errors are handled the same way as in SetzeStatus: they are recorded as text and not
            // rethrown.
            try
            {
                _FuehreSqlStatementAus(serverParameter, parameterListe, _SqlUpdateDadpStatusFuerAlle);
            }
            catch (Exception exception)
            {
                AktuelleFehlermeldungen.Add(exception.ToString());
            }

            return AktuelleFehlermeldungen ?? new FehlerObjekt();
        }

        /// <summary>
        /// Returns the rebuilt customer order numbers for all matching positions of one dadk key,
        /// sorted by dadp key; each row carries only the order number and the dadp key columns.
        /// </summary>
        public IList<Dadp> HoleAuftragsnummernFuerDesAdv(ServerParameter serverParameter, int keyDadk)
        {
            // Checks the server parameters and starts with an empty error collection before
            // querying; unlike the status methods, exceptions from the query are not caught here.
            _PruefeServerParameter(serverParameter);
            AktuelleFehlermeldungen = new FehlerObjekt();

            var parameterListe = new IDataParameter[]
                                  {
                                      Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                                      Abfragen.ErzeugeParameter("@KeyDadk", keyDadk)
                                  };

            var listeAuftraege = _FuehreSqlStatementAus(serverParameter, parameterListe, _SqlHoleAuftragsnummerFuerDesAdv);

            // A null result from the base is turned into an empty list, so callers can iterate
            // without a null check.
            if (listeAuftraege == null)
            {
                return new List<Dadp>();
            }

            return listeAuftraege.ToList();
        }


        /// <summary>
        /// Standard statements used by the base for loading, saving and deleting; their parameter
        /// names must match those produced by _ErstelleParameterListeFuerSpeicherung and
        /// _ErstelleParameterListeFuerLoeschung.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle =
                "SELECT * " +
                  "FROM dbo.dadp " +
                 "WHERE dadp_mandant = @Mandant";

            // A single position is identified by the three key columns client, dadp key and dadk
            // key; delete and update use the same key.
            _SqlSelectEinen =
                "SELECT * " +
                  "FROM dadp " +
                 "WHERE dadp_mandant = @DadpMandant " +
                   "AND dadp_key_dadp = @DadpKeyDadp " +
                   "AND dadp_key_dadk = @DadpKeyDadk";

            _SqlDelete =
                "DELETE FROM dadp " +
                 "WHERE dadp_mandant = @DadpMandant " +
                   "AND dadp_key_dadp = @DadpKeyDadp " +
                   "AND dadp_key_dadk = @DadpKeyDadk";

            // Every non-key column is overwritten, including editor and edit date, so the object
            // must hold complete current values before it is saved.
            _SqlUpdate =
                " UPDATE dadp " +
                   "SET dadp_auftragsnummer_lieferant = @DadpAuftragsnummerLieferant, " +
                       "dadp_auftragsnummer_kunde = @DadpAuftragsnummerKunde, " +
                       "dadp_lieferscheinnummer = @DadpLieferscheinnummer, " +
                       "dadp_referenznummer = @DadpReferenznummer, " +
                       "dadp_ean = @DadpEan, " +
                       "dadp_paketnummer = @DadpPaketnummer, " +
                       "dadp_we_menge = @DadpWeMenge, " +
                       "dadp_menge = @DadpMenge, " +
                       "dadp_key_agru = @DadpKeyAgru, " +
                       "dadp_key_aaus = @DadpKeyAaus, " +
                       "dadp_pos_ref = @DadpPosRef, " +
                       "dadp_bestnr = @DadpBestnr, " +
                       "dadp_best_menge = @DadpBestMenge, " +
                       "dadp_best_lfd_nr = @DadpBestLfdNr, " +
                       "dadp_best_key_fili = @DadpBestKeyFili, " +
                       "dadp_nachlieferdatum = @DadpNachlieferdatum, " +
                       "dadp_mengenabweichung = @DadpMengenabweichung, " +
                       "dadp_nachlieferung = @DadpNachlieferung, " +
                       "dadp_key_wkop = @DadpKeyWkop, " +
                       "dadp_key_wpar = @DadpKeyWpar, " +
                       "dadp_key_wpag = @DadpKeyWpag, " +
                       "dadp_status = @DadpStatus, " +
                       "dadp_editor = @DadpEditor, " +
                       "dadp_editdat = @DadpEditdat " +
                 "WHERE dadp_mandant = @DadpMandant " +
                   "AND dadp_key_dadp = @DadpKeyDadp " +
                   "AND dadp_key_dadk = @DadpKeyDadk";

            // Inserts all columns including the three key columns; the dadp key is taken from the
            // object and not generated by this statement.
            _SqlInsert =
                "INSERT dadp (dadp_mandant, dadp_key_dadp, dadp_key_dadk, dadp_auftragsnummer_lieferant, " +
                  "dadp_auftragsnummer_kunde, dadp_lieferscheinnummer, dadp_referenznummer, dadp_ean, " +
                  "dadp_paketnummer, dadp_we_menge, dadp_menge, dadp_key_agru, " +
                  "dadp_key_aaus, dadp_pos_ref, dadp_bestnr, dadp_best_menge, " +
                  "dadp_best_lfd_nr, dadp_best_key_fili, dadp_nachlieferdatum, dadp_mengenabweichung, " +
                  "dadp_nachlieferung, dadp_key_wkop, dadp_key_wpar, dadp_key_wpag, " +
                  "dadp_status, dadp_editor, dadp_editdat) " +
    "VALUES (@DadpMandant, @DadpKeyDadp, @DadpKeyDadk, @DadpAuftragsnummerLieferant, " +
                  "@DadpAuftragsnummerKunde, @DadpLieferscheinnummer, @DadpReferenznummer, @DadpEan, " +
                  "@DadpPaketnummer, @DadpWeMenge, @DadpMenge, @DadpKeyAgru, " +
                  "@DadpKeyAaus, @DadpPosRef, @DadpBestnr, @DadpBestMenge, " +
                  "@DadpBestLfdNr, @DadpBestKeyFili, @DadpNachlieferdatum, @DadpMengenabweichung, " +
                  "@DadpNachlieferung, @DadpKeyWkop, @DadpKeyWpar, @DadpKeyWpag, " +
                  "@DadpStatus, @DadpEditor, @DadpEditdat)";

            // Uses @Mandant rather than @DadpMandant, matching the parameter naming of the
            // filter-based statements instead of the element-based ones.
            _SqlDeleteFuerFilter =
                "DELETE FROM dadp " +
                 "WHERE dadp_mandant = @Mandant";

        }

        /// <summary>
        /// Only the client is validated; since dadp_mandant is read as a byte, the check rejects
        /// exactly 0, while zero dadp or dadk keys pass.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Dadp element)
        {
            if (element.dadp_mandant <= 0)
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Maps one result row to a position by column name; nullable target types are used for
        /// columns that may be NULL, and the object is marked as loaded and unchanged so the base
        /// can tell it from new or edited elements.
        /// </summary>
        public override Dadp ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Dadp
            {
                dadp_mandant = _ErmittleWert<byte>(datensatz, "dadp_mandant"),
                dadp_key_dadp = _ErmittleWert<int>(datensatz, "dadp_key_dadp"),
                dadp_key_dadk = _ErmittleWert<int>(datensatz, "dadp_key_dadk"),
                dadp_auftragsnummer_lieferant = _ErmittleWert<string>(datensatz, "dadp_auftragsnummer_lieferant"),
                dadp_auftragsnummer_kunde = _ErmittleWert<string>(datensatz, "dadp_auftragsnummer_kunde"),
                dadp_lieferscheinnummer = _ErmittleWert<string>(datensatz, "dadp_lieferscheinnummer"),
                dadp_referenznummer = _ErmittleWert<string>(datensatz, "dadp_referenznummer"),
                dadp_ean = _ErmittleWert<string>(datensatz, "dadp_ean"),
                dadp_paketnummer = _ErmittleWert<string>(datensatz, "dadp_paketnummer"),
                dadp_we_menge = _ErmittleWert<int>(datensatz, "dadp_we_menge"),
                dadp_menge = _ErmittleWert<int>(datensatz, "dadp_menge"),
                dadp_key_agru = _ErmittleWert<int?>(datensatz, "dadp_key_agru"),
                dadp_key_aaus = _ErmittleWert<byte?>(datensatz, "dadp_key_aaus"),
                dadp_pos_ref = _ErmittleWert<byte?>(datensatz, "dadp_pos_ref"),
                dadp_bestnr = _ErmittleWert<int?>(datensatz, "dadp_bestnr"),
                dadp_best_menge = _ErmittleWert<int>(datensatz, "dadp_best_menge"),
                dadp_best_lfd_nr = _ErmittleWert<short?>(datensatz, "dadp_best_lfd_nr"),
                dadp_best_key_fili = _ErmittleWert<int?>(datensatz, "dadp_best_key_fili"),
                dadp_nachlieferdatum = _ErmittleWert<DateTime?>(datensatz, "dadp_nachlieferdatum"),
                dadp_mengenabweichung = _ErmittleWert<int?>(datensatz, "dadp_mengenabweichung"),
                dadp_nachlieferung = _ErmittleWert<bool?>(datensatz, "dadp_nachlieferung"),
                dadp_key_wkop = _ErmittleWert<int?>(datensatz, "dadp_key_wkop"),
                dadp_key_wpar = _ErmittleWert<short?>(datensatz, "dadp_key_wpar"),
                dadp_key_wpag = _ErmittleWert<int?>(datensatz, "dadp_key_wpag"),
                dadp_status = _ErmittleWert<byte>(datensatz, "dadp_status"),
                dadp_editor = _ErmittleWert<short>(datensatz, "dadp_editor"),
                dadp_editdat = _ErmittleWert<DateTime>(datensatz, "dadp_editdat"),
                Status = ElementStatus.GeladenUnveraendert
            };
        }

        /// <summary>
        /// One parameter list serves both _SqlInsert and _SqlUpdate, so a column added to either
        /// statement needs a matching parameter here with the same name.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Dadp element)
        {
            return new[]
                   {
                       Abfragen.ErzeugeParameter("@DadpMandant", element.dadp_mandant),
                       Abfragen.ErzeugeParameter("@DadpKeyDadp", element.dadp_key_dadp),
                       Abfragen.ErzeugeParameter("@DadpKeyDadk", element.dadp_key_dadk),
                       Abfragen.ErzeugeParameter("@DadpAuftragsnummerLieferant", element.dadp_auftragsnummer_lieferant),
                       Abfragen.ErzeugeParameter("@DadpAuftragsnummerKunde", element.dadp_auftragsnummer_kunde),
                       Abfragen.ErzeugeParameter("@DadpLieferscheinnummer", element.dadp_lieferscheinnummer),
                       Abfragen.ErzeugeParameter("@DadpReferenznummer", element.dadp_referenznummer),
                       Abfragen.ErzeugeParameter("@DadpEan", element.dadp_ean),
                       Abfragen.ErzeugeParameter("@DadpPaketnummer", element.dadp_paketnummer),
                       Abfragen.ErzeugeParameter("@DadpWeMenge", element.dadp_we_menge),
                       Abfragen.ErzeugeParameter("@DadpMenge", element.dadp_menge),
                       Abfragen.ErzeugeParameter("@DadpKeyAgru", element.dadp_key_agru),
                       Abfragen.ErzeugeParameter("@DadpKeyAaus", element.dadp_key_aaus),
                       Abfragen.ErzeugeParameter("@DadpPosRef", element.dadp_pos_ref),
                       Abfragen.ErzeugeParameter("@DadpBestnr", element.dadp_bestnr),
                       Abfragen.ErzeugeParameter("@DadpBestMenge", element.dadp_best_menge),
                       Abfragen.ErzeugeParameter("@DadpBestLfdNr", element.dadp_best_lfd_nr),
                       Abfragen.ErzeugeParameter("@DadpBestKeyFili", element.dadp_best_key_fili),
                       Abfragen.ErzeugeParameter("@DadpNachlieferdatum", element.dadp_nachlieferdatum),
                       Abfragen.ErzeugeParameter("@DadpMengenabweichung", element.dadp_mengenabweichung),
                       Abfragen.ErzeugeParameter("@DadpNachlieferung", element.dadp_nachlieferung),
                       Abfragen.ErzeugeParameter("@DadpKeyWkop", element.dadp_key_wkop),
                       Abfragen.ErzeugeParameter("@DadpKeyWpar", element.dadp_key_wpar),
                       Abfragen.ErzeugeParameter("@DadpKeyWpag", element.dadp_key_wpag),
                       Abfragen.ErzeugeParameter("@DadpStatus", element.dadp_status),
                       Abfragen.ErzeugeParameter("@DadpEditor", element.dadp_editor),
                       Abfragen.ErzeugeParameter("@DadpEditdat", element.dadp_editdat)
                   };
        }

        /// <summary>
        /// Only the three key values are needed, matching the WHERE clause of _SqlDelete.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Dadp element)
        {
            return new[]
                   {
                       Abfragen.ErzeugeParameter("@DadpMandant", element.dadp_mandant),
                       Abfragen.ErzeugeParameter("@DadpKeyDadp", element.dadp_key_dadp),
                       Abfragen.ErzeugeParameter("@DadpKeyDadk", element.dadp_key_dadk)
                   };
        }

        /// <summary>
        /// Replaces the error collection with the result of DadpPruefung for this element,
        /// discarding earlier messages.
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Dadp element)
        {
            AktuelleFehlermeldungen = new DadpPruefung().Pruefe(element);
        }
    }
}
