/*
 * Maps the fili rows of one Mandant into Fili objects for reading only. The key check and both
 * parameter builders throw NotSupportedException.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class FiliMapper : DatenMapper<Fili>, IFiliMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Returns every fili row of the Mandant without further filtering.
            _SqlSelectAlle = "SELECT * FROM dbo.fili WHERE fili_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Fili element)
        {
            throw new NotSupportedException();
        }

        public override Fili ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Copies five columns; fili_key_fili and fili_fili are separate integer columns and
            // are read independently.
            return new Fili
            {
                fili_mandant = _ErmittleWert<byte>(datensatz, "fili_mandant"),
                fili_key_fili = _ErmittleWert<int>(datensatz, "fili_key_fili"),
                fili_fili = _ErmittleWert<int>(datensatz, "fili_fili"),
                fili_ilnummer = _ErmittleWert<string>(datensatz, "fili_ilnummer"),
                fili_kurz = _ErmittleWert<string>(datensatz, "fili_kurz"),
                Status = ElementStatus.Original
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Fili element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Fili element)
        {
            throw new NotSupportedException();
        }
    }
}
