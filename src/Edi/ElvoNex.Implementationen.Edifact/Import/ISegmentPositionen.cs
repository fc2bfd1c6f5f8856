/*
 * Describes where fields sit inside EDIFACT segments. ISegmentPosition holds a Gruppe index and an
 * Element index, and ISegmentPositionen carries one SegmentPosition for each field read on import,
 * named by segment tag and field.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface ISegmentPosition
    {
        int Gruppe { get; set; }
        int Element { get; set; }
    }

    /// <summary>
    /// Each property name begins with its segment tag, such as Dtm or Unb, followed by the field
    /// taken from that segment.
    /// </summary>
    public interface ISegmentPositionen
    {
        SegmentPosition AliKommissionsware { get; set; }
        SegmentPosition BgmDokumentenCode { get; set; }
        SegmentPosition CuxWaehrung { get; set; }
        /// <summary>
        /// DTM uses three positions, matching the date function qualifier, the date value and the
        /// format code of the standard DTM segment.
        /// </summary>
        SegmentPosition DtmDatumsFunktion { get; set; }
        SegmentPosition DtmDatumsWert { get; set; }
        SegmentPosition DtmDatumsFormat { get; set; }
        SegmentPosition LinEan { get; set; }
        SegmentPosition NadGlnTyp { get; set; }
        SegmentPosition NadGln { get; set; }
        SegmentPosition PriPreisTyp { get; set; }
        SegmentPosition PriPreis { get; set; }
        SegmentPosition QtyTyp { get; set; }
        SegmentPosition QtyMenge { get; set; }
        SegmentPosition RffReferenzArt { get; set; }
        SegmentPosition RffReferenzWert { get; set; }
        SegmentPosition TaxMwStProzent { get; set; }
        /// <summary>
        /// Fields of the UNB interchange header: creation date and time, sender and recipient.
        /// </summary>
        SegmentPosition UnbErstellDatum { get; set; }
        SegmentPosition UnbErstellZeit { get; set; }
        SegmentPosition UnbErsteller { get; set; }
        SegmentPosition UnbEmpfaenger { get; set; }
        /// <summary>
        /// Fields of the UNH message header: message reference, message type and version.
        /// </summary>
        SegmentPosition UnhNachrichtenId { get; set; }
        SegmentPosition UnhNachrichtentyp { get; set; }
        SegmentPosition UnhVersion { get; set; }
        SegmentPosition UntAnzahlSegmente { get; set; }
        /// <summary>
        /// FTX and IMD each expose a code, attributes and several positional text values.
        /// </summary>
        SegmentPosition FtxCode { get; set; }
        SegmentPosition FtxAttribut0 { get; set; }
        SegmentPosition FtxAttribut2 { get; set; }
        SegmentPosition FtxWertPos0 { get; set; }
        SegmentPosition FtxWertPos1 { get; set; }
        SegmentPosition FtxWertPos2 { get; set; }
        SegmentPosition ImdCode { get; set; }
        SegmentPosition ImdAttribut { get; set; }
        SegmentPosition ImdWertPos0 { get; set; }
        SegmentPosition ImdWertPos1 { get; set; }
        SegmentPosition ImdWertPos2 { get; set; }
        SegmentPosition ImdWertPos3 { get; set; }
        SegmentPosition Gin { get; set; }
    }
}
