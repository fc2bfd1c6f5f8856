/*
 * Runs property checks on an Ordp element and collects the findings in a FehlerObjekt.
 */
namespace GlobaleDefinitionen
{
    public class OrdpPruefung : PruefungBasis<Ordp>
    {
        public override FehlerObjekt FuehrePruefungenDurch(Ordp element, string propertyName)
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
