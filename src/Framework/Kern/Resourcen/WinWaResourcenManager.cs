/*
 * Looks up display texts through Texte, using a culture held by each instance. The culture starts
 * as de-DE and is replaced by SetzeKulturAusSprache.
 */
using System.Globalization;

namespace ElvoNex.Resourcen
{
    public class WinWaResourcenManager : IWinWaResourcenManager
    {
        private CultureInfo _Kultur = Texte.Standardkultur;

        public string this[string schluessel]
        {
            get { return Texte.Hole(schluessel, _Kultur); }
        }

        public void SetzeKulturAusSprache(string sprache)
        {
            try
            {
                // Blank input resets the culture to de-DE. A name that is not a known culture is
                // caught below and also resets it to de-DE.
                _Kultur = string.IsNullOrWhiteSpace(sprache) ? Texte.Standardkultur : new CultureInfo(sprache.Trim());
            }
            catch (CultureNotFoundException)
            {
                _Kultur = Texte.Standardkultur;
            }
        }
    }
}
