/*
 * Copies the EAN and the action of a line segment onto the current position and marks "ordp_ean"
 * as the last filled field in the shared _EdifactDaten.Tabellenfeld. Both values are checked
 * first, but the checks only write log entries, so an odd EAN or action is still stored.
 */
using ElvoNex;

namespace ElvoNex.Implementationen.Edifact.Import
{
    /// <summary>
    /// Zimmert aus dem Lin-Segment die Orders-Response zusammen.
    /// </summary>
    public class LinWandler : OrdRspSegmentWandlerBasis
    {
        private string _Ean;
        private string _Aktion;
        /// <summary>
        /// The EAN exactly as read. _PruefeEan falls back to it and also checks its length.
        /// </summary>
        private string _OriginalEan;
        #region Liese-Methode

        /// <summary>
        /// Liest die benoetigten Werte aus dem Segment.
        /// </summary>
        protected override void _LiesDieWerteAusDemSegment()
        {
            _LiesDieBenoetigtenWerteAusDemSegment();
            _SpeichereEanUndAktionInDerOrdRsp();
        }

        /// <summary>
        /// Prüft das Segment und liest die benoetigten Elemente.
        /// </summary>
        private void _LiesDieBenoetigtenWerteAusDemSegment()
        {
            _OriginalEan        = _Segment.ErmittleWert(_SegmentPositionen.LinEan.Gruppe,
                                                         _SegmentPositionen.LinEan.Element);
            _Ean = _OriginalEan;

            _Aktion             = _Segment.ErmittleWert(_SegmentPositionen.LinAktion.Gruppe,
                                                         _SegmentPositionen.LinAktion.Element);
        }
        #endregion

        /// <summary>
        /// Trägt Ean und Aktion in der Position ein.
        /// </summary>
        private void _SpeichereEanUndAktionInDerOrdRsp()
        {
            _PruefeEan();
            _PruefeAktion();

            _Position.ordp_ean              = _Ean;
            _Position.ordp_aktion           = _Aktion;
            _EdifactDaten.Tabellenfeld      = "ordp_ean";
        }

        /// <summary>
        /// Prüft die Ean
        /// </summary>
        private void _PruefeEan()
        {
            if (string.IsNullOrEmpty(_Ean))
            {
                _Ean = _OriginalEan;
            }
            if(string.IsNullOrEmpty(_Ean))
            {
                // An empty EAN is replaced by an underscore placeholder so the position never gets
                // an empty ordp_ean; the error is logged together with the segment.
                _Ean = "_____________";
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, "Ean im Lin-Segment fehlerhaft : " + _Segment, "XXX", "OrdrspImport");
            }
            // A short EAN is only logged, not rejected: for example, "1234567890" (10 characters)
            // is stored as it is, with an error entry.
            if(_Ean.Length < 11 && _OriginalEan.Length < 11)
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Error, "Ean im Lin-Segment ist zu kurz: " + _Segment, "XXX", "OrdrspImport");
            }
        }

        /// <summary>
        /// Prüft die Aktion.
        /// </summary>
        private void _PruefeAktion()
        {
            // An action rejected by Aktionen.IstGueltig is still written to ordp_aktion after the
            // warning.
            if(Aktionen.IstGueltig(_Aktion) == false)
            {
                LogSchreiber.SchreibeLogEintrag(LogLevel.Warning, "LinWandler: Ungültige Aktion für ordp: " + _Aktion + ", " + _Segment, "XXX", "OrdrspImport");
            }
        }
    }
}
