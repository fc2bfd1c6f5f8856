/*
 * Checks Ivod objects for PruefungBasis. For any propertyName, including "FeldName", null or
 * empty, FuehrePruefungenDurch returns a newly created FehlerObjekt without adding to it or
 * reading the element.
 */
namespace GlobaleDefinitionen
{
    /// <summary>
    /// Klasse zur Prüfung von »Element«-Objekten
    /// </summary>
    public class IvodPruefung : PruefungBasis<Ivod>
    {
        public override FehlerObjekt FuehrePruefungenDurch(Ivod element, string propertyName)
        {
            var ergebnis = new FehlerObjekt();
            switch (propertyName)
            {
                case "FeldName":
                    break;
                default:
                    if (string.IsNullOrEmpty(propertyName))
                    {
                        break;
                    }

                    break;
            }

            return ergebnis;
        }
    }
}
