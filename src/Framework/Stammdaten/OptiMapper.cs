/*
 * Read-only mapper for opti rows: it loads every row of the caller's mandant as an Opti object,
 * while key check, save and delete throw NotSupportedException.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class OptiMapper : DatenMapper<Opti>, IOptiMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Only @Mandant filters the rows; all columns are fetched, though just three are
            // mapped.
            _SqlSelectAlle = "SELECT * FROM dbo.opti WHERE opti_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Opti element)
        {
            throw new NotSupportedException();
        }

        public override Opti ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Loaded objects are marked ElementStatus.Original, unlike the Neu status of objects
            // built by OrdRspWandlerBasis.
            return new Opti
            {
                opti_mandant = _ErmittleWert<byte>(datensatz, "opti_mandant"),
                opti_option = _ErmittleWert<int>(datensatz, "opti_option"),
                opti_wert = _ErmittleWert<string>(datensatz, "opti_wert"),
                Status = ElementStatus.Original
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Opti element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Opti element)
        {
            throw new NotSupportedException();
        }
    }
}
