/*
 * Reads, inserts, updates and deletes edex rows, each identified by the four-part key Mandant,
 * BestNr, key_fili and wdh. One parameter list, built by _ErstelleParameterListeFuerSpeicherung,
 * feeds both _SqlInsert and _SqlUpdate, and the delete list carries only the key parameters.
 * ErmittleNaechsteWiederholungen computes the next free repeat numbers, per BestNr and per
 * supplier key, from the existing rows. Its result comes back as an Edex whose two counter members
 * hold those numbers.
 */
using System;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class EdexMapper : DatenMapper<Edex>, IEdexMapper
    {
        /// <summary>
        /// Set in _DefiniereZusaetzlicheSqlStatements and null before that override has run.
        /// </summary>
        private string _SqlErmittleNaechsteWiederholungen;

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.edex WHERE edex_mandant = @Mandant";

            // Filters on all four key columns but selects only edex_BestNr, so a returned row
            // shows only that the key exists.
            _SqlSelectEinen = @"
SELECT edex_BestNr
  FROM dbo.edex
 WHERE edex_mandant = @EdexMandant
   AND edex_BestNr = @EdexBestNr
   AND edex_key_fili = @EdexKeyFili
   AND edex_wdh = @EdexWdh";

            // Column order and parameter order must match one to one; there are sixteen of each,
            // including creation date and editor.
            _SqlInsert = @"
INSERT INTO dbo.edex (edex_mandant, edex_BestNr, edex_key_fili, edex_wdh, edex_fili_iln, edex_key_lief, edex_edem, edex_Format,
                      edex_Filialweise, edex_Datei, edex_Gesendet, edex_lief_wdh, edex_Datei_Id, edex_Nachricht_ID, edex_Anlagedatum,
                      edex_anlageeditor)
VALUES (@EdexMandant, @EdexBestNr, @EdexKeyFili, @EdexWdh, @EdexFiliIln, @EdexKeyLief, @EdexEdem, @EdexFormat,
        @EdexFilialweise, @EdexDatei, @EdexGesendet, @EdexLiefWdh, @EdexDateiId, @EdexNachrichtId, @EdexAnlagedatum,
        @EdexAnlageeditor)";

            // The SET list leaves out the four key columns and edex_Anlagedatum and
            // edex_anlageeditor, so an update never changes the key or the creation data. The
            // shared parameter list still supplies those two values.
            _SqlUpdate = @"
UPDATE dbo.edex
   SET edex_fili_iln = @EdexFiliIln,
       edex_key_lief = @EdexKeyLief,
       edex_edem = @EdexEdem,
       edex_Format = @EdexFormat,
       edex_Filialweise = @EdexFilialweise,
       edex_Datei = @EdexDatei,
       edex_Gesendet = @EdexGesendet,
       edex_lief_wdh = @EdexLiefWdh,
       edex_Datei_Id = @EdexDateiId,
       edex_Nachricht_ID = @EdexNachrichtId
 WHERE edex_mandant = @EdexMandant
   AND edex_BestNr = @EdexBestNr
   AND edex_key_fili = @EdexKeyFili
   AND edex_wdh = @EdexWdh";
        }

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Each subquery returns the current maximum plus one, or 1 when no row exists. For
            // example, if BestNr already has edex_wdh values 1 and 2, edex_wdh is 3, and a
            // supplier without any rows gets edex_lief_wdh 1. The outer SELECT has no FROM, so it
            // always yields exactly one row.
            _SqlErmittleNaechsteWiederholungen = @"
SELECT (SELECT ISNULL(MAX(edex_lief_wdh), 0) + 1 FROM dbo.edex WHERE edex_mandant = @Mandant AND edex_key_lief = @KeyLief) AS edex_lief_wdh,
       (SELECT ISNULL(MAX(edex_wdh), 0) + 1 FROM dbo.edex WHERE edex_mandant = @Mandant AND edex_BestNr = @BestNr) AS edex_wdh";
        }

        public Edex ErmittleNaechsteWiederholungen(ServerParameter parameter, int bestNr, int keyLief)
        {
            var parameterListe = new[]
            {
                Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant),
                Abfragen.ErzeugeParameter("@BestNr", bestNr),
                Abfragen.ErzeugeParameter("@KeyLief", keyLief)
            };
            // First is used because the statement always returns one row.
            return _FuehreSqlStatementAus(parameter, parameterListe, _SqlErmittleNaechsteWiederholungen).First();
        }

        protected override void _PruefeSchluesselFelder(Edex element)
        {
            // Both fields are unsigned or positive-expected numbers, so only a zero Mandant or a
            // BestNr of zero or below fails; for example, Mandant 1 with BestNr 0 throws
            // ArgumentException.
            if (element.edex_mandant <= 0 || element.edex_BestNr <= 0)
            {
                throw new ArgumentException("edex");
            }
        }

        public override Edex ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Copies all sixteen columns, with edex_wdh read as byte and edex_lief_wdh as short,
            // the same types used in the parameter list.
            return new Edex
            {
                edex_mandant = _ErmittleWert<byte>(datensatz, "edex_mandant"),
                edex_BestNr = _ErmittleWert<int>(datensatz, "edex_BestNr"),
                edex_key_fili = _ErmittleWert<int>(datensatz, "edex_key_fili"),
                edex_wdh = _ErmittleWert<byte>(datensatz, "edex_wdh"),
                edex_fili_iln = _ErmittleWert<string>(datensatz, "edex_fili_iln"),
                edex_key_lief = _ErmittleWert<int>(datensatz, "edex_key_lief"),
                edex_edem = _ErmittleWert<decimal>(datensatz, "edex_edem"),
                edex_Format = _ErmittleWert<string>(datensatz, "edex_Format"),
                edex_Filialweise = _ErmittleWert<byte>(datensatz, "edex_Filialweise"),
                edex_Datei = _ErmittleWert<string>(datensatz, "edex_Datei"),
                edex_Gesendet = _ErmittleWert<DateTime>(datensatz, "edex_Gesendet"),
                edex_lief_wdh = _ErmittleWert<short>(datensatz, "edex_lief_wdh"),
                edex_Datei_Id = _ErmittleWert<string>(datensatz, "edex_Datei_Id"),
                edex_Nachricht_ID = _ErmittleWert<string>(datensatz, "edex_Nachricht_ID"),
                edex_Anlagedatum = _ErmittleWert<DateTime>(datensatz, "edex_Anlagedatum"),
                edex_anlageeditor = _ErmittleWert<short>(datensatz, "edex_anlageeditor"),
                Status = ElementStatus.Original
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Edex element)
        {
            // Every placeholder of both _SqlInsert and _SqlUpdate is present here, so the list can
            // serve either statement.
            return new[]
            {
                Abfragen.ErzeugeParameter("@EdexMandant", element.edex_mandant),
                Abfragen.ErzeugeParameter("@EdexBestNr", element.edex_BestNr),
                Abfragen.ErzeugeParameter("@EdexKeyFili", element.edex_key_fili),
                Abfragen.ErzeugeParameter("@EdexWdh", element.edex_wdh),
                Abfragen.ErzeugeParameter("@EdexFiliIln", element.edex_fili_iln),
                Abfragen.ErzeugeParameter("@EdexKeyLief", element.edex_key_lief),
                Abfragen.ErzeugeParameter("@EdexEdem", element.edex_edem),
                Abfragen.ErzeugeParameter("@EdexFormat", element.edex_Format),
                Abfragen.ErzeugeParameter("@EdexFilialweise", element.edex_Filialweise),
                Abfragen.ErzeugeParameter("@EdexDatei", element.edex_Datei),
                Abfragen.ErzeugeParameter("@EdexGesendet", element.edex_Gesendet),
                Abfragen.ErzeugeParameter("@EdexLiefWdh", element.edex_lief_wdh),
                Abfragen.ErzeugeParameter("@EdexDateiId", element.edex_Datei_Id),
                Abfragen.ErzeugeParameter("@EdexNachrichtId", element.edex_Nachricht_ID),
                Abfragen.ErzeugeParameter("@EdexAnlagedatum", element.edex_Anlagedatum),
                Abfragen.ErzeugeParameter("@EdexAnlageeditor", element.edex_anlageeditor)
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Edex element)
        {
            // Only the four key parameters, the same ones that identify a row in _SqlUpdate and
            // _SqlSelectEinen.
            return new[]
            {
                Abfragen.ErzeugeParameter("@EdexMandant", element.edex_mandant),
                Abfragen.ErzeugeParameter("@EdexBestNr", element.edex_BestNr),
                Abfragen.ErzeugeParameter("@EdexKeyFili", element.edex_key_fili),
                Abfragen.ErzeugeParameter("@EdexWdh", element.edex_wdh)
            };
        }
    }
}
