/*
 * Wraps the server parameters and Abbildungen in a new EdiNachrichtenErsteller with its default
 * factory. Message creation therefore waits until a message type is chosen.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class EdiNachrichtenErstellerFabrik<T>:IEdiNachrichtenErstellerFabrik<T> where T : IAbbildung
    {
        public IEdiNachrichtenErsteller ErzeugeNachrichtenErsteller(ServerParameter parameter, IEnumerable<T> abbildungen)
        {
            return new EdiNachrichtenErsteller<T> { Abbildungen = abbildungen, ServerParameter = parameter };
        }
    }
}
