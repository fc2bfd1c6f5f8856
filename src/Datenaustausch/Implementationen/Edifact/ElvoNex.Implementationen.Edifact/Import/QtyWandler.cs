using System.IO;
using ElvoNex;

namespace ElvoNex.Implementationen.Edifact.Import
{
    /// <summary>
    /// Zimmert aus dem Qty-Segment die Orders-Response zusammen.
    /// </summary>
    public class QtyWandler : OrdRspSegmentWandlerBasis
    {
        private int _Menge;
        private bool _MengeIstGanzzahl;
        private int _Typ;

        #region Liese-Methode

        /// <summary>
        /// Liest die benoetigten Werte aus dem Segment.
        /// </summary>
        protected override void _LiesDieWerteAusDemSegment()
        {
            _LiesDieBenoetigtenWerteAusDemSegment();
            _SpeichereDieMengeInDerOrdRsp();
        }

        /// <summary>
        /// Prüft das Segment und liest die benoetigten Elemente.
        /// </summary>
        private void _LiesDieBenoetigtenWerteAusDemSegment()
        {
            string _SMenge  = _Segment.ErmittleWert(_SegmentPositionen.QtyMenge.Gruppe,
                                                    _SegmentPositionen.QtyMenge.Element);
            // Non-integer text such as "2.5" or an empty value fails here, leaves _Menge at 0 and
            // marks the value as invalid.
            _MengeIstGanzzahl = int.TryParse(_SMenge, out _Menge);

            string _STyp    = _Segment.ErmittleWert(_SegmentPositionen.QtyTyp.Gruppe,
                                                    _SegmentPositionen.QtyTyp.Element);
            // A type that does not parse becomes 0 and is ignored below.
            int.TryParse(_STyp, out _Typ);
        }
        #endregion

        /// <summary>
        /// Trägt die Menge in der Position ein.
        /// </summary>
        private void _SpeichereDieMengeInDerOrdRsp()
        {
            // Only type 21 is stored. Other types return before validation, so their quantities
            // never throw and Tabellenfeld stays unchanged.
            if(_Typ != 21)
            {
                return;
            }
            // Zero is accepted. Negative or non-integer quantities of type 21 throw.
            if (_Menge < 0 || !_MengeIstGanzzahl)
            {
                throw new InvalidDataException("Menge im Qty-Segment fehlerhaft : " + _Segment);
            }

            _Position.ordp_menge        = _Menge;
            _EdifactDaten.Tabellenfeld  = "ordp_menge";
        }
    }
}
