/*
 * Read-only mapper for lein rows of the current Mandant. It selects all rows filtered by @Mandant
 * and builds Lein objects marked as Original. The key check and the parameter lists for saving and
 * deleting throw NotSupportedException.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class LeinMapper : DatenMapper<Lein>, ILeinMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.lein WHERE lein_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Lein element)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each column is read by name, and lein_auftragssplitting is read as a non-nullable bool.
        /// </summary>
        public override Lein ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Lein
            {
                lein_mandant = _ErmittleWert<byte>(datensatz, "lein_mandant"),
                lein_key_lief = _ErmittleWert<int>(datensatz, "lein_key_lief"),
                lein_auftragssplitting = _ErmittleWert<bool>(datensatz, "lein_auftragssplitting"),
                Status = ElementStatus.Original
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Lein element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Lein element)
        {
            throw new NotSupportedException();
        }
    }
}
