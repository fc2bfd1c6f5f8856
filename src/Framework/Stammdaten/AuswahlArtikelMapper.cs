/*
 * Reads article EAN rows that have no supplier key yet, together with the supplier of their
 * article group, and can write that supplier onto one such row. Reading goes through the base
 * class with an optional checked sort order, and UebernehmeArtikel runs a single update. Key
 * check, save and delete throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Text.RegularExpressions;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class AuswahlArtikelMapper : DatenMapper<AuswahlArtikel>, IAuswahlArtikelMapper
    {
        private string _SqlUpdateUebernahme;

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The inner joins keep only EAN rows whose group, and that group's supplier, exist for
            // the same mandant. NULL and 0 in aean_key_lief both count as having no supplier.
            _SqlSelectAlle = @"
SELECT aean_ean13, aean_key_agru, aean_key_aaus, aean_pos_ref, agru_key_lief, lief_ilnummer
  FROM dbo.aean
  JOIN dbo.agru ON agru_mandant = aean_mandant AND agru_key_agru = aean_key_agru
  JOIN dbo.lief ON lief_mandant = agru_mandant AND lief_key_lief = agru_key_lief
 WHERE aean_mandant = @Mandant
   AND ISNULL(aean_key_lief, 0) = 0
<<PlatzhalterWhere>>";
        }

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The same no-supplier condition is repeated, so a row that is already assigned stays
            // as it is, and a second call for it updates nothing.
            _SqlUpdateUebernahme = @"
UPDATE dbo.aean
   SET aean_key_lief = @KeyLief
 WHERE aean_mandant = @Mandant
   AND aean_ean13 = @Ean
   AND aean_key_agru = @KeyAgru
   AND aean_key_aaus = @KeyAaus
   AND aean_pos_ref = @PosRef
   AND ISNULL(aean_key_lief, 0) = 0";
        }

        public ObservableCollection<AuswahlArtikel> HoleAlleFuerFilterUndSortierung(ServerParameter serverParameter, IList<Filterkriterium> filterkriterien, string sortierung)
        {
            // ORDER BY takes no parameters: only column names, each with ASC or DESC, are let through
            if (!string.IsNullOrEmpty(sortierung) && !Regex.IsMatch(sortierung, @"^\s*\w+(\s+(ASC|DESC))?(\s*,\s*\w+(\s+(ASC|DESC))?)*\s*$", RegexOptions.IgnoreCase))
            {
                throw new ArgumentException("Ungültige Sortierung: " + sortierung, nameof(sortierung));
            }
            // "aean_ean13 DESC, aean_pos_ref" passes the pattern; "LEN(aean_ean13)" is rejected
            // because parentheses are not word characters.
            return _HoleAlleFuerFilter(serverParameter, filterkriterien, string.IsNullOrEmpty(sortierung) ? _SqlSelectAlle : _SqlSelectAlle + " ORDER BY " + sortierung);
        }

        public FehlerObjekt UebernehmeArtikel(ServerParameter serverParameter, AuswahlArtikel artikel)
        {
            _PruefeServerParameter(serverParameter);
            _Initialisiere();
            // A fresh error object is made for each call, so only this update's errors are
            // returned.
            AktuelleFehlermeldungen = new FehlerObjekt();

            var parameterListe = new[]
                                 {
                                     Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                                     Abfragen.ErzeugeParameter("@KeyLief", artikel.KeyLief),
                                     Abfragen.ErzeugeParameter("@Ean", artikel.Ean),
                                     Abfragen.ErzeugeParameter("@KeyAgru", artikel.KeyAgru),
                                     Abfragen.ErzeugeParameter("@KeyAaus", artikel.KeyAaus),
                                     Abfragen.ErzeugeParameter("@PosRef", artikel.PosRef)
                                 };

            try
            {
                // The affected row count is not checked: an update that matches no row still
                // returns an empty error object.
                Abfragen.FuehreStatementAus(serverParameter, _SqlUpdateUebernahme, parameterListe, CommandType.Text);
            }
            catch (Exception exception)
            {
                // Failures go into the returned object as full exception text instead of being
                // thrown.
                AktuelleFehlermeldungen.Add(exception.ToString());
            }

            return AktuelleFehlermeldungen;
        }

        protected override void _PruefeSchluesselFelder(AuswahlArtikel element)
        {
            throw new NotSupportedException();
        }

        public override AuswahlArtikel ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // KeyLief is read from agru_key_lief, the group's supplier; UebernehmeArtikel later
            // writes this value into aean_key_lief.
            return new AuswahlArtikel
            {
                Ean = _ErmittleWert<string>(datensatz, "aean_ean13"),
                KeyAgru = _ErmittleWert<int>(datensatz, "aean_key_agru"),
                KeyAaus = _ErmittleWert<byte>(datensatz, "aean_key_aaus"),
                PosRef = _ErmittleWert<byte>(datensatz, "aean_pos_ref"),
                KeyLief = _ErmittleWert<int>(datensatz, "agru_key_lief"),
                LieferantenGln = _ErmittleWert<string>(datensatz, "lief_ilnummer")
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(AuswahlArtikel element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(AuswahlArtikel element)
        {
            throw new NotSupportedException();
        }
    }
}
