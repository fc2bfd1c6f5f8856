/*
 * Converts segments: WandleKopf takes a list of segments and Wandle takes one segment at a time.
 * Subscribers are notified through the NachrichtVerarbeitet event, and IstSabu and Dateiname are
 * settable.
 */
using GlobaleDefinitionen;
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface IEdifactWandler
    {
        bool IstSabu { get; set; }
        string Dateiname { get; set; }
        void WandleKopf(ServerParameter serverParameter, IList<Segment> segmente);
        void Wandle(ServerParameter serverParameter, Segment segment);
        event EdifactNachrichtVerarbeitet NachrichtVerarbeitet;
    }
}
