/*
 * Three creator contracts over IAbbildung types: a factory that builds an IEdiNachrichtenErsteller
 * for given mappings, a factory that picks a typed creator per EdiNachrichtTyp, and that typed
 * creator, which is contravariant in T, so one made for a base type also serves derived types.
 */
using System.Collections.Generic;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{       
    public interface IEdiNachrichtenErstellerFabrik<T> where T : IAbbildung
    {
        IEdiNachrichtenErsteller ErzeugeNachrichtenErsteller(ServerParameter parameter, IEnumerable<T> abbildungen);
    }

    public interface IEdiNachrichtenFuerNachrichtTypErstellerFabrik
    {
        IEdiNachrichtenFuerNachrichtTypErsteller<T> ErzeugeNachrichtenErstellerFuerNachrichtTyp<T>(EdiNachrichtTyp ediNachrichtTyp) where T : IAbbildung;
    }

    public interface IEdiNachrichtenFuerNachrichtTypErsteller<in T> where T : IAbbildung
    {
        FehlerObjekt ErstelleEdiNachrichten(ServerParameter parameter, IEnumerable<T> abbildungen);
    }
}
