/*
 * Shortcut exception built from one error text.
 */
namespace GlobaleDefinitionen
{
    public class ErgebnisFehler : ErgebnisException
    {
        public ErgebnisFehler(string text) : base(new FehlerObjekt(text))
        {
        }
    }
}
