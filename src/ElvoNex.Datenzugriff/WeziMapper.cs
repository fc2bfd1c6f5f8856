/*
 * Maps rows of the wezi table to Wezi objects and back by supplying the SQL texts, parameter lists
 * and record reader that the DatenMapper<Wezi> base class asks for through its overrides. The
 * statements and the parameter lists are linked only by parameter names. The save list supplies
 * every @Wezi… name used by update and insert. The delete list supplies the two key names used by
 * delete and the single-row select. Before writing, the key check rejects a zero client number,
 * and each element's validation messages come from a new WeziPruefung.
 */
using System;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{

    /// <summary>
    /// Zweck: Datenmapperklasse für die Abbildung "Wezi".
    /// Sie enthält jeweils die implementierenden Methoden für die abstrakten
    /// Methoden der Datenmapper-Basisklasse (DatenMapper).
    /// </summary>
    public class WeziMapper : DatenMapper<Wezi>, IWeziMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.wezi WHERE wezi_mandant = @Mandant";
            // A single row is addressed by client number plus wezi_key_wezi, bound through
            // @WeziMandant and @WeziKeyWezi, the same two names the delete list builds.
            _SqlSelectEinen = "SELECT * FROM wezi WHERE wezi_mandant = @WeziMandant " +
                "  AND wezi_key_wezi = @WeziKeyWezi";
            _SqlDelete = "DELETE FROM wezi WHERE wezi_mandant = @WeziMandant " +
                "  AND wezi_key_wezi = @WeziKeyWezi";
            // The update leaves both key columns unchanged and uses them only in the WHERE clause,
            // so changing wezi_mandant or wezi_key_wezi on an element makes it address a different
            // row instead of moving it.
            _SqlUpdate = " UPDATE wezi " +
                "   SET wezi_key_ivok = @WeziKeyIvok, " +
                "       wezi_key_ivod = @WeziKeyIvod, " +
                "       wezi_key_ivop = @WeziKeyIvop, " +
                "       wezi_key_wkop = @WeziKeyWkop, " +
                "       wezi_key_wpar = @WeziKeyWpar, " +
                "       wezi_key_wpag = @WeziKeyWpag, " +
                "       wezi_menge = @WeziMenge, " +
                "       wezi_ek_brutto = @WeziEkBrutto, " +
                "       wezi_ek_netto = @WeziEkNetto, " +
                "       wezi_kosten = @WeziKosten, " +
                "       wezi_rechnungsnr_lief = @WeziRechnungsnrLief, " +
                "       wezi_rechnungsdatum = @WeziRechnungsdatum, " +
                "       wezi_editor = @WeziEditor, " +
                "       wezi_editdat = @WeziEditdat, " +
                "       wezi_anreizpraemie_betrag = @WeziAnreizpraemieBetrag " +
                "WHERE wezi_mandant = @WeziMandant " +
                "  AND wezi_key_wezi = @WeziKeyWezi";
            // The insert names no wezi_key_wezi column, so the key value in the save parameter
            // list is not written by this statement.
            _SqlInsert = "INSERT wezi (wezi_mandant, wezi_key_ivok, wezi_key_ivod, " +
                "  wezi_key_ivop, wezi_key_wkop, wezi_key_wpar, wezi_key_wpag, " +
                "  wezi_menge, wezi_ek_brutto, wezi_ek_netto, wezi_kosten, " +
                "  wezi_rechnungsnr_lief, wezi_rechnungsdatum, wezi_editor, wezi_editdat, " +
                "  wezi_anreizpraemie_betrag) " +
                "VALUES (@WeziMandant, @WeziKeyIvok, @WeziKeyIvod, " +
                "  @WeziKeyIvop, @WeziKeyWkop, @WeziKeyWpar, @WeziKeyWpag, " +
                "  @WeziMenge, @WeziEkBrutto, @WeziEkNetto, @WeziKosten, " +
                "  @WeziRechnungsnrLief, @WeziRechnungsdatum, @WeziEditor, @WeziEditdat, " +
                "  @WeziAnreizpraemieBetrag)";
            _SqlDeleteFuerFilter = "DELETE FROM wezi WHERE wezi_mandant = @Mandant";
        }

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // The short list returns only the client-number column, one row for each wezi row of
            // that client.
            _SqlSelectKurzliste = "SELECT wezi_mandant " +
                "FROM dbo.wezi " +
                "WHERE wezi_mandant = @Mandant";
        }

        protected override System.Data.IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Wezi element)
        {
            // Holds all seventeen values, keys included, so the same array serves both the update,
            // which needs the keys for its WHERE clause, and the insert. Each name here must match
            // its placeholder in the SQL text exactly.
            return new[]
            { 
                Abfragen.ErzeugeParameter("@WeziMandant", element.wezi_mandant), 
                Abfragen.ErzeugeParameter("@WeziKeyWezi", element.wezi_key_wezi), 
                Abfragen.ErzeugeParameter("@WeziKeyIvok", element.wezi_key_ivok), 
                Abfragen.ErzeugeParameter("@WeziKeyIvod", element.wezi_key_ivod), 
                Abfragen.ErzeugeParameter("@WeziKeyIvop", element.wezi_key_ivop), 
                Abfragen.ErzeugeParameter("@WeziKeyWkop", element.wezi_key_wkop), 
                Abfragen.ErzeugeParameter("@WeziKeyWpar", element.wezi_key_wpar), 
                Abfragen.ErzeugeParameter("@WeziKeyWpag", element.wezi_key_wpag), 
                Abfragen.ErzeugeParameter("@WeziMenge", element.wezi_menge), 
                Abfragen.ErzeugeParameter("@WeziEkBrutto", element.wezi_ek_brutto), 
                Abfragen.ErzeugeParameter("@WeziEkNetto", element.wezi_ek_netto), 
                Abfragen.ErzeugeParameter("@WeziKosten", element.wezi_kosten), 
                Abfragen.ErzeugeParameter("@WeziRechnungsnrLief", element.wezi_rechnungsnr_lief), 
                Abfragen.ErzeugeParameter("@WeziRechnungsdatum", element.wezi_rechnungsdatum), 
                Abfragen.ErzeugeParameter("@WeziEditor", element.wezi_editor), 
                Abfragen.ErzeugeParameter("@WeziEditdat", element.wezi_editdat), 
                Abfragen.ErzeugeParameter("@WeziAnreizpraemieBetrag", element.wezi_anreizpraemie_betrag)
            };
        }

        protected override void _PruefeSchluesselFelder(Wezi element)
        {
            // Rows read by ErzeugeDatenObjektAus get wezi_mandant as a byte, for which this test
            // only rejects 0. For example, 0 throws an ArgumentException without a message, while
            // 1 passes. The record key wezi_key_wezi is not checked here.
            if (element.wezi_mandant <= 0)
                throw new ArgumentException();
        }

        public override Wezi ErzeugeDatenObjektAus(System.Data.IDataRecord datensatz)
        {
            // Each column is read with the CLR type of its property. wezi_key_ivop is the only
            // value-type column read as nullable. Status Unveraendert makes a freshly loaded
            // object start without pending changes.
            return new Wezi
            {
                wezi_mandant = _ErmittleWert<byte>(datensatz, "wezi_mandant"),
                wezi_key_wezi = _ErmittleWert<int>(datensatz, "wezi_key_wezi"),
                wezi_key_ivok = _ErmittleWert<short>(datensatz, "wezi_key_ivok"),
                wezi_key_ivod = _ErmittleWert<int>(datensatz, "wezi_key_ivod"),
                wezi_key_ivop = _ErmittleWert<int?>(datensatz, "wezi_key_ivop"),
                wezi_key_wkop = _ErmittleWert<int>(datensatz, "wezi_key_wkop"),
                wezi_key_wpar = _ErmittleWert<short>(datensatz, "wezi_key_wpar"),
                wezi_key_wpag = _ErmittleWert<int>(datensatz, "wezi_key_wpag"),
                wezi_menge = _ErmittleWert<int>(datensatz, "wezi_menge"),
                wezi_ek_brutto = _ErmittleWert<decimal>(datensatz, "wezi_ek_brutto"),
                wezi_ek_netto = _ErmittleWert<decimal>(datensatz, "wezi_ek_netto"),
                wezi_kosten = _ErmittleWert<decimal>(datensatz, "wezi_kosten"),
                wezi_rechnungsnr_lief = _ErmittleWert<string>(datensatz, "wezi_rechnungsnr_lief"),
                wezi_rechnungsdatum = _ErmittleWert<DateTime>(datensatz, "wezi_rechnungsdatum"),
                wezi_editor = _ErmittleWert<short>(datensatz, "wezi_editor"),
                wezi_editdat = _ErmittleWert<DateTime>(datensatz, "wezi_editdat"),
                wezi_anreizpraemie_betrag = _ErmittleWert<decimal>(datensatz, "wezi_anreizpraemie_betrag"),
                Status = ElementStatus.Unveraendert
            };
        }

        protected override System.Data.IDataParameter[] _ErstelleParameterListeFuerLoeschung(Wezi element)
        {
            // Only the two key values are needed, matching the WHERE clauses of the delete and the
            // single-row select.
            return new[]
            { 
                Abfragen.ErzeugeParameter("@WeziMandant", element.wezi_mandant), 
                Abfragen.ErzeugeParameter("@WeziKeyWezi", element.wezi_key_wezi)
            };
        }

        protected override void _SetzeAktuelleFehlermeldungenFuer(Wezi element)
        {
            // Each call replaces the previous messages entirely with the result of a new
            // WeziPruefung for this element, so messages from an earlier element do not carry
            // over.
            AktuelleFehlermeldungen = new WeziPruefung().Pruefe(element);
        }
    }
}
