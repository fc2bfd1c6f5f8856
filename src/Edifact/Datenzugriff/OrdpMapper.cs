/*
 * Reads and writes rows of the dbo.ordp table by filling the SQL texts held in inherited
 * DatenMapper fields and building parameter arrays whose @Ordp names must match those texts. Rows
 * come back as Ordp objects built by ErzeugeDatenObjektAus, and _AktualisiereDatenobjektAus adds
 * article group data taken from the joined aean and agru tables. The status methods run their own
 * UPDATE texts through _FuehreSqlStatementAus. Their failures are caught and collected in
 * AktuelleFehlermeldungen, which is also what they return instead of throwing.
 */
using System;
using System.Collections.ObjectModel;
using GlobaleDefinitionen;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace ElvoNex.Datenzugriff
{
    /// <summary>
	/// Die Erweiterungsklasse für OrdpMapper.cs
	/// </summary>
	public class OrdpMapper : DatenMapper<Ordp>, IOrdpMapper
	{
        /// <summary>
        /// Extra SQL texts used only by this mapper; they are null until
        /// _DefiniereZusaetzlicheSqlStatements has filled them.
        /// </summary>
        protected string _SqlSelectAlleArtikelMitArtikeldaten;
        protected string _SqlUpdateOrdpStatus;
        protected string _SqlUpdateOrdpStatusMitInListe;
        protected string _SqlUpdateOrdpStatusFuerAlle;

        /// <summary>
        /// Erzeugt zusätzliche SQL-Statements für den ordp 
        /// ( in die Variablen _SqlStatement nach _DefiniereSqlStatements() einfügen )
        /// </summary>
        protected override void _DefiniereZusaetzlicheSqlStatements()
		{
            // Replaces the inherited short list query; it returns only the client column for each
            // position of the client.
            this._SqlSelectKurzliste =
                "SELECT ordp_mandant FROM dbo.ordp WHERE ordp_mandant = @Mandant";

            // Both joins are LEFT joins, so every position of the client is returned even without
            // a matching EAN or article group, and agru_key_agru then comes back NULL. An aean row
            // counts only with a supplier key, and an agru row only without a deletion date. A
            // position whose EAN matches several such aean rows appears once per match.
            this._SqlSelectAlleArtikelMitArtikeldaten =
                @"SELECT agru_key_agru, aean_key_aaus, aean_pos_ref, ordp.*
                    FROM dbo.ordp 
                    LEFT JOIN dbo.aean 
                        ON aean_mandant = ordp_mandant
                        AND aean_ean13 = ordp_ean
                        AND aean_key_lief IS NOT NULL
                    LEFT JOIN dbo.agru
                        ON agru_mandant = ordp_mandant
                        AND agru_key_agru = aean_key_agru
                        AND agru_deldat IS NULL
                    WHERE ordp_mandant = @Mandant";

            // Changes only status, editor and edit time of one position; the edit time comes from
            // the database server clock, not from the client.
            this._SqlUpdateOrdpStatus =
                @"
UPDATE dbo.ordp 
   SET ordp_status = @Status,
       ordp_editor = @Editor,
       ordp_editdat = GETDATE()
 WHERE ordp_mandant = @Mandant 
   AND ordp_key_ordk = @KeyOrdk 
   AND ordp_key_ordp = @KeyOrdp";

            // <<PlatzhalterInListe>> is not a SQL parameter: _ErstelleUpdateStatementFuerInListe
            // replaces it with a comma-separated list of integer keys, so this text is never run
            // as it stands.
            this._SqlUpdateOrdpStatusMitInListe =
                @"
UPDATE dbo.ordp 
   SET ordp_status = @Status,
       ordp_editor = @Editor,
       ordp_editdat = GETDATE()
 WHERE ordp_mandant = @Mandant 
   AND ordp_key_ordk = @KeyOrdk 
   AND ordp_key_ordp IN (<<PlatzhalterInListe>>)";

            // Sets every position of one header back to status 0 but skips rows already at 0 or at
            // 9, so those keep their old editor and edit time.
            this._SqlUpdateOrdpStatusFuerAlle =
                @"
UPDATE dbo.ordp 
   SET ordp_status = 0,
       ordp_editor = @Editor,
       ordp_editdat = GETDATE()
 WHERE ordp_mandant = @Mandant 
   AND ordp_key_ordk = @KeyOrdk
   AND ordp_status <> 0
   AND ordp_status <> 9";
        }

        /// <summary>
        /// Erzeugt die SQL-Statements für den ordp.
        /// </summary>
        protected override void _DefiniereGenerierteSqlStatements()
		{
			this._SqlSelectAlle =
				@"SELECT * FROM dbo.ordp WHERE ordp_mandant = @Mandant";
			
			// Single-row lookup by the full three-part key; the parameter names are the same ones
			// _ErstelleParameterListeFuerLoeschung produces.
			this._SqlSelectEinen = 
				@"SELECT * FROM dbo.ordp WHERE ordp_mandant = @OrdpMandant
				   AND ordp_key_ordk = @OrdpKeyOrdk
				   AND ordp_key_ordp = @OrdpKeyOrdp";
			
			this._SqlDelete = 
				@"DELETE FROM dbo.ordp WHERE ordp_mandant = @OrdpMandant
				   AND ordp_key_ordk = @OrdpKeyOrdk
				   AND ordp_key_ordp = @OrdpKeyOrdp";
			
			// The key columns appear only in the WHERE clause, so an update never moves a row to
			// another header or position; ordp_editdat is written from the object, not from
			// GETDATE().
			this._SqlUpdate =
				@" UPDATE dbo.ordp
				   SET ordp_ean = @OrdpEan,
				       ordp_menge = @OrdpMenge,
				       ordp_liefertermin = @OrdpLiefertermin,
				       ordp_ek_waer = @OrdpEkWaer,
				       ordp_ek_netto = @OrdpEkNetto,
				       ordp_ek_brutto = @OrdpEkBrutto,
				       ordp_vk_waer = @OrdpVkWaer,
				       ordp_vk_soll = @OrdpVkSoll,
				       ordp_mwst_proz = @OrdpMwstProz,
				       ordp_katalognr = @OrdpKatalognr,
				       ordp_editor = @OrdpEditor,
				       ordp_editdat = @OrdpEditdat,
				       ordp_aktion = @OrdpAktion,
				       ordp_status = @OrdpStatus
				 WHERE ordp_mandant = @OrdpMandant
				   AND ordp_key_ordk = @OrdpKeyOrdk
				   AND ordp_key_ordp = @OrdpKeyOrdp";
            
			// Column order and parameter names must stay in step with
			// _ErstelleParameterListeFuerSpeicherung, which supplies all seventeen @Ordp values.
			this._SqlInsert = 
				@"INSERT dbo.ordp (
				  ordp_mandant, ordp_key_ordk, ordp_key_ordp, ordp_ean,  
				  ordp_menge, ordp_liefertermin, ordp_ek_waer, ordp_ek_netto,  
				  ordp_ek_brutto, ordp_vk_waer, ordp_vk_soll, ordp_mwst_proz,  
				  ordp_katalognr, ordp_editor, ordp_editdat, ordp_aktion,  
				  ordp_status) VALUES (
				  @OrdpMandant, @OrdpKeyOrdk, @OrdpKeyOrdp, @OrdpEan,  
				  @OrdpMenge, @OrdpLiefertermin, @OrdpEkWaer, @OrdpEkNetto,  
				  @OrdpEkBrutto, @OrdpVkWaer, @OrdpVkSoll, @OrdpMwstProz,  
				  @OrdpKatalognr, @OrdpEditor, @OrdpEditdat, @OrdpAktion,  
				  @OrdpStatus)";
            // Only the client condition is part of this text; as written it matches every position
            // of that client.
            this._SqlDeleteFuerFilter =
                "DELETE FROM dbo.ordp WHERE ordp_mandant = @Mandant";
		}

        /// <summary>
        /// Hole alle Daten zusammen mit den Artikeldaten
        /// </summary>
        public ObservableCollection<Ordp> HoleAlleFuerFilterMitArtikeldaten(ServerParameter parameter, IList<Filterkriterium> filterkriterien)
        {
            // Same filter path as the plain query, but it runs the joined article text so that the
            // agru and aean columns are in the result.
            return this._HoleAlleFuerFilter(parameter, filterkriterien, this._SqlSelectAlleArtikelMitArtikeldaten);
        }

        /// <summary>
        /// Aktualisiert das Datenobjekt.
        /// </summary>
        /// <param name="datensatz">Der erhaltene Datensatz.</param>
        /// <param name="element">Das zu befüllende Datenobjekt.</param>
        /// <returns>Das zu aktualisierende Datenobjekt.</returns>
        protected override Ordp _AktualisiereDatenobjektAus(IDataRecord datensatz, Ordp element)
        {
            // agru_key_agru is NULL whenever either LEFT JOIN found no row, so the aean values are
            // read only when a group key came back; otherwise KeyAaus and PosRef keep whatever the
            // element already held.
            element.KeyAgru = this._ErmittleWert<int>(datensatz, "agru_key_agru");
            if (element.KeyAgru.HasValue)
            {
                element.KeyAaus = this._ErmittleWert<byte>(datensatz, "aean_key_aaus");
                element.PosRef = this._ErmittleWert<byte>(datensatz, "aean_pos_ref");
            }
            return element;
        }

        /// <summary>
        /// Aktualisiert den Status für einen speziellen Datensatz.
        /// </summary>
        /// <param name="serverParameter">Datenbankparameter</param>
        /// <param name="ordp">Der zu aktualisierende Datensatz</param>
        /// <returns>Die aktuellen Fehlermeldungen</returns>
        public FehlerObjekt SetzeStatus(ServerParameter serverParameter, Ordp ordp)
        {
            // The two keys come from the passed position, but the client comes from the server
            // parameters, not from ordp.ordp_mandant.
            var parameter = new IDataParameter[] 
            {
                this.Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                this.Abfragen.ErzeugeParameter("@KeyOrdk", ordp.ordp_key_ordk),
                this.Abfragen.ErzeugeParameter("@KeyOrdp", ordp.ordp_key_ordp),
                this.Abfragen.ErzeugeParameter("@Status", ordp.ordp_status),
                this.Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor)
            };

            // A failed UPDATE is not thrown to the caller; its full exception text, stack trace
            // included, is added to AktuelleFehlermeldungen.
            try
            {
                this._FuehreSqlStatementAus(serverParameter, parameter, this._SqlUpdateOrdpStatus);
            }
            catch (Exception exp)
            {
                this.AktuelleFehlermeldungen.Add(exp.ToString());
            }

            // The returned object is the mapper's shared message list, which this method does not
            // clear first, so it can also carry messages from earlier calls on this instance.
            return this.AktuelleFehlermeldungen ?? new FehlerObjekt();
        }

        /// <summary>
        /// Aktualisiert den Status für eine Liste von ordp's
        /// </summary>
        public FehlerObjekt SetzeStatusFuerListe(ServerParameter serverParameter, int keyOrdk, IList<int> listeKeyOrdp, byte neuerStatus)
        {
            // A null or empty key list returns an empty FehlerObjekt without touching the database
            // or AktuelleFehlermeldungen.
            if (listeKeyOrdp == null || !listeKeyOrdp.Any())
            {
                return new FehlerObjekt();
            }
            return this._AktualisiereStatusFuerListe(serverParameter, keyOrdk, listeKeyOrdp, neuerStatus);
        }

        private FehlerObjekt _AktualisiereStatusFuerListe(ServerParameter serverParameter, int keyOrdk, IList<int> listeKeyOrdp, byte neuerStatus)
        {
            // Works through the keys in batches of 500, one UPDATE per batch, with counter
            // selecting the batch. With 1200 keys the statements cover keys 1–500, 501–1000 and
            // 1001–1200, and the fourth call gets an empty batch and ends the loop.
            int counter = 0;
            while (true)
            {
                string sqlStatement = this._ErstelleUpdateStatementFuerInListe(500, counter++, listeKeyOrdp);
                if (string.IsNullOrEmpty(sqlStatement))
                {
                    break;
                }
                try
                {
                    // A fresh parameter array is built for every batch, so no parameter object is
                    // handed to two executions.
                    IDataParameter[] parameter = this._ErstelleUpdateParameterFuerInListe(serverParameter, keyOrdk, neuerStatus);
                    this._FuehreSqlStatementAus(serverParameter, parameter, sqlStatement);
                }
                catch (Exception exp)
                {
                    // The first failing batch stops the loop: batches already run are not undone
                    // here, and later batches are not attempted.
                    this.AktuelleFehlermeldungen.Add(exp.ToString());
                    break;
                }
            }
            return this.AktuelleFehlermeldungen ?? new FehlerObjekt();
        }

        private IDataParameter[] _ErstelleUpdateParameterFuerInListe(ServerParameter serverParameter, int keyOrdk, byte neuerStatus)
        {
            return new IDataParameter[]
            {
                this.Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                this.Abfragen.ErzeugeParameter("@KeyOrdk", keyOrdk),
                this.Abfragen.ErzeugeParameter("@Status", neuerStatus),
                this.Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor)
            };
        }

        private string _ErstelleUpdateStatementFuerInListe(int maxAnzahlIn, int aktuellerLoop, IEnumerable<int> listeKeyOrdp)
        {
            // Skip and Take cut out batch number aktuellerLoop; past the end of the list the batch
            // is empty, and the empty string tells the caller to stop.
            List<int> teilListeKeyOrdp = listeKeyOrdp.Skip(aktuellerLoop * maxAnzahlIn).Take(maxAnzahlIn).ToList();
            if (!teilListeKeyOrdp.Any())
            {
                return string.Empty;
            }
            // The keys are ints, so the joined text holds only digits, minus signs, commas and
            // spaces; keys 7, 12 and 30 give "7, 12, 30", and the clause becomes IN (7, 12, 30).
            string platzhalterInListe = string.Join(", ", teilListeKeyOrdp);

            return this._SqlUpdateOrdpStatusMitInListe.Replace("<<PlatzhalterInListe>>", platzhalterInListe);
        }

        /// <summary>
        /// Aktualisiert den Status für alle Datensätze eines Kopfes
        /// </summary>
        /// <param name="serverParameter">Datenbankparameter</param>
        /// <param name="ordk">Der zu aktualisierende Datensatz</param>
        /// <returns>Die aktuellen Fehlermeldungen</returns>
        public FehlerObjekt SetzeStatusFuerAlle(ServerParameter serverParameter, Ordk ordk)
        {
            // Only the header key is taken from ordk; client and editor come from the server
            // parameters.
            var parameter = new IDataParameter[] 
            {
                this.Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                this.Abfragen.ErzeugeParameter("@KeyOrdk", ordk.ordk_key_ordk),
                this.Abfragen.ErzeugeParameter("@Editor", serverParameter.Editor)
            };

            try
            {
                this._FuehreSqlStatementAus(serverParameter, parameter, this._SqlUpdateOrdpStatusFuerAlle);
            }
            catch (Exception exp)
            {
                this.AktuelleFehlermeldungen.Add(exp.ToString());
            }

            return this.AktuelleFehlermeldungen ?? new FehlerObjekt();
        }

		/// <summary>
	    /// Prüft, ob alle Schlüsselfelder angegeben sind.
		/// Wird benutzt, um in den anderen Funktionen vorher auf zu prüfen.
        /// </summary>
        /// <param name="element">Das zu prüfende Element</param>
        protected override void _PruefeSchluesselFelder(Ordp element)
		{
			// Only the client number is checked, and a value of zero or less raises an
			// ArgumentException without a message; the header and position keys are not checked
			// here.
			if (element.ordp_mandant <= 0)
			{
				throw new ArgumentException();
			}
		}


		/// <summary>
		/// Erzeugt aus dem Datensatz ein Datenobjekt.
		/// </summary>
		/// <param name="datensatz">Der Datensatz, der das Datenobjekt enthält.</param>
		/// <returns>Das erzeugte Datenobjekt</returns>
		public override Ordp ErzeugeDatenObjektAus(IDataRecord datensatz)
		{
			// Builds a position from the plain ordp columns only, reading none of the joined
			// article columns, and marks it Unveraendert. The types given to _ErmittleWert must
			// fit the columns, for example byte for client and status and short for editor.
			return
				new Ordp
				{
					ordp_mandant = 
						_ErmittleWert<byte>(datensatz, "ordp_mandant"),
					ordp_key_ordk = 
						_ErmittleWert<int>(datensatz, "ordp_key_ordk"),
					ordp_key_ordp = 
						_ErmittleWert<int>(datensatz, "ordp_key_ordp"),
					ordp_ean = 
						_ErmittleWert<string>(datensatz, "ordp_ean"),
					ordp_menge = 
						_ErmittleWert<int>(datensatz, "ordp_menge"),
					ordp_liefertermin = 
						_ErmittleWert<DateTime?>(datensatz, "ordp_liefertermin"),
					ordp_ek_waer = 
						_ErmittleWert<string>(datensatz, "ordp_ek_waer"),
					ordp_ek_netto = 
						_ErmittleWert<decimal?>(datensatz, "ordp_ek_netto"),
					ordp_ek_brutto = 
						_ErmittleWert<decimal?>(datensatz, "ordp_ek_brutto"),
					ordp_vk_waer = 
						_ErmittleWert<string>(datensatz, "ordp_vk_waer"),
					ordp_vk_soll = 
						_ErmittleWert<decimal?>(datensatz, "ordp_vk_soll"),
					ordp_mwst_proz = 
						_ErmittleWert<decimal?>(datensatz, "ordp_mwst_proz"),
					ordp_katalognr = 
						_ErmittleWert<string>(datensatz, "ordp_katalognr"),
					ordp_editor = 
						_ErmittleWert<short>(datensatz, "ordp_editor"),
					ordp_editdat = 
						_ErmittleWert<DateTime>(datensatz, "ordp_editdat"),
					ordp_aktion = 
						_ErmittleWert<string>(datensatz, "ordp_aktion"),
					ordp_status = 
						_ErmittleWert<byte>(datensatz, "ordp_status"),
					Status = ElementStatus.Unveraendert
				};
		}

		/// <summary>
		/// Erzeugt die Parameter, die für das Speichern benötigt werden.
		/// </summary>
		/// <param name="element">Das zu speichernde Datenobjekt</param>
		/// <returns>Die Parameter für den Befehl</returns>
		protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Ordp element)
		{
			// These names cover every placeholder of both _SqlInsert and _SqlUpdate, the three
			// keys included; editor and edit time are taken from the element as they are.
			return new IDataParameter[] 
			{
				Abfragen.ErzeugeParameter("@OrdpMandant", element.ordp_mandant), 
				Abfragen.ErzeugeParameter("@OrdpKeyOrdk", element.ordp_key_ordk), 
				Abfragen.ErzeugeParameter("@OrdpKeyOrdp", element.ordp_key_ordp), 
				Abfragen.ErzeugeParameter("@OrdpEan", element.ordp_ean), 
				Abfragen.ErzeugeParameter("@OrdpMenge", element.ordp_menge), 
				Abfragen.ErzeugeParameter("@OrdpLiefertermin", element.ordp_liefertermin), 
				Abfragen.ErzeugeParameter("@OrdpEkWaer", element.ordp_ek_waer), 
				Abfragen.ErzeugeParameter("@OrdpEkNetto", element.ordp_ek_netto), 
				Abfragen.ErzeugeParameter("@OrdpEkBrutto", element.ordp_ek_brutto), 
				Abfragen.ErzeugeParameter("@OrdpVkWaer", element.ordp_vk_waer), 
				Abfragen.ErzeugeParameter("@OrdpVkSoll", element.ordp_vk_soll), 
				Abfragen.ErzeugeParameter("@OrdpMwstProz", element.ordp_mwst_proz), 
				Abfragen.ErzeugeParameter("@OrdpKatalognr", element.ordp_katalognr), 
				Abfragen.ErzeugeParameter("@OrdpEditor", element.ordp_editor), 
				Abfragen.ErzeugeParameter("@OrdpEditdat", element.ordp_editdat), 
				Abfragen.ErzeugeParameter("@OrdpAktion", element.ordp_aktion), 
				Abfragen.ErzeugeParameter("@OrdpStatus", element.ordp_status)
			};
		}

		/// <summary>
		/// Erzeugt die Parameter, die für das Löschen benötigt werden.
		/// </summary>
		/// <param name="element">Das zu löschende Element</param>
		/// <returns>Die Parameter für den Befehl</returns>
		protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Ordp element)
		{
			// Only the three key values are needed; the names match _SqlDelete and
			// _SqlSelectEinen.
			return new IDataParameter[] 
			{
				Abfragen.ErzeugeParameter("@OrdpMandant", element.ordp_mandant), 
				Abfragen.ErzeugeParameter("@OrdpKeyOrdk", element.ordp_key_ordk), 
				Abfragen.ErzeugeParameter("@OrdpKeyOrdp", element.ordp_key_ordp)
			};
		}

        /// <summary>
        /// Prüft, ob alle erforderlichen Daten für die Abbildung vorhanden sind.
        /// </summary>
        /// <param name="element">Das zu prüfende Element.</param>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Ordp element)
        {
            // Replaces the whole message list with the result of OrdpPruefung, so any messages
            // collected before are dropped.
            this.AktuelleFehlermeldungen = new OrdpPruefung().Pruefe(element);
        }
    }
}
