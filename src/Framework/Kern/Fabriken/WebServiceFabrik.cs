/*
 * Singleton factory that registers no creators, so every Erzeuge call on it returns null.
 */
namespace GlobaleDefinitionen.Fabriken
{
    public class WebServiceFabrik : FabrikBasis
    {
        private static readonly WebServiceFabrik _Instanz = new WebServiceFabrik();

        public static IFabrik Invoke()
        {
            return _Instanz;
        }

        private WebServiceFabrik()
        {
        }
    }
}
