/*
 * Response carrying the found articles and an error object. HatFehler is false when Fehler is
 * null.
 */
using System.Collections.Generic;

namespace GlobaleDefinitionen
{
    public class AuswahlArtikelListeAntwortNachricht
    {
        public IList<AuswahlArtikel> Inhalt { get; set; }

        public FehlerObjekt Fehler { get; set; }

        public bool HatFehler()
        {
            return Fehler != null && Fehler.HatFehler();
        }
    }
}
