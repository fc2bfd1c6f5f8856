/*
 * Addresses one value inside a segment by its group index and element index.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public struct SegmentPosition : ISegmentPosition
    {
        public int Gruppe { get; set; }
        public int Element { get; set; }
    }
}
