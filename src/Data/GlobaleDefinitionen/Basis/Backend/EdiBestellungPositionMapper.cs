/*
 * Loads order positions for EDI output with one SQL batch per call. It builds the client and
 * order-number parameters, then runs five steps in order. First it copies matching positions into
 * a temp table. Next it replaces branch data with the order's delivery-location branch. Then it
 * fills rows that still have branch key 0 from option 620. Finally it returns quantities summed
 * per group and drops the temp tables. The order-number criterion is kept in a field that the SQL
 * lambdas read, so parameters must be built before the statement text in every call. Each result
 * row is split into sub-objects by the injected table mappers.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
  /// <summary>
  /// Read-only mapper whose only results come from the batches below; the save, delete and
  /// key-check overrides further down do nothing or return empty lists.
  /// </summary>
  public class EdiBestellungPositionMapper : DatenMapper<EdiBestellungPosition>, IEdiBestellungPositionMapper
  {
    private readonly IMansMapper _MansMapper;
    private readonly ILiefMapper _LiefMapper;
    private readonly IFiliMapper _FiliMapper;
    private readonly IAgruMapper _AgruMapper;
    private readonly IGrpsMapper _GrpsMapper;
    private readonly IBkopMapper _BkopMapper;
    private readonly IBpagMapper _BpagMapper;
    private readonly IBparMapper _BparMapper;

    #region Werte, die im SelectStatement verwendet werden

    /// <summary>
    /// Holds the order-number IN clause from the most recent _ErstelleParameter call. The two Func
    /// lambdas append it when they are invoked, so it must be set before the statement text is
    /// built.
    /// </summary>
    private string _BestellNummernKriterium;

    /// <summary>
    /// These are lambdas rather than strings because their SQL contains _BestellNummernKriterium,
    /// which changes per call. A plain string assigned in _DefiniereZusaetzlicheSqlStatements would
    /// hold whatever value the field had at that moment.
    /// </summary>
    private Func<string> _SelectIntoTempBestellungPositionen;
    private Func<string> _SelectIntoTempBestellungPositionenFuerSortimentEan;
    private string _UpdateFiliMitWertAusBkopKeyFiliLieferort;
    private string _SelectGruppierteBestellungPositionen;
    private string _DropTableTempBestellungPositionen;
    private string _DropTableTempBestellungPositionenFuerSortimentEan;
    private string _UpdateUnverteilteDispos;

    #endregion

    #region Konstruktoren

    /// <summary>
    /// Uses new concrete table mappers for each sub-object of a row.
    /// </summary>
    public EdiBestellungPositionMapper()
      : this(new MansMapper(),
        new LiefMapper(),
        new FiliMapper(),
        new AgruMapper(),
        new GrpsMapper(),
        new BkopMapper(),
        new BpagMapper(),
        new BparMapper())
    {
    }

    public EdiBestellungPositionMapper(
      IMansMapper mansMapper,
      ILiefMapper liefMapper,
      IFiliMapper filiMapper,
      IAgruMapper agruMapper,
      IGrpsMapper grpsMapper,
      IBkopMapper bkopMapper,
      IBpagMapper bpagMapper,
      IBparMapper bparMapper)
    {
      _MansMapper = mansMapper;
      _LiefMapper = liefMapper;
      _FiliMapper = filiMapper;
      _AgruMapper = agruMapper;
      _GrpsMapper = grpsMapper;
      _BkopMapper = bkopMapper;
      _BpagMapper = bpagMapper;
      _BparMapper = bparMapper;
    }

    #endregion

    #region IEdiBestellungPositionMapper Member

    /// <summary>
    /// Returns an empty collection for a null or empty list without touching the database.
    /// Otherwise it creates the parameters first, which also sets _BestellNummernKriterium, and
    /// only then builds the statement that reads that field.
    /// </summary>
    public ObservableCollection<EdiBestellungPosition> LadeBestellungPositionen(ServerParameter serverParameter, IList<int> bestellNummern)
    {
      if (bestellNummern == null || !bestellNummern.Any())
      {
        return new ObservableCollection<EdiBestellungPosition>();
      }

      var parameter = _ErstelleParameter(serverParameter, bestellNummern);
      var selectStatement = _ErstelleSelectStatement();
      return _FuehreSqlStatementAus(serverParameter, parameter, selectStatement);
    }

    /// <summary>
    /// Same flow as LadeBestellungPositionen but with the assortment-aware first step. Swapping the
    /// two statement lines would embed the criterion from the previous call.
    /// </summary>
    public ObservableCollection<EdiBestellungPosition> LadeBestellungPositionenFuerSortimentEan(ServerParameter serverParameter, IList<int> bestellNummern)
    {
      if (bestellNummern == null || !bestellNummern.Any())
      {
        return new ObservableCollection<EdiBestellungPosition>();
      }

      var parameter = _ErstelleParameter(serverParameter, bestellNummern);
      var selectStatement = _ErstelleSelectStatementFuerSortimentEan();
      return _FuehreSqlStatementAus(serverParameter, parameter, selectStatement);
    }

    /// <summary>
    /// The five parts must run in this order. The delivery-location update runs before the
    /// option-620 update, so only rows it left with branch key 0 get the default branch. The
    /// grouped select needs both updates finished, and the drop runs last because it also removes
    /// #tempGln created by the grouped select.
    /// </summary>
    private string _ErstelleSelectStatement()
    {
      return string.Format("{0}; {1}; {2}; {3}; {4};",
        _SelectIntoTempBestellungPositionen(),
        _UpdateFiliMitWertAusBkopKeyFiliLieferort,
        _UpdateUnverteilteDispos,
        _SelectGruppierteBestellungPositionen,
        _DropTableTempBestellungPositionen);
    }

    private IDataParameter[] _ErstelleParameter(ServerParameter parameter, IList<int> bestellNummern)
    {
      var result = new List<IDataParameter>
      {
        Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant)
      };

      // Receives the result list so the per-number parameters it creates land in the same array as
      // @Mandant. It returns their names, which are used in the IN clause.
      var bestellNummernInParameterNamen = bestellNummern.ErzeugeInFilterParameter(DatenzugriffFabrik.Erzeuge<IDbZugriff>(), result);

      // For two order numbers this gives " AND bkop_bestnr in (a,b)", with a and b being the two
      // generated parameter names. The leading AND lets it be appended directly after the client
      // condition.
      _BestellNummernKriterium = string.Format(" AND bkop_bestnr in ({0})", string.Join(",", bestellNummernInParameterNamen));

      return result.ToArray();
    }

    /// <summary>
    /// Differs only in the first step and in the drop, which also removes #temp_positionen and
    /// #temp_sortimente. The first step still ends with #temp_bestellungPositionen, so the shared
    /// update and group steps work unchanged.
    /// </summary>
    private string _ErstelleSelectStatementFuerSortimentEan()
    {
      return string.Format("{0}; {1}; {2}; {3}; {4};",
        _SelectIntoTempBestellungPositionenFuerSortimentEan(),
        _UpdateFiliMitWertAusBkopKeyFiliLieferort,
        _UpdateUnverteilteDispos,
        _SelectGruppierteBestellungPositionen,
        _DropTableTempBestellungPositionenFuerSortimentEan);
    }
    #endregion

    #region Überschriebene Methoden
    /// <summary>
    /// Defines the SQL pieces used by both statement builders.
    /// </summary>
    protected override void _DefiniereZusaetzlicheSqlStatements()
    {
      base._DefiniereZusaetzlicheSqlStatements();

      // Copies every position of the client's selected orders with a quantity above 0 into
      // #temp_bestellungPositionen. edex_Filialweise starts at 1 for every row. Supplier settings
      // come from the supplier's own lein row, falling back to the lein row with supplier key 0
      // through ISNULL. EAN, EDI recipient and supplier email come from outer joins; a missing
      // email becomes an empty string.
      _SelectIntoTempBestellungPositionen = () => @"
SELECT mans_mandant, mans_ilnummer, mans_hauswaer,
       lief_ilnummer, lief_kurz, fili_key_fili, fili_ilnummer, fili_fili, fili_kurz, agru_anr,
       bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bpag_menge, bpag_liefzeit, bpag_ek, bpar_waer, bpar_kurs,
       grps_groesse, aean_ean13, edem_edem, edem_format, CONVERT(tinyint, 1) edex_Filialweise, ISNULL(lf.lein_auftragssplitting, ls.lein_auftragssplitting) AS lein_auftragssplitting,
      ISNULL(lf.lein_rechnungsempfaenger_filialebene, ls.lein_rechnungsempfaenger_filialebene) as lein_rechnungsempfaenger_filialebene, lief_edi_abrufart, lief_key_mkto_versand,
      ISNULL(adre_email, '') as lief_email
  INTO #temp_bestellungPositionen
  FROM dbo.BPAG
  JOIN dbo.MANS ON mans_mandant = bpag_mandant
  JOIN dbo.BKOP ON bkop_mandant = bpag_mandant AND bkop_bestnr   = bpag_bestnr
  JOIN dbo.bpar ON bpar_mandant = bpag_mandant AND bpar_bestnr   = bpag_bestnr AND bpar_lfd_nr = bpag_lfd_nr AND bpar_key_agru = bpag_key_agru AND bpar_key_aaus = bpag_key_aaus
  JOIN dbo.fili ON fili_mandant = bpag_mandant AND fili_key_fili = bpag_key_fili
  JOIN dbo.agru ON agru_mandant = bpag_mandant AND agru_key_agru = bpar_key_agru
  JOIN dbo.grps ON grps_mandant = bpag_mandant AND grps_gg       = agru_gg AND grps_pos_ref = bpag_pos_ref
  JOIN dbo.lief ON lief_mandant = bpag_mandant AND lief_key_lief = bkop_key_lief
  LEFT OUTER JOIN dbo.lein lf ON lf.lein_mandant = bpag_mandant AND lf.lein_key_lief = bkop_key_lief
  LEFT OUTER JOIN dbo.lein ls ON ls.lein_mandant = bpag_mandant AND ls.lein_key_lief = 0
  LEFT JOIN dbo.AEAN ON aean_key_agru = bpag_key_agru AND aean_key_aaus = bpag_key_aaus AND aean_pos_ref = bpag_pos_ref AND aean_key_lief IS NOT NULL AND aean_key_lief > 0
  LEFT JOIN dbo.EDEM ON edem_mandant = bpag_mandant AND edem_edem = lief_EDEM_Empf
  LEFT JOIN dbo.adre ON adre_mandant = bpag_mandant AND adre_typ = 1 AND adre_ansart = 1 AND adre_key_adre = bkop_key_lief
WHERE bpag_mandant  = @Mandant" + _BestellNummernKriterium + @"
AND bpag_menge > 0
ORDER BY bkop_auftragsnr, bpar_lfd_nr, bpag_key_agru, bpag_pos_ref
";

      // For orders whose BKOP row names a delivery-location branch that exists with a key above 0,
      // this overwrites all four branch columns and sets edex_Filialweise to 0. The ISNULL(...)>0
      // filter drops rows where the LEFT JOIN found no branch, so those keep their position branch
      // and the value 1.
      _UpdateFiliMitWertAusBkopKeyFiliLieferort = @"
UPDATE #temp_bestellungPositionen
     SET fili_key_fili = dbo.fili.fili_key_fili,
     fili_fili = dbo.fili.fili_fili,
     fili_ilnummer = dbo.fili.fili_ilnummer,
     fili_kurz = dbo.fili.fili_kurz,
     edex_Filialweise = 0
FROM #temp_bestellungPositionen tmp
JOIN dbo.BKOP ON dbo.bkop.bkop_mandant=tmp.mans_mandant AND dbo.bkop.bkop_bestnr=tmp.bkop_bestnr
LEFT JOIN dbo.fili ON dbo.fili.fili_mandant=tmp.mans_mandant AND dbo.fili.fili_key_fili= dbo.bkop.bkop_key_fili_Lieferort
WHERE ISNULL(dbo.fili.fili_key_fili,0)>0
";

      // Rows still at branch key 0 take the branch whose key equals the value of option 620 for
      // the client. If that option is missing, points to no branch, or the key is 0 or less, the
      // join yields nothing and the rows stay at 0.
      _UpdateUnverteilteDispos = @"
UPDATE #temp_bestellungPositionen
SET fili_key_fili = optifili.fili_key_fili,
    fili_fili = optifili.fili_fili,
    fili_ilnummer = optifili.fili_ilnummer,
    fili_kurz = optifili.fili_kurz
FROM #temp_bestellungPositionen tmp
JOIN (SELECT fili_mandant, fili_ilnummer, fili_fili, fili_kurz, fili_key_fili from dbo.FILI
      WHERE fili_mandant=@Mandant
        AND fili_key_fili = (SELECT dbo.OPTI.opti_wert from dbo.OPTI WHERE dbo.OPTI.opti_mandant = @Mandant AND dbo.OPTI.opti_option = 620)
        AND fili_key_fili>0) optiFili
  ON tmp.mans_mandant=optiFili.fili_mandant
WHERE tmp.fili_key_fili=0
";

      // Reads option 621 as a ';'-separated list and splits it into #tempGln with
      // dbo.FRD_StringSplit. It then returns one row per distinct combination of all other columns
      // with bpag_menge summed. For example, rows with quantities 3 and 2 and otherwise equal
      // values come back as a single row with 5. GlnDesLegoLieferanten is non-null only where the
      // supplier's lief_ilnummer appears in that list.
      _SelectGruppierteBestellungPositionen = @"
DECLARE @GlnList VARCHAR(MAX)

SELECT @GlnList = opti_wert FROM dbo.opti WHERE opti_mandant = @Mandant AND opti_option = 621
SELECT Data AS GlnDesLegoLieferanten INTO #tempGln FROM dbo.FRD_StringSplit(@GlnList, ';')

SELECT mans_mandant, mans_ilnummer, mans_hauswaer, lief_ilnummer, lief_kurz, fili_key_fili, fili_ilnummer, fili_fili,  fili_kurz, agru_anr, bkop_bestnr, bkop_Auftragsnr, bkop_key_lief,
       bpar_waer, bpar_kurs, SUM(bpag_menge) bpag_menge, bpag_liefzeit, bpag_ek, grps_groesse, aean_ean13, edem_edem, edem_format, edex_Filialweise, lein_auftragssplitting,
       lein_rechnungsempfaenger_filialebene, lief_edi_abrufart, lief_key_mkto_versand, lief_email, GlnDesLegoLieferanten
FROM #temp_bestellungPositionen
LEFT JOIN #tempGln ON GlnDesLegoLieferanten = lief_ilnummer
GROUP BY mans_mandant, mans_ilnummer, mans_hauswaer, lief_ilnummer, lief_kurz, fili_key_fili, fili_ilnummer, fili_fili, fili_kurz,
         agru_anr, bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bpar_waer, bpar_kurs, bpag_liefzeit, bpag_ek,
         grps_groesse, aean_ean13, edem_edem, edem_format, edex_Filialweise, lein_auftragssplitting, lein_rechnungsempfaenger_filialebene,
         lief_edi_abrufart, lief_key_mkto_versand, lief_email, GlnDesLegoLieferanten
";

      // Drops both temp tables after the grouped select has returned its rows.
      _DropTableTempBestellungPositionen = @"
DROP TABLE #tempGln 
DROP TABLE #temp_bestellungPositionen";

      // Splits positions by bpar_fs_nr. Rows with no or zero number go into #temp_positionen
      // unchanged. Rows with a number are grouped per assortment into #temp_sortimente: bpag_ek
      // becomes the summed value (bpag_menge * bpag_ek), the quantity becomes bpar_fs_anzahl, the
      // size is blank, and the EAN is looked up in bafs. When bpar_fs_anzahl is above 1, the value
      // is divided back to a unit price. For example, 2×10 + 2×15 = 50 with bpar_fs_anzahl 4 gives
      // 12.5. Both sets are then merged into #temp_bestellungPositionen.
      _SelectIntoTempBestellungPositionenFuerSortimentEan = () => @"
SELECT mans_mandant, mans_ilnummer, mans_hauswaer, lief_ilnummer, lief_kurz, fili_key_fili, fili_ilnummer, fili_fili, fili_kurz, 
       agru_anr, bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bpag_menge, bpag_liefzeit, bpag_ek, bpar_waer, bpar_kurs, 
       grps_groesse, aean_ean13, edem_edem, edem_format, CONVERT(TINYINT, 1) edex_Filialweise, 
       ISNULL(lf.lein_auftragssplitting, ls.lein_auftragssplitting) AS lein_auftragssplitting,
       ISNULL(lf.lein_rechnungsempfaenger_filialebene, ls.lein_rechnungsempfaenger_filialebene) as lein_rechnungsempfaenger_filialebene,
       lief_edi_abrufart, lief_key_mkto_versand, ISNULL(adre_email, '') as lief_email
  INTO #temp_positionen 
  FROM dbo.BPAG 
  JOIN dbo.MANS ON mans_mandant = bpag_mandant 
  JOIN dbo.BKOP ON bkop_mandant = bpag_mandant AND bkop_bestnr   = bpag_bestnr 
  JOIN dbo.bpar ON bpar_mandant = bpag_mandant AND bpar_bestnr   = bpag_bestnr AND bpar_lfd_nr = bpag_lfd_nr AND bpar_key_agru = bpag_key_agru AND bpar_key_aaus = bpag_key_aaus 
  JOIN dbo.fili ON fili_mandant = bpag_mandant AND fili_key_fili = bpag_key_fili 
  JOIN dbo.agru ON agru_mandant = bpag_mandant AND agru_key_agru = bpar_key_agru 
  JOIN dbo.grps ON grps_mandant = bpag_mandant AND grps_gg       = agru_gg AND grps_pos_ref = bpag_pos_ref 
  JOIN dbo.lief ON lief_mandant = bpag_mandant AND lief_key_lief = bkop_key_lief 
  LEFT OUTER JOIN dbo.lein lf ON lf.lein_mandant = bpag_mandant AND lf.lein_key_lief = bkop_key_lief
  LEFT OUTER JOIN dbo.lein ls ON ls.lein_mandant = bpag_mandant AND ls.lein_key_lief = 0
  LEFT JOIN dbo.AEAN ON aean_key_agru = bpag_key_agru AND aean_key_aaus = bpag_key_aaus AND aean_pos_ref = bpag_pos_ref AND aean_key_lief IS NOT NULL AND aean_key_lief > 0
  LEFT JOIN dbo.EDEM ON edem_mandant = bpag_mandant AND edem_edem = lief_EDEM_Empf 
  LEFT JOIN dbo.adre ON adre_mandant = bpag_mandant AND adre_typ = 1 AND adre_ansart = 1 AND adre_key_adre = bkop_key_lief
 WHERE bpag_mandant  = @Mandant" + _BestellNummernKriterium + @" AND bpag_menge > 0 AND ISNULL(bpar_fs_nr, 0) = 0

SELECT mans_mandant, mans_ilnummer, mans_hauswaer, lief_ilnummer, lief_kurz, fili_key_fili, fili_ilnummer, fili_fili, fili_kurz, 
       agru_anr, bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bpag_liefzeit, SUM(bpag_menge * bpag_ek) AS bpag_ek, bpar_waer, bpar_kurs, 
       edem_edem, edem_format, CONVERT(TINYINT, 1) edex_Filialweise, ISNULL(lf.lein_auftragssplitting, ls.lein_auftragssplitting) AS lein_auftragssplitting,
       ISNULL(lf.lein_rechnungsempfaenger_filialebene, ls.lein_rechnungsempfaenger_filialebene) as lein_rechnungsempfaenger_filialebene,
       bpar_fs_anzahl, bpar_fs_nr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, '' AS grps_groesse, REPLICATE('', 50) AS aean_ean13, bpar_fs_anzahl AS bpag_menge,
       lief_edi_abrufart, lief_key_mkto_versand, ISNULL(adre_email, '') as lief_email
  INTO #temp_sortimente
  FROM dbo.BPAG 
  JOIN dbo.MANS ON mans_mandant = bpag_mandant 
  JOIN dbo.BKOP ON bkop_mandant = bpag_mandant AND bkop_bestnr   = bpag_bestnr 
  JOIN dbo.bpar ON bpar_mandant = bpag_mandant AND bpar_bestnr   = bpag_bestnr AND bpar_lfd_nr = bpag_lfd_nr AND bpar_key_agru = bpag_key_agru AND bpar_key_aaus = bpag_key_aaus 
  JOIN dbo.fili ON fili_mandant = bpag_mandant AND fili_key_fili = bpag_key_fili 
  JOIN dbo.agru ON agru_mandant = bpag_mandant AND agru_key_agru = bpar_key_agru 
  JOIN dbo.lief ON lief_mandant = bpag_mandant AND lief_key_lief = bkop_key_lief 
  LEFT OUTER JOIN dbo.lein lf ON lf.lein_mandant = bpag_mandant AND lf.lein_key_lief = bkop_key_lief
  LEFT OUTER JOIN dbo.lein ls ON ls.lein_mandant = bpag_mandant AND ls.lein_key_lief = 0 
  LEFT JOIN dbo.EDEM ON edem_mandant = bpag_mandant AND edem_edem = lief_EDEM_Empf 
  LEFT JOIN dbo.adre ON adre_mandant = bpag_mandant AND adre_typ = 1 AND adre_ansart = 1 AND adre_key_adre = bkop_key_lief
 WHERE bpag_mandant  = @Mandant" + _BestellNummernKriterium + @" AND bpag_menge > 0 AND ISNULL(bpar_fs_nr, 0) > 0
 GROUP BY mans_mandant, mans_ilnummer, mans_hauswaer, lief_ilnummer, lief_kurz, fili_key_fili, fili_ilnummer, fili_fili, fili_kurz, agru_anr, 
         bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bpar_fs_anzahl, bpar_fs_nr, bpag_lfd_nr, bpag_key_agru, bpag_key_aaus, bpar_waer, bpar_kurs, bpag_liefzeit, 
         edem_edem, edem_format, ISNULL(lf.lein_auftragssplitting, ls.lein_auftragssplitting), ISNULL(lf.lein_rechnungsempfaenger_filialebene, ls.lein_rechnungsempfaenger_filialebene),
         lief_edi_abrufart, lief_key_mkto_versand, ISNULL(adre_email, '')

UPDATE #temp_sortimente SET aean_ean13 = (SELECT DISTINCT bafs_ean FROM bafs 
                                           WHERE bafs_mandant = mans_mandant 
						           		     AND bafs_bestnr = bkop_bestnr 
								             AND bpag_lfd_nr = bafs_lfd_nr 
								             AND bafs_key_agru = bpag_key_agru 
								             AND bafs_key_aaus = bpag_key_aaus 
								             AND bafs_fs_nr = bpar_fs_nr)

UPDATE #temp_sortimente
   SET bpag_ek = ROUND(bpag_ek / bpar_fs_anzahl, 2)
 WHERE bpar_fs_anzahl > 1

SELECT mans_mandant, mans_ilnummer, mans_hauswaer, lief_ilnummer, lief_kurz, fili_key_fili, fili_ilnummer, fili_fili, fili_kurz, 
       agru_anr, bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bpag_menge, bpag_liefzeit, bpag_ek, bpar_waer, bpar_kurs, 
       grps_groesse, aean_ean13, edem_edem, edem_format, edex_Filialweise, lein_auftragssplitting, lein_rechnungsempfaenger_filialebene,
       lief_edi_abrufart, lief_key_mkto_versand, lief_email
  INTO #temp_bestellungPositionen
  FROM #temp_positionen
UNION ALL
SELECT mans_mandant, mans_ilnummer, mans_hauswaer, lief_ilnummer, lief_kurz, fili_key_fili, fili_ilnummer, fili_fili, fili_kurz, 
       agru_anr, bkop_bestnr, bkop_Auftragsnr, bkop_key_lief, bpag_menge, bpag_liefzeit, bpag_ek, bpar_waer, bpar_kurs, 
       grps_groesse, aean_ean13, edem_edem, edem_format, edex_Filialweise, lein_auftragssplitting, lein_rechnungsempfaenger_filialebene,
       lief_edi_abrufart, lief_key_mkto_versand, lief_email
  FROM #temp_sortimente
";

      // Removes the two split tables and the merged table, plus #tempGln from the grouped select.
      _DropTableTempBestellungPositionenFuerSortimentEan = @"
DROP TABLE #tempGln
DROP TABLE #temp_positionen
DROP TABLE #temp_sortimente
DROP TABLE #temp_bestellungPositionen
";
    }

    /// <summary>
    /// No key validation; these rows are never saved.
    /// </summary>
    protected override void _PruefeSchluesselFelder(EdiBestellungPosition element)
    {
      return;
    }

    /// <summary>
    /// Each table mapper reads its own columns from the same record. The remaining columns are read
    /// by name, including GlnDesLegoLieferanten, which only the grouped select returns.
    /// </summary>
    public override EdiBestellungPosition ErzeugeDatenObjektAus(IDataRecord datensatz)
    {
      var mans = _ErzeugeDatenObjektAus(_MansMapper, datensatz);
      var bkop = _ErzeugeDatenObjektAus(_BkopMapper, datensatz);
      var bpag = _ErzeugeDatenObjektAus(_BpagMapper, datensatz);
      var fili = _ErzeugeDatenObjektAus(_FiliMapper, datensatz);
      var lief = _ErzeugeDatenObjektAus(_LiefMapper, datensatz);
      var agru = _ErzeugeDatenObjektAus(_AgruMapper, datensatz);
      var grps = _ErzeugeDatenObjektAus(_GrpsMapper, datensatz);
      var bpar = _ErzeugeDatenObjektAus(_BparMapper, datensatz);

      return new EdiBestellungPosition
      {
        Mans = mans,
        Bkop = bkop,
        Bpag = bpag,
        Fili = fili,
        Lief = lief,
        Agru = agru,
        Grps = grps,
        Bpar = bpar,
        aean_ean13 = _ErmittleWert<string>(datensatz, "aean_ean13"),
        edem_edem = _ErmittleWert<decimal?>(datensatz, "edem_edem"),
        edem_format = _ErmittleWert<string>(datensatz, "edem_format"),
        edex_Filialweise = _ErmittleWert<byte>(datensatz, "edex_Filialweise"),
        LeinAuftragssplitting = _ErmittleWert<bool>(datensatz, "lein_auftragssplitting"),
        LeinRechnungsempfaengerFilialebene = _ErmittleWert<bool>(datensatz, "lein_rechnungsempfaenger_filialebene"),
        lief_email = _ErmittleWert<string>(datensatz, "lief_email"),
        GlnDesLegoLieferantenVonOption = _ErmittleWert<string>(datensatz, "GlnDesLegoLieferanten")
      };
    }

    /// <summary>
    /// Returns the default value of T1 when the mapper cannot create objects. Otherwise it passes
    /// this mapper's Abfragen along before mapping the record.
    /// </summary>
    protected T1 _ErzeugeDatenObjektAus<T1>(IDatenMapper<T1> mapper, IDataRecord datensatz) where T1 : IAbbildung
    {
      var datenObjektErzeuger = mapper as IDatenObjektErzeuger<T1>;
      if (datenObjektErzeuger == null)
      {
        return default(T1);
      }

      datenObjektErzeuger.SetAbfrage(Abfragen);
      return datenObjektErzeuger.ErzeugeDatenObjektAus(datensatz);
    }

    /// <summary>
    /// No generated statements; loading uses only the statements defined in
    /// _DefiniereZusaetzlicheSqlStatements.
    /// </summary>
    protected override void _DefiniereGenerierteSqlStatements()
    {
      return;
    }

    /// <summary>
    /// Empty because this mapper never deletes rows.
    /// </summary>
    protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(EdiBestellungPosition element)
    {
      return new IDataParameter[] { };
    }

    protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(EdiBestellungPosition element)
    {
      return new IDataParameter[] { };
    }

    /// <summary>
    /// Resets the error object to an empty one; no field checks are done.
    /// </summary>
    protected override void _SetzeAktuelleFehlermeldungenFuer(EdiBestellungPosition element)
    {
      AktuelleFehlermeldungen = new FehlerObjekt();
    }

    #endregion
  }
}
