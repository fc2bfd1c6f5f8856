/*
 * Read-only mapper for aean. It defines only the select-all statement, restricted by the @Mandant
 * parameter, and builds Aean objects marked as Original from data records. The key check and the
 * parameter lists for saving and deleting throw NotSupportedException, so writing through this
 * mapper fails.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class AeanMapper : DatenMapper<Aean>, IAeanMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.aean WHERE aean_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Aean element)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Each column is read by name into the target type. aean_key_lief is read as int?, so a
        /// database null stays null in the object.
        /// </summary>
        public override Aean ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            return new Aean
            {
                aean_mandant = _ErmittleWert<byte>(datensatz, "aean_mandant"),
                aean_ean13 = _ErmittleWert<string>(datensatz, "aean_ean13"),
                aean_key_lief = _ErmittleWert<int?>(datensatz, "aean_key_lief"),
                aean_key_agru = _ErmittleWert<int>(datensatz, "aean_key_agru"),
                aean_key_aaus = _ErmittleWert<byte>(datensatz, "aean_key_aaus"),
                aean_pos_ref = _ErmittleWert<byte>(datensatz, "aean_pos_ref"),
                Status = ElementStatus.Original
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Aean element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Aean element)
        {
            throw new NotSupportedException();
        }
    }
}
