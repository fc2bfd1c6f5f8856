using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class SchluesselGenerator : ISchluesselGenerator
    {
        private readonly string _Tabelle;
        private Abfragen _Abfragen = new Abfragen();

        public SchluesselGenerator(string tabelle)
        {
            _Tabelle = tabelle;
        }

        public void InitialisiereSchluesselGenerator(IDbZugriff dbZugriff)
        {
            _Abfragen = new Abfragen(dbZugriff);
        }

        public int HoleSchluesselFuer(ServerParameter serverParameter)
        {
            var sql = string.Format("SELECT MAX({0}_key_{0}) FROM dbo.{0} WHERE {0}_mandant = @Mandant", _Tabelle);
            var parameter = new[] { _Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant) };
            var hoechsterSchluessel = _Abfragen.ErmittleWertAusStatement(serverParameter, sql, parameter, CommandType.Text);
            return Convert.IsDBNull(hoechsterSchluessel) ? 1 : Convert.ToInt32(hoechsterSchluessel) + 1;
        }
    }
}
