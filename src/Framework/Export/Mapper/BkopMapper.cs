/*
 * Reads the bkop rows of one Mandant into Bkop objects and writes EDI file details back through a
 * dedicated UPDATE. The generic save and delete paths are not supported, because the key check and
 * both parameter builders throw NotSupportedException. AktualisiereEdiDateiInfos is therefore the
 * only way this mapper changes data, and it touches only the two EDI columns.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class BkopMapper : DatenMapper<Bkop>, IBkopMapper
    {
        /// <summary>
        /// Set in _DefiniereZusaetzlicheSqlStatements and null before that override has run.
        /// </summary>
        private string _SqlUpdateEdiDateiInfos;

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.bkop WHERE bkop_mandant = @Mandant";
        }

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Overwrites bkop_edi_datei and bkop_edi_auftragsnr on every row matching both Mandant
            // and BestNr; if no row matches, nothing changes.
            _SqlUpdateEdiDateiInfos = @"
UPDATE dbo.bkop
   SET bkop_edi_datei = @Datei,
       bkop_edi_auftragsnr = @AuftragsNr
 WHERE bkop_mandant = @Mandant
   AND bkop_bestnr = @BestNr";
        }

        public void AktualisiereEdiDateiInfos(ServerParameter parameter, int bestNr, string dateiName, string auftragsNr)
        {
            // The server parameter is checked before parameter.Mandant is read for @Mandant.
            _PruefeServerParameter(parameter);
            _Initialisiere();
            // The statement runs as plain text, and the four parameter names must match the
            // placeholders in _SqlUpdateEdiDateiInfos.
            Abfragen.FuehreStatementAus(parameter, _SqlUpdateEdiDateiInfos, new[]
            {
                Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant),
                Abfragen.ErzeugeParameter("@BestNr", bestNr),
                Abfragen.ErzeugeParameter("@Datei", dateiName),
                Abfragen.ErzeugeParameter("@AuftragsNr", auftragsNr)
            }, CommandType.Text);
        }

        protected override void _PruefeSchluesselFelder(Bkop element)
        {
            throw new NotSupportedException();
        }

        public override Bkop ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Column names are passed exactly as written, including the capitals in
            // bkop_Auftragsnr and bkop_key_fili_Lieferort; bkop_datum is read as DateTime? so the
            // member can hold no date.
            return new Bkop
            {
                bkop_mandant = _ErmittleWert<byte>(datensatz, "bkop_mandant"),
                bkop_bestnr = _ErmittleWert<int>(datensatz, "bkop_bestnr"),
                bkop_auftragsnr = _ErmittleWert<string>(datensatz, "bkop_Auftragsnr"),
                bkop_key_lief = _ErmittleWert<int>(datensatz, "bkop_key_lief"),
                bkop_key_fili_lieferort = _ErmittleWert<int>(datensatz, "bkop_key_fili_Lieferort"),
                bkop_auftrag_lief = _ErmittleWert<string>(datensatz, "bkop_auftrag_lief"),
                bkop_datum = _ErmittleWert<DateTime?>(datensatz, "bkop_datum"),
                Status = ElementStatus.Original
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Bkop element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Bkop element)
        {
            throw new NotSupportedException();
        }
    }
}
