/*
 * Loads read-only pairings of invoice positions with goods-receipt positions for a Mandant, each
 * with the quantity still open on both sides. The single select joins the invoice header and
 * position tables to receipt, article-group and supplier rows and to optional dadp rows. It keeps
 * a pair when the delivery-note numbers agree after leading zeros are dropped. The overridden
 * executor strips the <<PlatzhalterWhere>> marker before the base runs the text,
 * ErzeugeDatenObjektAus maps each row, and saving or deleting throws NotSupportedException.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class InvoiceWeZuordnungMapper : DatenMapper<InvoiceWeZuordnung>, IInvoiceWeZuordnungMapper
    {
        #region IDatenMapper

        protected override void _PruefeSchluesselFelder(InvoiceWeZuordnung element)
        {
        }

        /// <summary>
        /// Column names follow the aliases and columns of _SqlSelectAlle: KeyIvod comes from
        /// ivok_key_ivod, and the Anlage price columns feed EkBrutto, EkNetto and Kosten.
        /// EkNettoWeMitAnreizpraemie is not set here.
        /// </summary>
        public override InvoiceWeZuordnung ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new InvoiceWeZuordnung()
            {
                KeyIvok = _ErmittleWert<short>(datensatz, "ivok_key_ivok"),
                KeyIvop = _ErmittleWert<short>(datensatz, "ivop_key_ivop"),
                KeyWkop = _ErmittleWert<int>(datensatz, "wkop_key_wkop"),
                KeyWpar = _ErmittleWert<short>(datensatz, "wpar_key_wpar"),
                KeyWpag = _ErmittleWert<int>(datensatz, "wpag_key_wpag"),
                KeyIvod = _ErmittleWert<int>(datensatz, "ivok_key_ivod"),
                Mandant = _ErmittleWert<byte>(datensatz, "ivok_mandant"),
                ReMengeOffen = _ErmittleWert<int>(datensatz, "ReMengeOffen"),
                WeMengeOffen = _ErmittleWert<int>(datensatz, "WeMengeOffen"),
                EkBrutto = _ErmittleWert<decimal>(datensatz, "wpag_ek_brutto_anlage"),
                EkNetto = _ErmittleWert<decimal>(datensatz, "wpag_ek_netto_anlage"),
                Kosten = _ErmittleWert<decimal>(datensatz, "wpag_kosten_anlage"),
                Rechnungsdatum = _ErmittleWert<DateTime>(datensatz, "ivok_rechnungsdatum"),
                RechnungsnrLief = _ErmittleWert<string>(datensatz, "ivok_rechnungsnr_lief"),
                KeyAkez = _ErmittleWert<int>(datensatz, "KeyAkez"),
                KeyLief = _ErmittleWert<int>(datensatz, "KeyLief"),
                KeyFili = _ErmittleWert<int>(datensatz, "KeyFili"),
                WkopBeig = _ErmittleWert<string>(datensatz, "WkopBeig"),
                AgruKeySaison = _ErmittleWert<short>(datensatz, "AgruKeySaison"),
                AgruWarengrp = _ErmittleWert<string>(datensatz, "AgruWarengrp"),
                Wareneingangsdatum= _ErmittleWert<DateTime>(datensatz, "Wareneingangsdatum"),
                Status = ElementStatus.Original,
            };
        }

        #endregion IDatenMapper

        #region IInvoiceWeZuordnungMapper

        #endregion IInvoiceWeZuordnungMapper

        #region indirekt vom Backend aufzurufende Methoden

        /// <summary>
        /// ReMengeOffen is ivop_menge less every wezi quantity booked on this invoice position, and
        /// WeMengeOffen is wpag_menge less those booked on this receipt position. ISNULL turns a
        /// missing sum into 0, so ivop_menge 10 with bookings of 3 and 4 gives 3, and with none
        /// gives 10. Rows also need ivop_status below 6, a supplier with lief_rechkontrol_aktiv =
        /// 1, and wpag_ek_netto_anlage above 0.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // A pair matches when wkop_Lieferschein_Lief, or the dadp delivery-note or reference
            // number, equals ivop_lieferschein_nr after leading zeros are removed. Zeros become
            // spaces, LTRIM drops the leading ones, and the rest turn back into zeros, so '00120'
            // becomes '120'; a value starting with any other character is compared unchanged.
            // Without a dadp row its columns are NULL, so only the wkop comparison can match. wkop
            // is joined on Mandant alone and tied to the pair through wpar, wpag and this test.
            _SqlSelectAlle = @"SELECT ivop_key_ivop,
       ReMengeOffen = ivop_menge - ISNULL((SELECT SUM(wr.wezi_menge) 
											 FROM wezi wr 
											WHERE wr.wezi_mandant = ivok_mandant  
											  AND wr.wezi_key_ivod = ivok_key_ivod 
											  AND wr.wezi_key_ivok = ivok_key_ivok 
											  AND wr.wezi_key_ivop = ivop_key_ivop), 0),
       WeMengeOffen = wpag_menge - ISNULL((SELECT SUM(we.wezi_menge) 
										     FROM wezi we 
										    WHERE we.wezi_mandant = ivok_mandant 
											  AND we.wezi_key_wkop = wkop_key_wkop
											  AND we.wezi_key_wpar = wpar_key_wpar
											  AND we.wezi_key_wpag = wpag_key_wpag), 0), 
       wpag_ek_netto,
	   wpag_ek_brutto_anlage, 
       wpag_ek_netto_anlage,
       wpag_kosten_anlage, 
       ivok_rechnungsdatum, 
       ivok_rechnungsnr_lief, 
       ivok_key_ivok, 
       ivok_key_ivod, 
       ivop_key_ivop, 
       wkop_key_wkop, 
       wpar_key_wpar, 
       wpag_key_wpag, 
       ivok_mandant,
	   wpag_key_akez AS KeyAkez,
	   wkop_key_lief AS KeyLief,
	   wpag_key_fili AS KeyFili,
	   wkop_Eingangsdatum AS Wareneingangsdatum,
	   wkop_beig AS WkopBeig,
	   agru_key_saison AS AgruKeySaison, 
       agru_warengrp AS AgruWarengrp
  FROM dbo.ivok
  JOIN dbo.ivop 
    ON ivop_mandant = ivok_mandant 
   AND ivop_key_ivok = ivok_key_ivok 
   AND ivop_key_ivod = ivok_key_ivod
 JOIN dbo.wkop 
    ON wkop_mandant = ivok_mandant 
  JOIN dbo.wpar 
    ON wpar_mandant = ivok_mandant 
   AND wpar_key_wkop = wkop_key_wkop
   AND wpar_key_agru = ivop_key_agru
   AND wpar_key_aaus = ivop_key_aaus  
  JOIN dbo.wpag 
    ON wpag_mandant = ivok_mandant 
   AND wpag_key_wkop = wkop_key_wkop
   AND wpag_key_wpar = wpar_key_wpar
   AND wpag_pos_ref = ivop_pos_ref
   AND wpag_ek_netto_anlage > 0
  JOIN dbo.agru ON agru_mandant = wpag_mandant 
   AND agru_key_agru = wpar_key_agru
  LEFT JOIN dbo.dadp 
    ON dadp_mandant = ivok_mandant 
   AND dadp_key_wkop = wpag_key_wkop
   AND dadp_key_wpar = wpag_key_wpar
   AND dadp_key_wpag = wpag_key_wpag
  JOIN dbo.lief ON lief_mandant = ivok_mandant 
                AND lief_key_lief = ivok_key_lief
                AND lief_rechkontrol_aktiv = 1
 WHERE ivok_mandant = @Mandant 
   AND ivop_status < 6
   AND (CASE WHEN LEFT(wkop_Lieferschein_Lief, 1) = '0'
	   THEN REPLACE(LTRIM(REPLACE(wkop_Lieferschein_Lief, '0', ' ')), ' ', '0')
	   ELSE wkop_Lieferschein_Lief
	   END = CASE WHEN LEFT(ivop_lieferschein_nr, 1) = '0'
	   THEN REPLACE(LTRIM(REPLACE(ivop_lieferschein_nr, '0', ' ')), ' ', '0')
	   ELSE ivop_lieferschein_nr
	   END
    OR CASE WHEN LEFT(dadp_lieferscheinnummer, 1) = '0'
	   THEN REPLACE(LTRIM(REPLACE(dadp_lieferscheinnummer, '0', ' ')), ' ', '0')
	   ELSE dadp_lieferscheinnummer
	   END  = CASE WHEN LEFT(ivop_lieferschein_nr, 1) = '0'
	   THEN REPLACE(LTRIM(REPLACE(ivop_lieferschein_nr, '0', ' ')), ' ', '0')
	   ELSE ivop_lieferschein_nr
	   END 
    OR CASE WHEN LEFT(dadp_referenznummer, 1) = '0'
	   THEN REPLACE(LTRIM(REPLACE(dadp_referenznummer, '0', ' ')), ' ', '0')
	   ELSE dadp_referenznummer
	   END  = CASE WHEN LEFT(ivop_lieferschein_nr, 1) = '0'
	   THEN REPLACE(LTRIM(REPLACE(ivop_lieferschein_nr, '0', ' ')), ' ', '0')
	   ELSE ivop_lieferschein_nr
	   END)
   <<PlatzhalterWhere>>
ORDER BY ivop_key_ivod, ivop_key_ivok, ivop.ivop_key_ivop";
        }

        /// <summary>
        /// Removes the marker before the base runs the text, so statements run through this
        /// override add no extra conditions; text without the marker passes unchanged.
        /// </summary>
        protected override ObservableCollection<InvoiceWeZuordnung> _FuehreSqlStatementAus(ServerParameter serverParameter, IDataParameter[] parameters, string sqlSelect)
        {
            var sql = sqlSelect.Replace("<<PlatzhalterWhere>>", string.Empty);
            return base._FuehreSqlStatementAus(serverParameter, parameters, sql);
        }
        /// <summary>
        /// Deleting and saving are not supported; any base path that needs these parameter lists
        /// throws NotSupportedException.
        /// </summary>
        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(InvoiceWeZuordnung element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(InvoiceWeZuordnung element)
        {
            throw new NotSupportedException();
        }

        #endregion indirekt vom Backend aufzurufende Methoden

    }
}
