/*
 * Validation contract that returns errors for an element, optionally for one property.
 */
namespace GlobaleDefinitionen
{
    public interface IPruefung
    {
        FehlerObjekt Pruefe(object element, string eigenschaft);
    }
}
