/*
 * Fetches mwst_proz from dbo.mwst by Mandant and type with one parameterised scalar query and
 * returns it with both keys in a Mwst; the Abfragen instance is passed in by the caller or created
 * by the parameterless constructor.
 */
using System.Data;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class MwstImplementation : IMwstService
    {
        private const string _SqlSelectMwstProz =
@"SELECT mwst_proz FROM dbo.mwst WHERE mwst_mandant = @Mandant AND mwst_mwkz_typ = @MwkzTyp";

        private readonly Abfragen _Abfragen;

        public MwstImplementation() : this(new Abfragen())
        {
        }

        public MwstImplementation(Abfragen abfragen)
        {
            _Abfragen = abfragen;
        }

        public Mwst HoleFuerMandantUndMwkzTyp(ServerParameter serverParameter, byte mwkzTyp)
        {
            var parameter = new[]
            {
                _Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant),
                _Abfragen.ErzeugeParameter("@MwkzTyp", mwkzTyp)
            };
            var wert = _Abfragen.ErmittleWertAusStatement(serverParameter, _SqlSelectMwstProz, parameter, CommandType.Text);
            // A null or DBNull result, or one of any type other than decimal, leaves mwst_proz
            // null; the two key fields are set anyway.
            return new Mwst { mwst_mandant = serverParameter.Mandant, mwst_mwkz_typ = mwkzTyp, mwst_proz = wert as decimal? };
        }
    }
}
