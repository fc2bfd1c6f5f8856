/*
 * Maps the mans rows of one Mandant into Mans objects for reading only. The key check and both
 * parameter builders throw NotSupportedException.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class MansMapper : DatenMapper<Mans>, IMansMapper
    {
        protected override void _DefiniereGenerierteSqlStatements()
        {
            // Returns every mans row stored for the Mandant.
            _SqlSelectAlle = "SELECT * FROM dbo.mans WHERE mans_mandant = @Mandant";
        }

        protected override void _PruefeSchluesselFelder(Mans element)
        {
            throw new NotSupportedException();
        }

        public override Mans ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Copies only mans_mandant, mans_ilnummer and mans_hauswaer, so any other members keep
            // their defaults.
            return new Mans
            {
                mans_mandant = _ErmittleWert<byte>(datensatz, "mans_mandant"),
                mans_ilnummer = _ErmittleWert<string>(datensatz, "mans_ilnummer"),
                mans_hauswaer = _ErmittleWert<string>(datensatz, "mans_hauswaer"),
                Status = ElementStatus.Original
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Mans element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Mans element)
        {
            throw new NotSupportedException();
        }
    }
}
