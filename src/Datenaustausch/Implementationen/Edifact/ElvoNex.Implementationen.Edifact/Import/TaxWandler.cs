using System;
using ElvoNex;

namespace ElvoNex.Implementationen.Edifact.Import
{
    /// <summary>
    /// Zimmert aus dem Tax-Segment die Orders-Response zusammen.
    /// </summary>
    public class TaxWandler : OrdRspSegmentWandlerBasis
    {
        private decimal _MwStProzent;
        #region Liese-Methode

        /// <summary>
        /// Liest die benoetigten Werte aus dem Segment.
        /// </summary>
        protected override void _LiesDieWerteAusDemSegment()
        {
            _LiesDieBenoetigtenWerteAusDemSegment();
            _SpeichereDieMwStProzentInDerOrdRsp();
        }

        /// <summary>
        /// Prüft das Segment und liest die benoetigten Elemente.
        /// </summary>
        private void _LiesDieBenoetigtenWerteAusDemSegment()
        {
            // Parsed with invariant rules as in PriWandler: "19.00" gives 19.00m, and non-numeric
            // text throws a FormatException. There is no range check.
            _MwStProzent      = Convert.ToDecimal(_Segment.ErmittleWert(_SegmentPositionen.TaxMwStProzent.Gruppe,
                                                           _SegmentPositionen.TaxMwStProzent.Element),
                                     new System.Globalization.NumberFormatInfo());
        }
        #endregion

        /// <summary>
        /// Trägt die Mehrwertsteuer in der OrdRsp ein.
        /// </summary>
        private void _SpeichereDieMwStProzentInDerOrdRsp()
        {
            // The flag decides whether the rate belongs to the header or to the current position.
            if(_EdifactDaten.KopfWirdGewandelt == true)
            {
                _TragDieMwStProzentImKopfEin();
            }
            else
            {
                _TragDieMwStProzentInDerPositionEin();
            }
        }

        /// <summary>
        /// Trägt die Mehrwertsteuer für den Kopf ein.
        /// </summary>
        private void _TragDieMwStProzentImKopfEin()
        {
            // The header rate is kept in _EdifactDaten, and Tabellenfeld is not changed.
            _EdifactDaten.MwStProzent     = _MwStProzent;
        }

        /// <summary>
        /// Trägt die Mehrwertsteuer in der Position ein.
        /// </summary>
        private void _TragDieMwStProzentInDerPositionEin()
        {
            _Position.ordp_mwst_proz    = _MwStProzent;
            _EdifactDaten.Tabellenfeld  = "ordp_mwst_proz";
        }
    }
}
