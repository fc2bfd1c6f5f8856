/*
 * Maps the lief rows of one Mandant into Lief objects for reading only. The key check and both
 * parameter builders throw NotSupportedException, so nothing is written through this mapper.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class LiefMapper : DatenMapper<Lief>, ILiefMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Returns all lief rows of the Mandant without further filtering.
            _SqlSelectAlle = "SELECT * FROM dbo.lief WHERE lief_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Lief element)
        {
            throw new NotSupportedException();
        }

        public override Lief ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Copies six columns. lief_edi_abrufart is read as byte? and lief_key_mkto_versand as
            // int?, so both can be empty; the latter is a key value of the kind
            // MktoMapper.HoleEinen accepts.
            return new Lief
            {
                lief_mandant = _ErmittleWert<byte>(datensatz, "lief_mandant"),
                lief_key_lief = _ErmittleWert<int>(datensatz, "lief_key_lief"),
                lief_ilnummer = _ErmittleWert<string>(datensatz, "lief_ilnummer"),
                lief_kurz = _ErmittleWert<string>(datensatz, "lief_kurz"),
                lief_edi_abrufart = _ErmittleWert<byte?>(datensatz, "lief_edi_abrufart"),
                lief_key_mkto_versand = _ErmittleWert<int?>(datensatz, "lief_key_mkto_versand"),
                Status = ElementStatus.Original
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Lief element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Lief element)
        {
            throw new NotSupportedException();
        }
    }
}
