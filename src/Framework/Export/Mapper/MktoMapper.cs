/*
 * Reads, inserts, updates and deletes mkto rows keyed by Mandant and mkto_key_mkto, and offers two
 * targeted reads: a single entry by key, and all entries with a given mail retrieval format. The
 * insert and update statements share one nineteen-value parameter list, and the delete list holds
 * just the two key values. The extra format query is built from _SqlSelectAlle, so the generated
 * statements must be defined before the additional ones.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class MktoMapper : DatenMapper<Mkto>, IMktoMapper
    {
        /// <summary>
        /// Set in _DefiniereZusaetzlicheSqlStatements from _SqlSelectAlle.
        /// </summary>
        private string _SqlSelectFuerMailAbruf;

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Uses @Mandant, while the single-row and write statements use @MktoMandant, so each
            // caller must supply the name its statement expects.
            _SqlSelectAlle = "SELECT * FROM dbo.mkto WHERE mkto_mandant = @Mandant";

            // The two key columns pick at most one row when the key is unique.
            _SqlSelectEinen = "SELECT * FROM dbo.mkto WHERE mkto_mandant = @MktoMandant AND mkto_key_mkto = @MktoKeyMkto";

            // Nineteen columns and nineteen placeholders, in matching order, covering every member
            // that ErzeugeDatenObjektAus reads.
            _SqlInsert = @"
INSERT INTO dbo.mkto (mkto_mandant, mkto_key_mkto, mkto_bez, mkto_name, mkto_adresse, mkto_empfaenger, mkto_kopie_adresse, mkto_server,
                      mkto_port, mkto_ssl_tls, mkto_login, mkto_passwort, mkto_verbindungsart, mkto_client_id, mkto_token,
                      mkto_token_ablaufdatum, mkto_session_max_email, mkto_mailabruf_format, mkto_loeschen)
VALUES (@MktoMandant, @MktoKeyMkto, @MktoBez, @MktoName, @MktoAdresse, @MktoEmpfaenger, @MktoKopieAdresse, @MktoServer,
        @MktoPort, @MktoSslTls, @MktoLogin, @MktoPasswort, @MktoVerbindungsart, @MktoClientId, @MktoToken,
        @MktoTokenAblaufdatum, @MktoSessionMaxEmail, @MktoMailabrufFormat, @MktoLoeschen)";

            // Updates every non-key column, so an update writes back the full object, including
            // fields such as token and password that the caller did not change.
            _SqlUpdate = @"
UPDATE dbo.mkto
   SET mkto_bez = @MktoBez,
       mkto_name = @MktoName,
       mkto_adresse = @MktoAdresse,
       mkto_empfaenger = @MktoEmpfaenger,
       mkto_kopie_adresse = @MktoKopieAdresse,
       mkto_server = @MktoServer,
       mkto_port = @MktoPort,
       mkto_ssl_tls = @MktoSslTls,
       mkto_login = @MktoLogin,
       mkto_passwort = @MktoPasswort,
       mkto_verbindungsart = @MktoVerbindungsart,
       mkto_client_id = @MktoClientId,
       mkto_token = @MktoToken,
       mkto_token_ablaufdatum = @MktoTokenAblaufdatum,
       mkto_session_max_email = @MktoSessionMaxEmail,
       mkto_mailabruf_format = @MktoMailabrufFormat,
       mkto_loeschen = @MktoLoeschen
 WHERE mkto_mandant = @MktoMandant
   AND mkto_key_mkto = @MktoKeyMkto";
        }

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Appends to the text already in _SqlSelectAlle, giving SELECT * FROM dbo.mkto WHERE
            // mkto_mandant = @Mandant AND mkto_mailabruf_format = @MailabrufFormat. It depends on
            // _SqlSelectAlle having been set first.
            _SqlSelectFuerMailAbruf = _SqlSelectAlle + " AND mkto_mailabruf_format = @MailabrufFormat";
        }

        /// <summary>
        /// Looks up one entry by Mandant and keyMkto using _SqlSelectEinen.
        /// </summary>
        public Mkto HoleEinen(ServerParameter parameter, int keyMkto)
        {
            var parameterListe = new[]
            {
                Abfragen.ErzeugeParameter("@MktoMandant", parameter.Mandant),
                Abfragen.ErzeugeParameter("@MktoKeyMkto", keyMkto)
            };
            // FirstOrDefault returns null when no row matches, so callers must handle a missing
            // entry.
            return _FuehreSqlStatementAus(parameter, parameterListe, _SqlSelectEinen).FirstOrDefault();
        }

        public IList<Mkto> HoleAlleFuerMailAbruf(ServerParameter parameter, string mailAbrufFormat)
        {
            var parameterListe = new[]
            {
                Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant),
                Abfragen.ErzeugeParameter("@MailabrufFormat", mailAbrufFormat)
            };
            // Returns the list as produced, which is empty when no entry has that format.
            return _FuehreSqlStatementAus(parameter, parameterListe, _SqlSelectFuerMailAbruf);
        }

        protected override void _PruefeSchluesselFelder(Mkto element)
        {
            // Rejects a zero Mandant or a key of zero or below; for example, key 0 with Mandant 2
            // throws ArgumentException.
            if (element.mkto_mandant <= 0 || element.mkto_key_mkto <= 0)
            {
                throw new ArgumentException("mkto");
            }
        }

        public override Mkto ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // mkto_token_ablaufdatum is the only nullable column read; mkto_ssl_tls and
            // mkto_verbindungsart are read as byte and mkto_loeschen as bool.
            return new Mkto
            {
                mkto_mandant = _ErmittleWert<byte>(datensatz, "mkto_mandant"),
                mkto_key_mkto = _ErmittleWert<int>(datensatz, "mkto_key_mkto"),
                mkto_bez = _ErmittleWert<string>(datensatz, "mkto_bez"),
                mkto_name = _ErmittleWert<string>(datensatz, "mkto_name"),
                mkto_adresse = _ErmittleWert<string>(datensatz, "mkto_adresse"),
                mkto_empfaenger = _ErmittleWert<string>(datensatz, "mkto_empfaenger"),
                mkto_kopie_adresse = _ErmittleWert<string>(datensatz, "mkto_kopie_adresse"),
                mkto_server = _ErmittleWert<string>(datensatz, "mkto_server"),
                mkto_port = _ErmittleWert<int>(datensatz, "mkto_port"),
                mkto_ssl_tls = _ErmittleWert<byte>(datensatz, "mkto_ssl_tls"),
                mkto_login = _ErmittleWert<string>(datensatz, "mkto_login"),
                mkto_passwort = _ErmittleWert<string>(datensatz, "mkto_passwort"),
                mkto_verbindungsart = _ErmittleWert<byte>(datensatz, "mkto_verbindungsart"),
                mkto_client_id = _ErmittleWert<string>(datensatz, "mkto_client_id"),
                mkto_token = _ErmittleWert<string>(datensatz, "mkto_token"),
                mkto_token_ablaufdatum = _ErmittleWert<DateTime?>(datensatz, "mkto_token_ablaufdatum"),
                mkto_session_max_email = _ErmittleWert<int>(datensatz, "mkto_session_max_email"),
                mkto_mailabruf_format = _ErmittleWert<string>(datensatz, "mkto_mailabruf_format"),
                mkto_loeschen = _ErmittleWert<bool>(datensatz, "mkto_loeschen"),
                Status = ElementStatus.Original
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Mkto element)
        {
            // Must contain every placeholder of both _SqlInsert and _SqlUpdate, because the same
            // list serves both statements.
            return new[]
            {
                Abfragen.ErzeugeParameter("@MktoMandant", element.mkto_mandant),
                Abfragen.ErzeugeParameter("@MktoKeyMkto", element.mkto_key_mkto),
                Abfragen.ErzeugeParameter("@MktoBez", element.mkto_bez),
                Abfragen.ErzeugeParameter("@MktoName", element.mkto_name),
                Abfragen.ErzeugeParameter("@MktoAdresse", element.mkto_adresse),
                Abfragen.ErzeugeParameter("@MktoEmpfaenger", element.mkto_empfaenger),
                Abfragen.ErzeugeParameter("@MktoKopieAdresse", element.mkto_kopie_adresse),
                Abfragen.ErzeugeParameter("@MktoServer", element.mkto_server),
                Abfragen.ErzeugeParameter("@MktoPort", element.mkto_port),
                Abfragen.ErzeugeParameter("@MktoSslTls", element.mkto_ssl_tls),
                Abfragen.ErzeugeParameter("@MktoLogin", element.mkto_login),
                Abfragen.ErzeugeParameter("@MktoPasswort", element.mkto_passwort),
                Abfragen.ErzeugeParameter("@MktoVerbindungsart", element.mkto_verbindungsart),
                Abfragen.ErzeugeParameter("@MktoClientId", element.mkto_client_id),
                Abfragen.ErzeugeParameter("@MktoToken", element.mkto_token),
                Abfragen.ErzeugeParameter("@MktoTokenAblaufdatum", element.mkto_token_ablaufdatum),
                Abfragen.ErzeugeParameter("@MktoSessionMaxEmail", element.mkto_session_max_email),
                Abfragen.ErzeugeParameter("@MktoMailabrufFormat", element.mkto_mailabruf_format),
                Abfragen.ErzeugeParameter("@MktoLoeschen", element.mkto_loeschen)
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Mkto element)
        {
            // Only the two key values are needed, matching the WHERE clause of _SqlUpdate and
            // _SqlSelectEinen.
            return new[]
            {
                Abfragen.ErzeugeParameter("@MktoMandant", element.mkto_mandant),
                Abfragen.ErzeugeParameter("@MktoKeyMkto", element.mkto_key_mkto)
            };
        }
    }
}
