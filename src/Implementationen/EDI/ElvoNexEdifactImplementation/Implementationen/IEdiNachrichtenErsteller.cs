/*
 * Builds EDI messages of a given type and reports errors as FehlerObjekt. The generic form only
 * ties a builder to an IAbbildung type.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public interface IEdiNachrichtenErsteller
    {
        FehlerObjekt ErstelleEdiNachrichten(EdiNachrichtTyp ediNachrichtTyp);
    }

    public interface IEdiNachrichtenErsteller<T> : IEdiNachrichtenErsteller where T : IAbbildung
    {
    }
}
