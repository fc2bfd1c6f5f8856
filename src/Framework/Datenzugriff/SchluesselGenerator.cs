/*
 * Hands out the next integer key for a table by reading the highest stored key for the mandant and
 * comparing it with the last key this instance returned.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class SchluesselGenerator : ISchluesselGenerator
    {
        private readonly string _Tabelle;
        private Abfragen _Abfragen = new Abfragen();
        private int _LetzterSchluessel;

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
            // The table name fills in both the table and its column names: for "abc" it reads
            // MAX(abc_key_abc) FROM dbo.abc WHERE abc_mandant = @Mandant.
            var sql = string.Format("SELECT MAX({0}_key_{0}) FROM dbo.{0} WHERE {0}_mandant = @Mandant", _Tabelle);
            var parameter = new[] { _Abfragen.ErzeugeParameter("@Mandant", serverParameter.Mandant) };
            var hoechsterSchluessel = _Abfragen.ErmittleWertAusStatement(serverParameter, sql, parameter, CommandType.Text);
            // keys handed out but not yet saved count too: a run may draw several before it saves any
            _LetzterSchluessel = Math.Max(_LetzterSchluessel + 1, Convert.IsDBNull(hoechsterSchluessel) ? 1 : Convert.ToInt32(hoechsterSchluessel) + 1);
            // Example: with a stored maximum of 7 and no earlier call, it returns 8; a second call
            // before saving reads 7 again and returns max(9, 8) = 9; an empty table (DBNull)
            // starts at 1.
            return _LetzterSchluessel;
        }
    }
}
