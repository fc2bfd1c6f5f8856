/*
 * Reads the segment count from a UNT segment and stores it in _EdifactDaten, rejecting negative
 * counts.
 */
using System.IO;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public class UntWandler : OrdRspSegmentWandlerBasis 
    {
        private int _AnzahlSegmente;

        protected override void _LiesDieWerteAusDemSegment()
        {
            _LiesDieAnzahlDerSegmenteAusDemSegmentAus();
            _SpeichereDieAnzahlDerSegmenteInDerOrdRsp();
        }

        private void _LiesDieAnzahlDerSegmenteAusDemSegmentAus()
        {           
            var anzahlSegmente = _Segment.ErmittleWert(_SegmentPositionen.UntAnzahlSegmente.Gruppe, _SegmentPositionen.UntAnzahlSegmente.Element);
            // TryParse sets _AnzahlSegmente to 0 when the value is missing or not a number, so
            // such input is stored as 0 and does not throw.
            int.TryParse(anzahlSegmente, out _AnzahlSegmente);            
        }

        private void _SpeichereDieAnzahlDerSegmenteInDerOrdRsp()
        {
            // Only a negative parsed count such as "-5" gets here; AnzahlSegmente is set to -1
            // before the exception is thrown.
            if (_AnzahlSegmente < 0)
            {
                _EdifactDaten.AnzahlSegmente = -1;
                throw new InvalidDataException("SegmentAnzahl im Unt-Segment ist fehlerhaft : " + _AnzahlSegmente);
            }           
            _EdifactDaten.AnzahlSegmente = _AnzahlSegmente;
        }
    }
}
