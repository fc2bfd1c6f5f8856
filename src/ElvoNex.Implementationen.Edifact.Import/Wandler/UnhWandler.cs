/*
 * Reads the message id, message type and version from a UNH segment into the header record _Kopf.
 * Each value comes from the group and element given in _SegmentPositionen, and a value missing
 * from the segment arrives as null from ErmittleWert.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public class UnhWandler : OrdRspSegmentWandlerBasis 
    {          
        protected override void _LiesDieWerteAusDemSegment()
        {
            _BestimmeDieNachrichtenId();
            _BestimmeDenNachrichtenTyp();
            _BestimmeDieVersion();
        }

        private void _BestimmeDieNachrichtenId()
        {
            _Kopf.ordk_nachrichtenid = _Segment.ErmittleWert(_SegmentPositionen.UnhNachrichtenId.Gruppe, _SegmentPositionen.UnhNachrichtenId.Element);        
        }

        private void _BestimmeDenNachrichtenTyp()
        {           
            _Kopf.ordk_nachrichtentyp = _Segment.ErmittleWert(_SegmentPositionen.UnhNachrichtentyp.Gruppe, _SegmentPositionen.UnhNachrichtentyp.Element);       
        }

        private void _BestimmeDieVersion()
        {            
            _Kopf.ordk_version = _Segment.ErmittleWert(_SegmentPositionen.UnhVersion.Gruppe, _SegmentPositionen.UnhVersion.Element);                
            // Set after the version has been stored, naming that header field in _EdifactDaten.
            _EdifactDaten.Tabellenfeld = "ordk_version";
        }
    }
}
