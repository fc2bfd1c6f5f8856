/*
 * Runs property checks on an Ordk element and collects the findings in a FehlerObjekt.
 */
using ElvoNex.Resourcen;

namespace GlobaleDefinitionen
{
    public class OrdkPruefung : PruefungBasis<Ordk>
    {
        public override FehlerObjekt FuehrePruefungenDurch(Ordk element, string propertyName)
        {
            // Nothing is added for any property name, whether "FeldName", null or empty, so this
            // newly created object is returned unchanged.
            FehlerObjekt ergebnis = new FehlerObjekt();
            switch (propertyName)
            {
                case "FeldName":
                    break;
                default:
                    if (string.IsNullOrEmpty(propertyName))
                    {
                    }
                    break;
            }

            return ergebnis;
        }
    }
}
