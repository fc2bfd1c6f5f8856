/*
 * Holds a set of Abbildungen and server parameters until a message type is chosen.
 * ErstelleEdiNachrichten then asks the factory for the creator of that type, passes both values to
 * it and returns its error object. Both properties must be set before that call.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;
using ElvoNex.Tools;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class EdiNachrichtenErsteller<T> : IEdiNachrichtenErsteller<T> where T : IAbbildung
    {
        private readonly IEdiNachrichtenFuerNachrichtTypErstellerFabrik _Fabrik;
        public IEnumerable<T> Abbildungen { get; set; }
        public ServerParameter ServerParameter { get; set; }

        public EdiNachrichtenErsteller()
            :this(new EdiNachrichtenFuerNachrichtTypErstellerFabrik())
        {
        }

        public EdiNachrichtenErsteller(IEdiNachrichtenFuerNachrichtTypErstellerFabrik fabrik)
        {
            _Fabrik = fabrik;
        }

        public FehlerObjekt ErstelleEdiNachrichten(EdiNachrichtTyp ediNachrichtTyp)
        {
            // The default factory gives a creator only for EdiOrdersNachricht.
            var erstellerFuerBestellungen = _Fabrik.ErzeugeNachrichtenErstellerFuerNachrichtTyp<T>(ediNachrichtTyp);
            return erstellerFuerBestellungen.ErstelleEdiNachrichten(ServerParameter, Abbildungen);
        }
    }
}
