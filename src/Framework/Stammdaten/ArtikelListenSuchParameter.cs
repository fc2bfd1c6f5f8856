/*
 * Search input for the article selection. BestNr is expected to start with the three-character EAN
 * prefix that AuswahlArtikelImplementation removes.
 */
namespace GlobaleDefinitionen
{
    public class ArtikelListenSuchParameter
    {
        public string LiefHerstGln { get; set; }

        public string BestNr { get; set; }
    }
}
