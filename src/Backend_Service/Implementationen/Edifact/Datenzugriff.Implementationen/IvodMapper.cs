/*
 * Maps rows of the ivod table to Ivod objects and back through the overrides of DatenMapper. The
 * overrides supply the SQL texts, a row-to-object conversion, the parameter lists the statements
 * bind, a key check and a validation hook. The save list carries every column under names that
 * match the placeholders of both the update and the insert statement. The delete list carries only
 * mandant and key_ivod, the pair on which the single-row select, update and delete filter.
 * Statements that cover a whole mandant use @Mandant instead of @IvodMandant.
 */
using GlobaleDefinitionen;
using System;
using System.Data;

namespace ElvoNex.Datenzugriff
{
    public class IvodMapper : DatenMapper<Ivod>, IIvodMapper
    {
        #region Protected Methods

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            _SqlSelectKurzliste = "SELECT ivod_mandant FROM dbo.ivod WHERE ivod_mandant = @Mandant";
        }

        protected override void _DefiniereGenerierteSqlStatements()
        {
            // The whole-mandant statements bind @Mandant, which neither parameter list built in
            // this class supplies, so the caller that runs _SqlSelectAlle or _SqlDeleteFuerFilter
            // must provide it.
            _SqlSelectAlle = "SELECT * FROM dbo.ivod WHERE ivod_mandant = @Mandant";

            // A single row is identified by mandant plus key_ivod, the same two values that
            // _ErstelleParameterListeFuerLoeschung binds.
            _SqlSelectEinen = "SELECT * FROM ivod WHERE ivod_mandant = @IvodMandant   AND ivod_key_ivod = @IvodKeyIvod";

            _SqlDelete = "DELETE FROM ivod WHERE ivod_mandant = @IvodMandant   AND ivod_key_ivod = @IvodKeyIvod";

            _SqlUpdate = " UPDATE ivod    SET ivod_dateiname = @IvodDateiname,        ivod_anlagedatum = @IvodAnlagedatum,        ivod_kennzeichen = @IvodKennzeichen,        ivod_mitgliedsnummer = @IvodMitgliedsnummer,        ivod_lfdnr = @IvodLfdnr,        ivod_version = @IvodVersion,        ivod_abrechnungsnummer = @IvodAbrechnungsnummer,        ivod_positionssumme = @IvodPositionssumme,        ivod_bruttosumme = @IvodBruttosumme,        ivod_status = @IvodStatus,        ivod_editdat = @IvodEditdat WHERE ivod_mandant = @IvodMandant   AND ivod_key_ivod = @IvodKeyIvod";

            _SqlInsert = "INSERT ivod (ivod_mandant, ivod_key_ivod, ivod_dateiname, ivod_anlagedatum,   ivod_kennzeichen, ivod_mitgliedsnummer, ivod_lfdnr, ivod_version,   ivod_abrechnungsnummer, ivod_positionssumme, ivod_bruttosumme, ivod_status,   ivod_editdat) VALUES (@IvodMandant, @IvodKeyIvod, @IvodDateiname, @IvodAnlagedatum,   @IvodKennzeichen, @IvodMitgliedsnummer, @IvodLfdnr, @IvodVersion,   @IvodAbrechnungsnummer, @IvodPositionssumme, @IvodBruttosumme, @IvodStatus,   @IvodEditdat)";

            // Deletes every ivod row of one mandant, whatever its key_ivod.
            _SqlDeleteFuerFilter = "DELETE FROM ivod WHERE ivod_mandant = @Mandant";
        }

        /// <summary>
        /// Throws an ArgumentException without a message when the mandant is zero or negative;
        /// ivod_key_ivod is not checked here.
        /// </summary>
        protected override void _PruefeSchluesselFelder(Ivod element)
        {
            if (element.ivod_mandant <= 0)
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Each column is read by name with the type given to _ErmittleWert, so a renamed or
        /// retyped column must also be changed here. The new object is marked
        /// Element_kann_gespeichert_Werden.
        /// </summary>
        public override Ivod ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Ivod
            {
                ivod_mandant = _ErmittleWert<byte>(datensatz, "ivod_mandant"),
                ivod_key_ivod = _ErmittleWert<int>(datensatz, "ivod_key_ivod"),
                ivod_dateiname = _ErmittleWert<string>(datensatz, "ivod_dateiname"),
                ivod_anlagedatum = _ErmittleWert<DateTime>(datensatz, "ivod_anlagedatum"),
                ivod_kennzeichen = _ErmittleWert<string>(datensatz, "ivod_kennzeichen"),
                ivod_mitgliedsnummer = _ErmittleWert<int>(datensatz, "ivod_mitgliedsnummer"),
                ivod_lfdnr = _ErmittleWert<int>(datensatz, "ivod_lfdnr"),
                ivod_version = _ErmittleWert<string>(datensatz, "ivod_version"),
                ivod_abrechnungsnummer = _ErmittleWert<string>(datensatz, "ivod_abrechnungsnummer"),
                ivod_positionssumme = _ErmittleWert<decimal>(datensatz, "ivod_positionssumme"),
                ivod_bruttosumme = _ErmittleWert<decimal>(datensatz, "ivod_bruttosumme"),
                ivod_status = _ErmittleWert<byte>(datensatz, "ivod_status"),
                ivod_editdat = _ErmittleWert<DateTime>(datensatz, "ivod_editdat"),
                Status = ElementStatus.Element_kann_gespeichert_Werden
            };
        }

        /// <summary>
        /// Binds all thirteen columns. Their names must match the placeholders of _SqlUpdate and
        /// _SqlInsert, and both statements use the full set, so one list serves either statement.
        /// </summary>
        protected override System.Data.IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Ivod element)
        {
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@IvodMandant", element.ivod_mandant),
                Abfragen.ErzeugeParameter("@IvodKeyIvod", element.ivod_key_ivod),
                Abfragen.ErzeugeParameter("@IvodDateiname", element.ivod_dateiname),
                Abfragen.ErzeugeParameter("@IvodAnlagedatum", element.ivod_anlagedatum),
                Abfragen.ErzeugeParameter("@IvodKennzeichen", element.ivod_kennzeichen),
                Abfragen.ErzeugeParameter("@IvodMitgliedsnummer", element.ivod_mitgliedsnummer),
                Abfragen.ErzeugeParameter("@IvodLfdnr", element.ivod_lfdnr),
                Abfragen.ErzeugeParameter("@IvodVersion", element.ivod_version),
                Abfragen.ErzeugeParameter("@IvodAbrechnungsnummer", element.ivod_abrechnungsnummer),
                Abfragen.ErzeugeParameter("@IvodPositionssumme", element.ivod_positionssumme),
                Abfragen.ErzeugeParameter("@IvodBruttosumme", element.ivod_bruttosumme),
                Abfragen.ErzeugeParameter("@IvodStatus", element.ivod_status),
                Abfragen.ErzeugeParameter("@IvodEditdat", element.ivod_editdat)
            };
        }

        /// <summary>
        /// Only the two key columns are bound, matching the WHERE clause of _SqlDelete.
        /// </summary>
        protected override System.Data.IDataParameter[] _ErstelleParameterListeFuerLoeschung(Ivod element)
        {
            return new IDataParameter[]
            {
                Abfragen.ErzeugeParameter("@IvodMandant", element.ivod_mandant),
                Abfragen.ErzeugeParameter("@IvodKeyIvod", element.ivod_key_ivod)
            };
        }

        /// <summary>
        /// Replaces AktuelleFehlermeldungen with the result of a new IvodPruefung run on the
        /// element, so messages from earlier elements do not remain.
        /// </summary>
        protected override void _SetzeAktuelleFehlermeldungenFuer(Ivod element)
        {
            AktuelleFehlermeldungen = new IvodPruefung().Pruefe(element);
        }
        #endregion
    }
}
