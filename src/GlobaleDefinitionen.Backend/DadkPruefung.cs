/*
 * Checks Dadk objects for PruefungBasis. FuehrePruefungenDurch creates a new FehlerObjekt and
 * returns it unchanged for every propertyName, including "FeldName", null and empty, without
 * reading the element.
 */
namespace GlobaleDefinitionen
{
    /// <summary>
    /// Klasse zur Prüfung von »Element«-Objekten
    /// </summary>
    public class DadkPruefung : PruefungBasis<Dadk>
    {
        public override FehlerObjekt FuehrePruefungenDurch(Dadk element, string propertyName)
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
