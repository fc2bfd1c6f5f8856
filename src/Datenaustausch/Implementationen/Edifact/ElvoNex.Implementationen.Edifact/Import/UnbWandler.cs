using ElvoNex;
using ElvoNex.Tools;

namespace ElvoNex.Implementationen.Edifact.Import
{
    /// <summary>
    /// Zimmert aus dem Unb-Segment die Orders-Response zusammen.
    /// </summary>
    public class UnbWandler : OrdRspSegmentWandlerBasis
    {
        #region Liese-Methode

        /// <summary>
        /// Liest die benoetigten Werte aus dem Segment.
        /// </summary>
        protected override void _LiesDieWerteAusDemSegment()
        {
            // UNB always writes the header, whatever KopfWirdGewandelt says.
            _BestimmeDenErsteller();
            _BestimmeDenEmpfaenger();
            _BestimmeDasErstelldatum();
        }

        /// <summary>
        /// Holt den Ersteller aus dem Nachrichtenkopf.
        /// </summary>
        private void _BestimmeDenErsteller()
        {
            _Kopf.ordk_ersteller    = _Segment.ErmittleWert(_SegmentPositionen.UnbErsteller.Gruppe,
                                                            _SegmentPositionen.UnbErsteller.Element);
        }

        /// <summary>
        /// Holt den Empfänger aus dem Nachrichtenkopf.
        /// </summary>
        private void _BestimmeDenEmpfaenger()
        {
            _Kopf.ordk_empfaenger    = _Segment.ErmittleWert(_SegmentPositionen.UnbEmpfaenger.Gruppe,
                                                            _SegmentPositionen.UnbEmpfaenger.Element);
        }

        /// <summary>
        /// Holt das Erstelldatum aus dem Nachrichtenkopf.
        /// </summary>
        private void _BestimmeDasErstelldatum()
        {
            string _SDatum  = _Segment.ErmittleWert(_SegmentPositionen.UnbErstellDatum.Gruppe,
                                                    _SegmentPositionen.UnbErstellDatum.Element);
            string _SZeit   = _Segment.ErmittleWert(_SegmentPositionen.UnbErstellZeit.Gruppe,
                                                    _SegmentPositionen.UnbErstellZeit.Element);
            // Date and time are passed separately. There is no try/catch here, so any exception
            // from Konvertiere ends the conversion of this segment, unlike DtmWandler, which falls
            // back to the current time.
            _Kopf.ordk_erstelldatum     = Datumskonvertierung.Konvertiere(_SDatum, _SZeit);
            // ordk_erstelldatum is recorded as the field this segment wrote last.
            _EdifactDaten.Tabellenfeld  = "ordk_erstelldatum";
        }
        #endregion
    }
}
