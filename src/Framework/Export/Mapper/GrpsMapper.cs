/*
 * Maps the grps rows of one Mandant into Grps objects for reading only. The key check, save and
 * delete all throw NotSupportedException.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class GrpsMapper : DatenMapper<Grps>, IGrpsMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Only the Mandant filters the rows returned.
            _SqlSelectAlle = "SELECT * FROM dbo.grps WHERE grps_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Grps element)
        {
            throw new NotSupportedException();
        }

        public override Grps ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Only grps_groesse is taken from each record, so the other members stay at their
            // defaults.
            return new Grps
            {
                grps_groesse = _ErmittleWert<string>(datensatz, "grps_groesse"),
                Status = ElementStatus.Original
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Grps element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Grps element)
        {
            throw new NotSupportedException();
        }
    }
}
