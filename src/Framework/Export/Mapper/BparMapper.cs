/*
 * Reads the bpar rows of one Mandant into Bpar objects and sets the EDI file name on the rows of a
 * given BestNr. The key check and both parameter builders throw NotSupportedException, so the
 * dedicated UPDATE is the only write path.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class BparMapper : DatenMapper<Bpar>, IBparMapper
    {
        /// <summary>
        /// Set in _DefiniereZusaetzlicheSqlStatements and null before that override has run.
        /// </summary>
        private string _SqlUpdateEdiDateiInfos;

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.bpar WHERE bpar_mandant = @Mandant";
        }

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Changes only bpar_edi_datei, on all rows matching Mandant and BestNr.
            _SqlUpdateEdiDateiInfos = @"
UPDATE dbo.bpar
   SET bpar_edi_datei = @Datei
 WHERE bpar_mandant = @Mandant
   AND bpar_bestnr = @BestNr";
        }

        public void AktualisiereEdiDateiInfos(ServerParameter parameter, int bestNr, string dateiName)
        {
            // The server parameter is checked before its Mandant is read for @Mandant.
            _PruefeServerParameter(parameter);
            _Initialisiere();
            Abfragen.FuehreStatementAus(parameter, _SqlUpdateEdiDateiInfos, new[]
            {
                Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant),
                Abfragen.ErzeugeParameter("@BestNr", bestNr),
                Abfragen.ErzeugeParameter("@Datei", dateiName)
            }, CommandType.Text);
        }

        protected override void _PruefeSchluesselFelder(Bpar element)
        {
            throw new NotSupportedException();
        }

        public override Bpar ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Copies the four columns mandant, bestnr, waer and kurs, with bpar_kurs read as
            // decimal.
            return new Bpar
            {
                bpar_mandant = _ErmittleWert<byte>(datensatz, "bpar_mandant"),
                bpar_bestnr = _ErmittleWert<int>(datensatz, "bpar_bestnr"),
                bpar_waer = _ErmittleWert<string>(datensatz, "bpar_waer"),
                bpar_kurs = _ErmittleWert<decimal>(datensatz, "bpar_kurs"),
                Status = ElementStatus.Original
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Bpar element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Bpar element)
        {
            throw new NotSupportedException();
        }
    }
}
