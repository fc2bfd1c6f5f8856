/*
 * Maps a message type to its creator. Only EdiOrdersNachricht gives an
 * EdiOrdersNachrichtenErsteller; every other type gives null.
 */
using ElvoNex.Implementationen.Edifact.Export.Orders;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class EdiNachrichtenFuerNachrichtTypErstellerFabrik : IEdiNachrichtenFuerNachrichtTypErstellerFabrik
    {
        public IEdiNachrichtenFuerNachrichtTypErsteller<T> ErzeugeNachrichtenErstellerFuerNachrichtTyp<T>(EdiNachrichtTyp ediNachrichtTyp) where T : IAbbildung
        {
            if (ediNachrichtTyp == EdiNachrichtTyp.EdiOrdersNachricht)
            {
                // The cast compiles for any T but succeeds at runtime only where that creator
                // implements the interface for the requested T; otherwise it throws
                // InvalidCastException.
                return (IEdiNachrichtenFuerNachrichtTypErsteller<T>) new EdiOrdersNachrichtenErsteller();
            }
            return null;
        }

    }
}
