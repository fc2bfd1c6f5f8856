/*
 * Reads a price qualifier and an amount from a price segment and stores the amount on the current
 * position as net purchase, gross purchase or target sales price. The field name is left in the
 * shared _EdifactDaten.Tabellenfeld. CuxWandler reads it there to pick the currency field for a
 * following currency segment.
 */
using System;
using System.IO;
using ElvoNex;

namespace ElvoNex.Implementationen.Edifact.Import
{
    /// <summary>
    /// Zimmert aus dem Pri-Segment die Orders-Response zusammen.
    /// </summary>
    public class PriWandler : OrdRspSegmentWandlerBasis
    {
        #region Attribute

        private string _PreisTyp;
        private decimal _Preis;

        #endregion

        /// <summary>
        /// Liest die benoetigten Werte aus dem Segment.
        /// </summary>
        protected override void _LiesDieWerteAusDemSegment()
        {
            _LiesDieBenoetigtenWerteAusDemSegment();
            _SpeichereDenPreisInDerOrdRsp();
        }

        /// <summary>
        /// Prüft das Segment und liest die benoetigten Elemente.
        /// </summary>
        private void _LiesDieBenoetigtenWerteAusDemSegment()
        {
            _PreisTyp   = _Segment.ErmittleWert(_SegmentPositionen.PriPreisTyp.Gruppe,
                                                _SegmentPositionen.PriPreisTyp.Element);
            // A new NumberFormatInfo uses "." as the decimal separator whatever the machine
            // culture, so "12.50" becomes 12.50m; a non-numeric string such as "abc" throws
            // FormatException.
            _Preis      = Convert.ToDecimal(_Segment.ErmittleWert(_SegmentPositionen.PriPreis.Gruppe,
                                                                  _SegmentPositionen.PriPreis.Element),
                                            new System.Globalization.NumberFormatInfo());
        }

        /// <summary>
        /// Trägt den Preis in der Position ein.
        /// </summary>
        private void _SpeichereDenPreisInDerOrdRsp()
        {
            // Zero is accepted; any negative price aborts the segment with an exception before a
            // field is written.
            if (_Preis < 0.00m)
            {
                throw new InvalidDataException("Ungültiger Preis im Pri-Segment : " + _Preis);
            }

            switch(_PreisTyp)
            {
                case "AAA":
                    _Position.ordp_ek_netto     = _Preis;
                    _EdifactDaten.Tabellenfeld  = "ordp_ek_netto";
                    break;
                case "AAB":
                    _Position.ordp_ek_brutto    = _Preis;
                    _EdifactDaten.Tabellenfeld  = "ordp_ek_brutto";
                    break;
                case "AAE":
                    _Position.ordp_vk_soll      = _Preis;
                    _EdifactDaten.Tabellenfeld  = "ordp_vk_soll";
                    break;
                default:
                    // An unknown qualifier only logs a warning. The price is dropped and
                    // Tabellenfeld keeps its previous value.
                    InvalidDataException ex = new InvalidDataException("Unbekannter Preis im Pri-Segment : "
                                                             + _PreisTyp);
                    LogSchreiber.SchreibeException(LogLevel.Warning, ex, _EdifactDaten.ServerParameter.UserId, "IPOS");
                    break;
            }
        }
    }
}
