/*
 * Reads the bpag rows of one Mandant into Bpag objects and sets the EDI file name on the rows of a
 * given BestNr. The generic key check, save and delete all throw NotSupportedException, so
 * AktualisiereEdiDateiInfos is the only write, and it changes only bpag_edi_datei.
 */
using System;
using System.Data;
using GlobaleDefinitionen;

namespace ElvoNex.Datenzugriff
{
    public class BpagMapper : DatenMapper<Bpag>, IBpagMapper
    {
        /// <summary>
        /// Set in _DefiniereZusaetzlicheSqlStatements and null before that override has run.
        /// </summary>
        private string _SqlUpdateEdiDateiInfos;

        protected override void _DefiniereGenerierteSqlStatements()
        {
            _SqlSelectAlle = "SELECT * FROM dbo.bpag WHERE bpag_mandant = @Mandant";
        }

        protected override void _DefiniereZusaetzlicheSqlStatements()
        {
            // Matches on Mandant and BestNr only, so every bpag row of that BestNr receives the
            // same file name.
            _SqlUpdateEdiDateiInfos = @"
UPDATE dbo.bpag
   SET bpag_edi_datei = @Datei
 WHERE bpag_mandant = @Mandant
   AND bpag_bestnr = @BestNr";
        }

        public void AktualisiereEdiDateiInfos(ServerParameter parameter, int bestNr, string dateiName)
        {
            // The server parameter is checked before its Mandant is used as @Mandant.
            _PruefeServerParameter(parameter);
            _Initialisiere();
            Abfragen.FuehreStatementAus(parameter, _SqlUpdateEdiDateiInfos, new[]
            {
                Abfragen.ErzeugeParameter("@Mandant", parameter.Mandant),
                Abfragen.ErzeugeParameter("@BestNr", bestNr),
                Abfragen.ErzeugeParameter("@Datei", dateiName)
            }, CommandType.Text);
        }

        protected override void _PruefeSchluesselFelder(Bpag element)
        {
            throw new NotSupportedException();
        }

        public override Bpag ErzeugeDatenObjektAus(IDataRecord datensatz)
        {
            // Eleven columns are copied. bpag_liefzeit is read as a non-nullable DateTime, while
            // bpag_eing_menge is read as int? and can therefore hold no value.
            return new Bpag
            {
                bpag_mandant = _ErmittleWert<byte>(datensatz, "bpag_mandant"),
                bpag_bestnr = _ErmittleWert<int>(datensatz, "bpag_bestnr"),
                bpag_lfd_nr = _ErmittleWert<short>(datensatz, "bpag_lfd_nr"),
                bpag_key_agru = _ErmittleWert<int>(datensatz, "bpag_key_agru"),
                bpag_key_aaus = _ErmittleWert<byte>(datensatz, "bpag_key_aaus"),
                bpag_pos_ref = _ErmittleWert<byte>(datensatz, "bpag_pos_ref"),
                bpag_key_fili = _ErmittleWert<int>(datensatz, "bpag_key_fili"),
                bpag_menge = _ErmittleWert<int>(datensatz, "bpag_menge"),
                bpag_liefzeit = _ErmittleWert<DateTime>(datensatz, "bpag_liefzeit"),
                bpag_ek = _ErmittleWert<decimal>(datensatz, "bpag_ek"),
                bpag_eing_menge = _ErmittleWert<int?>(datensatz, "bpag_eing_menge"),
                Status = ElementStatus.Original
            };
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerSpeicherung(Bpag element)
        {
            throw new NotSupportedException();
        }

        protected override IDataParameter[] _ErstelleParameterListeFuerLoeschung(Bpag element)
        {
            throw new NotSupportedException();
        }
    }
}
