using System.IO;
using ElvoNex;

namespace ElvoNex.Implementationen.Edifact.Import
{
    /// <summary>
    /// Zimmert aus dem Cux-Segment die Orders-Response zusammen.
    /// </summary>
    public class CuxWandler : OrdRspSegmentWandlerBasis
    {
        private string _Waehrung;

        #region Liese-Methode

        /// <summary>
        /// Liest die benoetigten Werte aus dem Segment.
        /// </summary>
        protected override void _LiesDieWerteAusDemSegment()
        {
            _LiesDieBenoetigtenWerteAusDemSegment();
            // The currency has to be read before it is stored; the store step uses _Waehrung.
            _SpeichereDieWaehrungInDerOrdRsp();
        }

        /// <summary>
        /// Prüft das Segment und liest die benoetigten Elemente.
        /// </summary>
        private void _LiesDieBenoetigtenWerteAusDemSegment()
        {
            _Waehrung             = _Segment.ErmittleWert(_SegmentPositionen.CuxWaehrung.Gruppe,
                                                          _SegmentPositionen.CuxWaehrung.Element);
        }
        #endregion

        /// <summary>
        /// Trägt die Waehrung in der OrdRsp ein.
        /// </summary>
        private void _SpeichereDieWaehrungInDerOrdRsp()
        {
            // The flag decides whether this segment belongs to the header or to the current
            // position.
            if(_EdifactDaten.KopfWirdGewandelt == true)
            {
                _TragDieWaehrungImKopfEin();
            }
            else
            {
                _TragDieWaehrungInDerPositionEin();
            }
        }

        /// <summary>
        /// Trägt die Waehrung im OrdrSp-Kopf ein.
        /// </summary>
        private void _TragDieWaehrungImKopfEin()
        {
            // The header currency is kept in _EdifactDaten, not in _Kopf, and Tabellenfeld is left
            // unchanged.
            _EdifactDaten.Waehrung = _Waehrung;

        }


        /// <summary>
        /// Trägt die Waehrung in der Position ein.
        /// </summary>
        private void _TragDieWaehrungInDerPositionEin()
        {
            // Tabellenfeld holds the field written by the previous segment, so a position currency
            // is attached to the price just before it. Net or gross purchase price goes to
            // ordp_ek_waer, sales price to ordp_vk_waer. Any other previous field throws. This
            // includes a second CUX, because this method has already moved Tabellenfeld to a
            // currency field.
            switch(_EdifactDaten.Tabellenfeld)
            {
                case "ordp_ek_netto":
                case "ordp_ek_brutto":
                    _Position.ordp_ek_waer      = _Waehrung;
                    _EdifactDaten.Tabellenfeld  = "ordp_ek_waer";
                    break;
                case "ordp_vk_soll":
                    _Position.ordp_vk_waer      = _Waehrung;
                    _EdifactDaten.Tabellenfeld  = "ordp_vk_waer";
                    break;
                default:
                    throw new InvalidDataException("Währung im Cux-Segment kann nicht zugeordnet werden : "
                                                    + _Waehrung);
            }
        }
    }
}
