/*
 * Fills in the supplier and branch keys of a despatch advice header by looking up its GLNs.
 * Problems are collected as messages rather than thrown. ErmittelDaten checks and stores the
 * arguments, starts a fresh error object, then runs the supplier lookup and after it the branch
 * lookup. Both lookups read and write the shared fields _Dadk, _ServerParameter and _Fehler, which
 * each call overwrites.
 */
using System.Linq;
using ElvoNex;
using GlobaleDefinitionen;
using Implementationen;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public class DesAdvKopfdatenErmittler : IDesAdvKopfdatenErmittler
    {
        private readonly ILiefService _LiefImplementation;
        private readonly IFiliService _FiliImplementation;
        private FehlerObjekt _Fehler;
        private Dadk _Dadk;
        private ServerParameter _ServerParameter;

        public DesAdvKopfdatenErmittler():this(
                new LiefImplementation(),
                new FiliImplementation())
        {
        }

        public DesAdvKopfdatenErmittler(
            ILiefService liefImplementation,
            IFiliService filiImplementation)
        {
            _LiefImplementation = liefImplementation;
            _FiliImplementation = filiImplementation;
        }

        /// <summary>
        /// Null arguments throw. Lookup failures only add messages, so a missing supplier still
        /// lets the branch lookup run, and the caller gets both messages together.
        /// </summary>
        public FehlerObjekt ErmittelDaten(ServerParameter serverParameter, Dadk dadk)
        {
            _PruefeParameter(serverParameter, dadk);
            _Fehler = new FehlerObjekt();

            _ErmittleLieferant();
            _ErmittelFiliale();

            return _Fehler;
        }

        private void _PruefeParameter(ServerParameter serverParameter, Dadk dadk) 
        {
            if (dadk == null)
            {
                throw new System.ArgumentNullException("dadk");
            }
            if (serverParameter == null)
            {
                throw new System.ArgumentNullException("serverParameter");
            }

            _Dadk = dadk;
            _ServerParameter = serverParameter;
        }

        private void _ErmittelFiliale()
        {
            var filialeGln = _ErmittleGlnFuerFiliale();
            if (string.IsNullOrWhiteSpace(filialeGln))
            {
                _Fehler.Add("Keine Filial-GLN!");
                return;
            }

            var filialen = _FiliImplementation.HoleFuerIln(_ServerParameter, filialeGln);
            // Exactly one match is required. No match, a null result or two or more matches all
            // give the same message, and dadk_key_fili stays unchanged.
            if (filialen == null || !filialen.Any() || filialen.Count > 1)
            {
                _Fehler.Add($"Für die GLN '{filialeGln}' konnte keine eindeutige Filiale gefunden werden.");
                return;
            }

            var filiale = filialen.First();
            _Dadk.dadk_key_fili = filiale.fili_key_fili;
        }

        private string _ErmittleGlnFuerFiliale()
        {
            // An empty or whitespace-only branch GLN falls back to the recipient GLN. If both are
            // blank, the caller reports "Keine Filial-GLN!".
            return string.IsNullOrWhiteSpace(_Dadk.dadk_gln_filiale) ? _Dadk.dadk_gln_empfaenger : _Dadk.dadk_gln_filiale;
        }

        private void _ErmittleLieferant()
        {
            if (string.IsNullOrWhiteSpace(_Dadk.dadk_gln_lieferant))
            {
                _Fehler.Add("Keine Lieferanten-GLN!");
                return;
            }

            var lief = _LiefImplementation.HoleEindeutigenLieferantFuerIln(_ServerParameter, _Dadk.dadk_gln_lieferant);
            // Only a non-null, successful result sets dadk_key_lief, taken from its Inhalt.
            if (lief != null && lief.Erfolgreich())
            {
                _Dadk.dadk_key_lief = lief.Inhalt.lief_key_lief;
                return;
            }

            if (lief == null)
            {
                _Fehler.Add($"Für die GLN '{_Dadk.dadk_gln_lieferant}' konnte kein Lieferanten gefunden werden.");
                return;
            }

            // A failed result passes on the service's own error text instead of a fixed message.
            if (!lief.Erfolgreich())
            {
                _Fehler.Add(lief.Fehler.ToString());
            }
        }
    }
}
