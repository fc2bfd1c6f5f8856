/*
 * Validation base where both Pruefe overloads end in FuehrePruefungenDurch. The untyped one casts
 * the element to T, throwing InvalidCastException on a wrong type, and turns a null property name
 * into an empty one.
 */
namespace GlobaleDefinitionen
{
    public abstract class PruefungBasis<T> : IPruefung
    {
        public abstract FehlerObjekt FuehrePruefungenDurch(T element, string propertyName);

        public FehlerObjekt Pruefe(T element)
        {
            return FuehrePruefungenDurch(element, string.Empty);
        }

        public FehlerObjekt Pruefe(object element, string eigenschaft)
        {
            return FuehrePruefungenDurch((T)element, eigenschaft ?? string.Empty);
        }
    }
}
