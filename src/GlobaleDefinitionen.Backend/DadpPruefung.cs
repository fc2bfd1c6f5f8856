/*
 * Checks Dadp objects for PruefungBasis. For any propertyName, including "FeldName", null or
 * empty, FuehrePruefungenDurch returns a newly created FehlerObjekt without adding to it or
 * reading the element.
 */
namespace GlobaleDefinitionen
{
    /// <summary>
    /// Klasse zur Prüfung von »Element«-Objekten
    /// </summary>
    public class DadpPruefung : PruefungBasis<Dadp>
    {
        public override FehlerObjekt FuehrePruefungenDurch(Dadp element, string propertyName)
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
