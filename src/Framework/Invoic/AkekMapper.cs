/*
 * Read-only mapper that turns rows of dbo.akek into Akek objects. The select statement supplies
 * the rows and ErzeugeDatenObjektAus copies each column by name; saving, deleting and key checks
 * throw NotSupportedException.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class AkekMapper : DatenMapper<Akek>
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Rows are limited to the @Mandant value and ordered by akek_key_akek. Neither
            // akek_mandant nor akek_key_akek is copied into Akek, and the <<PlatzhalterWhere>>
            // token sits between the Mandant condition and ORDER BY.
            _SqlSelectAlle = "SELECT * FROM dbo.akek WHERE akek_mandant = @Mandant <<PlatzhalterWhere>> ORDER BY akek_key_akek";
        }

        public override Akek ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Read types must match the properties: int? for the key columns, decimal for
            // akek_rabatt, bool for akek_additiv and short? for akek_key_sais.
            return new Akek
            {
                akek_key_raba = _ErmittleWert<int?>(datensatz, "akek_key_raba"),
                akek_rabatt = _ErmittleWert<decimal>(datensatz, "akek_rabatt"),
                akek_additiv = _ErmittleWert<bool>(datensatz, "akek_additiv"),
                akek_key_lief = _ErmittleWert<int?>(datensatz, "akek_key_lief"),
                akek_key_fili = _ErmittleWert<int?>(datensatz, "akek_key_fili"),
                akek_datum_von = _ErmittleWert<DateTime?>(datensatz, "akek_datum_von"),
                akek_datum_bis = _ErmittleWert<DateTime?>(datensatz, "akek_datum_bis"),
                akek_beig = _ErmittleWert<string>(datensatz, "akek_beig"),
                akek_warengrp = _ErmittleWert<string>(datensatz, "akek_warengrp"),
                akek_key_sais = _ErmittleWert<short?>(datensatz, "akek_key_sais"),
                akek_deldat = _ErmittleWert<DateTime?>(datensatz, "akek_deldat")
            };
        }

        protected override void _PruefeSchluesselFelder(Akek element)
        {
            // Any save or delete path through this mapper fails here.
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Akek element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Akek element)
        {
            throw new NotSupportedException();
        }
    }
}
