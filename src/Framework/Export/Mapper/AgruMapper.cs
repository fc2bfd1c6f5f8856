/*
 * Maps the agru rows of one Mandant into Agru objects for reading only, because the key check and
 * both parameter builders throw NotSupportedException.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class AgruMapper : DatenMapper<Agru>, IAgruMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // @Mandant is the only filter, so the query returns every agru row of that Mandant.
            _SqlSelectAlle = "SELECT * FROM dbo.agru WHERE agru_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Agru element)
        {
            throw new NotSupportedException();
        }

        public override Agru ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Only agru_anr is copied from the record, so all other Agru members keep their
            // defaults.
            return new Agru
            {
                agru_anr = _ErmittleWert<string>(datensatz, "agru_anr"),
                Status = ElementStatus.Original
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Agru element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Agru element)
        {
            throw new NotSupportedException();
        }
    }
}
