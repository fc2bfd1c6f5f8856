using ElvoNex;
using ElvoNex.Tools;

namespace ElvoNex.Implementationen.Edifact.Import
{
    /// <summary>
    /// Zimmert aus dem Imd-Segment die Orders-Response zusammen.
    /// </summary>
    public class ImdWandler : OrdRspSegmentWandlerBasis
    {
        #region Liese-Methode

        /// <summary>
        /// Liest die benoetigten Werte aus dem Segment.
        /// </summary>
        protected override void _LiesDieWerteAusDemSegment()
        {
        }
        #endregion
    }
}
