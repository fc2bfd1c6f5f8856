/*
 * Reads BestellInfo rows for one client (@Mandant) and a list of order numbers. Each public method
 * appends a WHERE tail to one of two constant queries and runs it through _FuehreSqlStatementAus
 * of the DatenMapper base. ErzeugeDatenObjektAus maps each record to a BestellInfo. The key check,
 * save and delete hooks throw NotSupportedException, so this mapper only reads.
 */
namespace ElvoNex.Datenzugriff
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using global::GlobaleDefinitionen;

    public class BestellInfoMapper : DatenMapper<BestellInfo>, IBestellInfoMapper
    {
        #region SQL Statements
        /// <summary>
        /// Ends with the client condition and no trailing clause, so HoleBestellInfoFuer can append
        /// its " AND (...)" tail. The LEFT JOIN keeps lein rows that have no matching bkop row.
        /// </summary>
        private const string _SelectHoleLeinFuer = @"
SELECT lein_key_lief, lein_benutze_sortiment_ean, lein_einheitlicher_liefertermin
  FROM dbo.lein 
  LEFT JOIN dbo.bkop ON lein_mandant = bkop_mandant 
   AND lein_key_lief = bkop_key_lief
 WHERE lein_mandant  = @Mandant";

        /// <summary>
        /// The inner JOIN on nose keeps only bkop rows that have a matching nose row. lein is
        /// joined twice: once for the row's own bkop_key_lief, and once as LN for lein_key_lief =
        /// 0. ISNULL takes the LN flag only when the first join yields NULL.
        /// </summary>
        private const string _SelectHoleInfosFuerOffenenBestellungen = @"
SELECT bkop_key_lief AS lein_key_lief,
       ISNULL(lein.lein_einheitlicher_liefertermin, LN.lein_einheitlicher_liefertermin) AS lein_einheitlicher_liefertermin,
       bkop_bestnr, bkop_Auftragsnr
  FROM dbo.bkop 
  JOIN dbo.nose ON nose_mandant = bkop_mandant AND nose_key_lief = bkop_key_lief AND nose_beig = bkop_beig
  LEFT JOIN dbo.lein ON lein_mandant = bkop_mandant
                    AND lein_key_lief = bkop_key_lief
  LEFT JOIN dbo.lein LN ON LN.lein_mandant = bkop_mandant
                    AND LN.lein_key_lief = 0
 WHERE bkop_mandant  = @Mandant";
        #endregion

        /// <summary>
        /// Holt die »Edifact« Informationen für Bestellungen.
        /// </summary>
        public IList<BestellInfo> HoleBestellInfoFuer(ServerParameter parameter, IList<int> bestNr)
        {
            // Returns a new empty list without querying, since an empty IN () list is not valid
            // SQL.
            if (bestNr == null || bestNr.Count == 0)
            {
                return new List<BestellInfo>();
            }

            var parameterListe = new List<IDataParameter>
                                     {
                                         this.Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant)
                                     };
            // parameterListe is passed in here before it is turned into an array below, so
            // anything this call adds to it is sent with the query. The returned entries form the
            // IN list.
            var filter = bestNr.ErzeugeInFilterParameter(DatenzugriffFabrik.Erzeuge<IDbZugriff>(), parameterListe);
            // The OR also keeps rows with lein_key_lief = 0, whatever their order number.
            var whereTeil = string.Format(" AND (bkop_bestnr IN ({0}) OR lein_key_lief = 0)", string.Join(",", filter));
            var sqlStatement = _SelectHoleLeinFuer + whereTeil;
            return this._FuehreSqlStatementAus(parameter, parameterListe.ToArray(), sqlStatement);
        }

        /// <summary>
        /// Holt die »Edifact« Informationen für Bestellungen.
        /// </summary>
        public IList<BestellInfo> HoleInfosFuerOffenenBestellungen(ServerParameter parameter, IList<int> bestNr)
        {
            if (bestNr == null || bestNr.Count == 0)
            {
                return new List<BestellInfo>();
            }

            var parameterListe = new List<IDataParameter>
                                     {
                                         this.Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant)
                                     };
            // The numbers themselves are joined into the IN list. For example, {17, 23} gives "
            // AND bkop_bestnr IN (17,23) AND bkop_statusWE <= 0".
            var whereTeil = string.Format(" AND bkop_bestnr IN ({0}) AND bkop_statusWE <= 0", string.Join(",", bestNr));
            var sqlStatement = _SelectHoleInfosFuerOffenenBestellungen + whereTeil;
            return this._FuehreSqlStatementAus(parameter, parameterListe.ToArray(), sqlStatement);
        }

        /// <summary>
        /// ErezgtD das Datenobjekt.
        /// </summary>
        public override BestellInfo ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new BestellInfo
            {
                lein_key_lief = this._ErmittleWert<int>(datensatz, "lein_key_lief"),
                lein_benutze_sortiment_ean = this._ErmittleWert<bool>(datensatz, "lein_benutze_sortiment_ean"),
                lein_einheitlicher_liefertermin = this._ErmittleWert<bool>(datensatz, "lein_einheitlicher_liefertermin"),
                bkop_bestnr = this._ErmittleWert<int>(datensatz, "bkop_bestnr"),
                bkop_Auftragsnr = this._ErmittleWert<string>(datensatz, "bkop_Auftragsnr"),
            };

        }

        /// <summary>
        /// In this mapper the key check and the save and delete parameter lists throw
        /// NotSupportedException, and the generated-statement hook sets nothing.
        /// </summary>
        protected override void _PruefeSchluesselFelder(BestellInfo element) { throw new NotSupportedException(); }

        protected override void _DefiniereGenerierteSqlStatements() { }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(BestellInfo element) { throw new NotSupportedException(); }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(BestellInfo element) { throw new NotSupportedException(); }
    }
}
