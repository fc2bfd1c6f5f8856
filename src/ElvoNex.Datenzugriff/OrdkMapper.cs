/*
 * Maps rows of the dbo.ordk table to Ordk objects and back, filling in the SQL texts, record
 * conversion, parameter arrays and key check that the DatenMapper<Ordk> base needs. Single rows
 * are found, changed and deleted by the pair of ordk_mandant and ordk_key_ordk. Two extra queries
 * pass through the base's _HoleAlleFuerFilter: one counts rows per status, and one picks the first
 * row with status 9 for each order number. The SQL fields are filled by the two _Definiere…
 * overrides and read by the query methods. Those overrides must therefore have run before
 * ErmittleOrdRspStatus or ErmittelErsteOrdRsp is called, or the field is still null.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;
using System;
using System.Collections.ObjectModel;
using System.Data;

namespace ElvoNex.Datenzugriff
{
	/// <summary>
	/// Erzeugt einen Mapper auf der Datenbanktabelle ORDK. Die Klasse wurde generiert.
	/// </summary>
	public class OrdkMapper : DatenMapper<Ordk>, IOrdkMapper
	{
		/// <summary>
		/// Grouped count query; it still holds a WHERE marker and an ORDER BY marker, and only the
		/// ORDER BY marker is replaced in this class.
		/// </summary>
		private string _SqlSelectStatusGruppiert;
		/// <summary>
		/// Query for the lowest-keyed status-9 row of each order number; its WHERE marker sits
		/// inside the subquery.
		/// </summary>
		private string _SqlSelectErsteOrdRsp;

		protected override void _DefiniereZusaetzlicheSqlStatements()
		{
			_SqlSelectKurzliste = "SELECT ordk_mandant FROM dbo.ordk WHERE ordk_mandant = @Mandant";

			// COUNT(*) is aliased to ordk_key_ordk so that the count comes back in a column the
			// Ordk mapping already knows; ErmittleOrdRspStatus reads the count from that property.
			_SqlSelectStatusGruppiert = @"
SELECT ordk_status, COUNT(*) AS 'ordk_key_ordk'
  FROM dbo.ordk
<<PlatzhalterWhere>>
 GROUP BY ordk_status
<<PlatzhalterOrderBy>>";

			// For each ORDK_BESTNR only the row with the smallest ordk_key_ordk among status-9
			// rows is kept. For example, keys 5 and 8 with the same order number give only key 5.
			// Because the WHERE marker is inside the subquery, filters narrow which rows compete
			// for that minimum. The outer query repeats the status-9 condition. SQL groups all
			// NULL order numbers together.
			_SqlSelectErsteOrdRsp = @"
SELECT * 
  FROM DBO.ORDK
 WHERE ordk_status = 9
   AND ordk_key_ordk IN
     (SELECT MIN(ordk_key_ordk)
        FROM DBO.ORDK
       WHERE ordk_status = 9
    <<PlatzhalterWhere>>
      GROUP BY ORDK_BESTNR)";
		}

		/// <summary>
		/// Returns a map from status to row count, e.g. rows with statuses 9, 9, 3 give {9: 2, 3:
		/// 1}. An empty or null result gives an empty map, not null.
		/// </summary>
		public Dictionary<byte, int> ErmittleOrdRspStatus(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien, string orderByStatement)
		{
			// Only the ORDER BY marker is replaced here, so orderByStatement is inserted as raw
			// SQL text. The WHERE marker and the filter criteria go unchanged to
			// _HoleAlleFuerFilter.
			string sql = _SqlSelectStatusGruppiert.Replace("<<PlatzhalterOrderBy>>", orderByStatement);
			ObservableCollection<Ordk> ordkListe = this._HoleAlleFuerFilter(serverParameter, filterkriterien, sql);

			Dictionary<byte, int> ergebnisListe = new Dictionary<byte, int>();
			if (ordkListe == null || ordkListe.Count == 0)
				return ergebnisListe;
			foreach (Ordk ordk in ordkListe)
			{
				// Dictionary.Add throws on a repeated key. GROUP BY ordk_status yields one row per
				// status, so each key arrives once. The value is the group count carried in
				// ordk_key_ordk, not a real key.
				ergebnisListe.Add(ordk.ordk_status, ordk.ordk_key_ordk);
			}

			return ergebnisListe;
		}
		/// <summary>
		/// Returns whatever _HoleAlleFuerFilter returns for the first-row query, with the filter
		/// criteria applied inside the subquery.
		/// </summary>
		public ObservableCollection<Ordk> ErmittelErsteOrdRsp(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien)
		{
			return this._HoleAlleFuerFilter(serverParameter, filterkriterien, _SqlSelectErsteOrdRsp);
		}

		protected override void _DefiniereGenerierteSqlStatements()
		{
			// Nachfolgende Sql-Anweisungen wurden generiert.
			_SqlSelectAlle =
@"SELECT * FROM dbo.ordk WHERE ordk_mandant = @Mandant";

			_SqlSelectEinen =
@"SELECT * FROM dbo.ordk WHERE ordk_mandant = @OrdkMandant
   AND ordk_key_ordk = @OrdkKeyOrdk";

			_SqlDelete =
@"DELETE FROM dbo.ordk WHERE ordk_mandant = @OrdkMandant
   AND ordk_key_ordk = @OrdkKeyOrdk";

			// The key columns ordk_mandant and ordk_key_ordk appear only in the WHERE clause, so
			// an update never moves a row to another key. Every parameter name here must match one
			// produced by _ErstelleParameterListeFuerSpeicherung.
			_SqlUpdate =
@" UPDATE dbo.ordk
    SET ordk_bestnr = @OrdkBestnr,
        ordk_format = @OrdkFormat,
        ordk_dateiname = @OrdkDateiname,
        ordk_ersteller = @OrdkErsteller,
        ordk_empfaenger = @OrdkEmpfaenger,
        ordk_erstelldatum = @OrdkErstelldatum,
        ordk_nachrichtentyp = @OrdkNachrichtentyp,
        ordk_nachrichtenid = @OrdkNachrichtenid,
        ordk_version = @OrdkVersion,
        ordk_dokumentencode = @OrdkDokumentencode,
        ordk_dokumentendatum = @OrdkDokumentendatum,
        ordk_liefertermin = @OrdkLiefertermin,
        ordk_liefertermin_von = @OrdkLieferterminVon,
        ordk_liefertermin_bis = @OrdkLieferterminBis,
        ordk_kommissionsware = @OrdkKommissionsware,
        ordk_auftragsdatum_haendler = @OrdkAuftragsdatumHaendler,
        ordk_auftragsdatum_lieferant = @OrdkAuftragsdatumLieferant,
        ordk_auftragsnummer_haendler = @OrdkAuftragsnummerHaendler,
        ordk_auftragsnummer_lieferant = @OrdkAuftragsnummerLieferant,
        ordk_vertragsnummer_haendler = @OrdkVertragsnummerHaendler,
        ordk_vertragsnummer_lieferant = @OrdkVertragsnummerLieferant,
        ordk_interne_kundennummer = @OrdkInterneKundennummer,
        ordk_katalognr = @OrdkKatalognr,
        ordk_gln_lieferant = @OrdkGlnLieferant,
        ordk_gln_kunde = @OrdkGlnKunde,
        ordk_gln_rechnungsempfaenger = @OrdkGlnRechnungsempfaenger,
        ordk_gln_lieferort = @OrdkGlnLieferort,
        ordk_gln_warenempfaenger = @OrdkGlnWarenempfaenger,
        ordk_gln_verbundgruppe = @OrdkGlnVerbundgruppe,
        ordk_gln_zentralregulierung = @OrdkGlnZentralregulierung,
        ordk_anlagedatum = @OrdkAnlagedatum,
        ordk_editor = @OrdkEditor,
        ordk_editdat = @OrdkEditdat,
        ordk_status = @OrdkStatus,
        ordk_vorl_auftrag = @OrdkVorlAuftrag,
        ordk_nos_aktiv = @OrdkNosAktiv
 WHERE ordk_mandant = @OrdkMandant
   AND ordk_key_ordk = @OrdkKeyOrdk";

			// Writes every column, including both key columns, so the caller must have set
			// ordk_key_ordk before inserting. Parameter names must match
			// _ErstelleParameterListeFuerSpeicherung.
			_SqlInsert =
@"INSERT dbo.ordk (ordk_mandant, ordk_key_ordk, ordk_bestnr, ordk_format,
  ordk_dateiname, ordk_ersteller, ordk_empfaenger, ordk_erstelldatum,
  ordk_nachrichtentyp, ordk_nachrichtenid, ordk_version, ordk_dokumentencode,
  ordk_dokumentendatum, ordk_liefertermin, ordk_liefertermin_von, ordk_liefertermin_bis,
  ordk_kommissionsware, ordk_auftragsdatum_haendler, ordk_auftragsdatum_lieferant, ordk_auftragsnummer_haendler,
  ordk_auftragsnummer_lieferant, ordk_vertragsnummer_haendler, ordk_vertragsnummer_lieferant, ordk_interne_kundennummer,
  ordk_katalognr, ordk_gln_lieferant, ordk_gln_kunde, ordk_gln_rechnungsempfaenger,
  ordk_gln_lieferort, ordk_gln_warenempfaenger, ordk_gln_verbundgruppe, ordk_gln_zentralregulierung,
  ordk_anlagedatum, ordk_editor, ordk_editdat, ordk_status,
  ordk_vorl_auftrag, ordk_nos_aktiv) VALUES (@OrdkMandant, @OrdkKeyOrdk, @OrdkBestnr, @OrdkFormat,
  @OrdkDateiname, @OrdkErsteller, @OrdkEmpfaenger, @OrdkErstelldatum,
  @OrdkNachrichtentyp, @OrdkNachrichtenid, @OrdkVersion, @OrdkDokumentencode,
  @OrdkDokumentendatum, @OrdkLiefertermin, @OrdkLieferterminVon, @OrdkLieferterminBis,
  @OrdkKommissionsware, @OrdkAuftragsdatumHaendler, @OrdkAuftragsdatumLieferant, @OrdkAuftragsnummerHaendler,
  @OrdkAuftragsnummerLieferant, @OrdkVertragsnummerHaendler, @OrdkVertragsnummerLieferant, @OrdkInterneKundennummer,
  @OrdkKatalognr, @OrdkGlnLieferant, @OrdkGlnKunde, @OrdkGlnRechnungsempfaenger,
  @OrdkGlnLieferort, @OrdkGlnWarenempfaenger, @OrdkGlnVerbundgruppe, @OrdkGlnZentralregulierung,
  @OrdkAnlagedatum, @OrdkEditor, @OrdkEditdat, @OrdkStatus,
  @OrdkVorlAuftrag, @OrdkNosAktiv)";

			// Has no key condition, so it removes every ordk row of the given client number.
			_SqlDeleteFuerFilter =
@"DELETE FROM dbo.ordk WHERE ordk_mandant = @Mandant";
		}

		/// <summary>
		/// ordk_mandant is a byte, so "&lt;= 0" is true only for 0. The exception carries no
		/// message, and ordk_key_ordk is not checked here.
		/// </summary>
		protected override void _PruefeSchluesselFelder(Ordk element)
		{
			// Nachfolgende Prüfungen durchführen
			if (element.ordk_mandant <= 0)		// Fremdschlüssel: ORDK_MANDANT => MAND_MANDANT
				throw new ArgumentException();
		}

		/// <summary>
		/// Builds an Ordk from the current record by column name, so every listed column must exist
		/// in the result. Columns read as non-nullable types are ordk_erstelldatum,
		/// ordk_anlagedatum, ordk_editdat, ordk_editor, ordk_status and the bool columns. Status is
		/// set to ElementStatus.Geladen to mark the object as read from the database.
		/// </summary>
		public override Ordk ErzeugeDatenObjektAus(IDataRecord datensatz)
		{
			// Nachfolgender return-Aufruf wurde generiert.
			return new Ordk()
			{
				ordk_mandant = _ErmittleWert<byte>(datensatz,"ordk_mandant"),
				ordk_key_ordk = _ErmittleWert<int>(datensatz,"ordk_key_ordk"),
				ordk_bestnr = _ErmittleWert<int?>(datensatz,"ordk_bestnr"),
				ordk_format = _ErmittleWert<string>(datensatz,"ordk_format"),
				ordk_dateiname = _ErmittleWert<string>(datensatz,"ordk_dateiname"),
				ordk_ersteller = _ErmittleWert<string>(datensatz,"ordk_ersteller"),
				ordk_empfaenger = _ErmittleWert<string>(datensatz,"ordk_empfaenger"),
				ordk_erstelldatum = _ErmittleWert<DateTime>(datensatz,"ordk_erstelldatum"),
				ordk_nachrichtentyp = _ErmittleWert<string>(datensatz,"ordk_nachrichtentyp"),
				ordk_nachrichtenid = _ErmittleWert<string>(datensatz,"ordk_nachrichtenid"),
				ordk_version = _ErmittleWert<string>(datensatz,"ordk_version"),
				ordk_dokumentencode = _ErmittleWert<string>(datensatz,"ordk_dokumentencode"),
				ordk_dokumentendatum = _ErmittleWert<DateTime?>(datensatz,"ordk_dokumentendatum"),
				ordk_liefertermin = _ErmittleWert<DateTime?>(datensatz,"ordk_liefertermin"),
				ordk_liefertermin_von = _ErmittleWert<DateTime?>(datensatz,"ordk_liefertermin_von"),
				ordk_liefertermin_bis = _ErmittleWert<DateTime?>(datensatz,"ordk_liefertermin_bis"),
				ordk_kommissionsware = _ErmittleWert<bool>(datensatz,"ordk_kommissionsware"),
				ordk_auftragsdatum_haendler = _ErmittleWert<DateTime?>(datensatz,"ordk_auftragsdatum_haendler"),
				ordk_auftragsdatum_lieferant = _ErmittleWert<DateTime?>(datensatz,"ordk_auftragsdatum_lieferant"),
				ordk_auftragsnummer_haendler = _ErmittleWert<string>(datensatz,"ordk_auftragsnummer_haendler"),
				ordk_auftragsnummer_lieferant = _ErmittleWert<string>(datensatz,"ordk_auftragsnummer_lieferant"),
				ordk_vertragsnummer_haendler = _ErmittleWert<string>(datensatz,"ordk_vertragsnummer_haendler"),
				ordk_vertragsnummer_lieferant = _ErmittleWert<string>(datensatz,"ordk_vertragsnummer_lieferant"),
				ordk_interne_kundennummer = _ErmittleWert<string>(datensatz,"ordk_interne_kundennummer"),
				ordk_katalognr = _ErmittleWert<string>(datensatz,"ordk_katalognr"),
				ordk_gln_lieferant = _ErmittleWert<string>(datensatz,"ordk_gln_lieferant"),
				ordk_gln_kunde = _ErmittleWert<string>(datensatz,"ordk_gln_kunde"),
				ordk_gln_rechnungsempfaenger = _ErmittleWert<string>(datensatz,"ordk_gln_rechnungsempfaenger"),
				ordk_gln_lieferort = _ErmittleWert<string>(datensatz,"ordk_gln_lieferort"),
				ordk_gln_warenempfaenger = _ErmittleWert<string>(datensatz,"ordk_gln_warenempfaenger"),
				ordk_gln_verbundgruppe = _ErmittleWert<string>(datensatz,"ordk_gln_verbundgruppe"),
				ordk_gln_zentralregulierung = _ErmittleWert<string>(datensatz,"ordk_gln_zentralregulierung"),
				ordk_anlagedatum = _ErmittleWert<DateTime>(datensatz,"ordk_anlagedatum"),
				ordk_editor = _ErmittleWert<short>(datensatz,"ordk_editor"),
				ordk_editdat = _ErmittleWert<DateTime>(datensatz,"ordk_editdat"),
				ordk_status = _ErmittleWert<byte>(datensatz,"ordk_status"),
				ordk_vorl_auftrag = _ErmittleWert<bool>(datensatz,"ordk_vorl_auftrag"),
				ordk_nos_aktiv = _ErmittleWert<bool>(datensatz,"ordk_nos_aktiv"),
				Status = ElementStatus.Geladen
			};
		}

		/// <summary>
		/// One parameter per column. The same array feeds the names used in both _SqlInsert and
		/// _SqlUpdate, so adding a column means changing both statements, this list and
		/// ErzeugeDatenObjektAus together.
		/// </summary>
		protected override System.Data.IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Ordk element)
		{
			// Nachfolgender Aufruf wurde generiert.
			return new System.Data.IDataParameter[] {
				Abfragen.ErzeugeParameter("@OrdkMandant", element.ordk_mandant),
				Abfragen.ErzeugeParameter("@OrdkKeyOrdk", element.ordk_key_ordk),
				Abfragen.ErzeugeParameter("@OrdkBestnr", element.ordk_bestnr),
				Abfragen.ErzeugeParameter("@OrdkFormat", element.ordk_format),
				Abfragen.ErzeugeParameter("@OrdkDateiname", element.ordk_dateiname),
				Abfragen.ErzeugeParameter("@OrdkErsteller", element.ordk_ersteller),
				Abfragen.ErzeugeParameter("@OrdkEmpfaenger", element.ordk_empfaenger),
				Abfragen.ErzeugeParameter("@OrdkErstelldatum", element.ordk_erstelldatum),
				Abfragen.ErzeugeParameter("@OrdkNachrichtentyp", element.ordk_nachrichtentyp),
				Abfragen.ErzeugeParameter("@OrdkNachrichtenid", element.ordk_nachrichtenid),
				Abfragen.ErzeugeParameter("@OrdkVersion", element.ordk_version),
				Abfragen.ErzeugeParameter("@OrdkDokumentencode", element.ordk_dokumentencode),
				Abfragen.ErzeugeParameter("@OrdkDokumentendatum", element.ordk_dokumentendatum),
				Abfragen.ErzeugeParameter("@OrdkLiefertermin", element.ordk_liefertermin),
				Abfragen.ErzeugeParameter("@OrdkLieferterminVon", element.ordk_liefertermin_von),
				Abfragen.ErzeugeParameter("@OrdkLieferterminBis", element.ordk_liefertermin_bis),
				Abfragen.ErzeugeParameter("@OrdkKommissionsware", element.ordk_kommissionsware),
				Abfragen.ErzeugeParameter("@OrdkAuftragsdatumHaendler", element.ordk_auftragsdatum_haendler),
				Abfragen.ErzeugeParameter("@OrdkAuftragsdatumLieferant", element.ordk_auftragsdatum_lieferant),
				Abfragen.ErzeugeParameter("@OrdkAuftragsnummerHaendler", element.ordk_auftragsnummer_haendler),
				Abfragen.ErzeugeParameter("@OrdkAuftragsnummerLieferant", element.ordk_auftragsnummer_lieferant),
				Abfragen.ErzeugeParameter("@OrdkVertragsnummerHaendler", element.ordk_vertragsnummer_haendler),
				Abfragen.ErzeugeParameter("@OrdkVertragsnummerLieferant", element.ordk_vertragsnummer_lieferant),
				Abfragen.ErzeugeParameter("@OrdkInterneKundennummer", element.ordk_interne_kundennummer),
				Abfragen.ErzeugeParameter("@OrdkKatalognr", element.ordk_katalognr),
				Abfragen.ErzeugeParameter("@OrdkGlnLieferant", element.ordk_gln_lieferant),
				Abfragen.ErzeugeParameter("@OrdkGlnKunde", element.ordk_gln_kunde),
				Abfragen.ErzeugeParameter("@OrdkGlnRechnungsempfaenger", element.ordk_gln_rechnungsempfaenger),
				Abfragen.ErzeugeParameter("@OrdkGlnLieferort", element.ordk_gln_lieferort),
				Abfragen.ErzeugeParameter("@OrdkGlnWarenempfaenger", element.ordk_gln_warenempfaenger),
				Abfragen.ErzeugeParameter("@OrdkGlnVerbundgruppe", element.ordk_gln_verbundgruppe),
				Abfragen.ErzeugeParameter("@OrdkGlnZentralregulierung", element.ordk_gln_zentralregulierung),
				Abfragen.ErzeugeParameter("@OrdkAnlagedatum", element.ordk_anlagedatum),
				Abfragen.ErzeugeParameter("@OrdkEditor", element.ordk_editor),
				Abfragen.ErzeugeParameter("@OrdkEditdat", element.ordk_editdat),
				Abfragen.ErzeugeParameter("@OrdkStatus", element.ordk_status),
				Abfragen.ErzeugeParameter("@OrdkVorlAuftrag", element.ordk_vorl_auftrag),
				Abfragen.ErzeugeParameter("@OrdkNosAktiv", element.ordk_nos_aktiv)
			};
		}

		/// <summary>
		/// Only the two key parameters are built, matching the WHERE clauses of _SqlDelete and
		/// _SqlSelectEinen.
		/// </summary>
		protected override System.Data.IDataParameter[] _ErstelleParameterListeFuerLoeschung(Ordk element)
		{
			// Nachfolgender Aufruf wurde generiert.
			return new System.Data.IDataParameter[] {
				Abfragen.ErzeugeParameter("@OrdkMandant", element.ordk_mandant),
				Abfragen.ErzeugeParameter("@OrdkKeyOrdk", element.ordk_key_ordk)
			};
		}

		/// <summary>
		/// Replaces AktuelleFehlermeldungen with the result from a new OrdkPruefung for this
		/// element, so messages from an earlier element do not carry over.
		/// </summary>
		protected override void _SetzeAktuelleFehlermeldungenFuer(Ordk element)
		{
			// Nachfolgenden Aufruf generiert.
			this.AktuelleFehlermeldungen = new OrdkPruefung().Pruefe(element);
		}
	}
}
