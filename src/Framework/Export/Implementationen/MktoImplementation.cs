/*
 * Loads mail account records through IMktoMapper and, in the methods named for it, decrypts the
 * stored password with an ICryptoProvider into mkto_passwort_entschluesselt. Without injection it
 * uses MktoMapper and ElvoNexCryptoProvider.
 */
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using Implementationen.Verschluesselung;

namespace Implementationen
{
    public class MktoImplementation : ImplementationenBasis<Mkto, IMktoMapper>, IMktoService
    {
        private readonly ICryptoProvider _CryptoProvider;

        public MktoImplementation()
            : this(new MktoMapper(), new ElvoNexCryptoProvider())
        {
        }

        public MktoImplementation(IMktoMapper mapper, ICryptoProvider cryptoProvider)
            : base(mapper)
        {
            _CryptoProvider = cryptoProvider;
        }

        public Mkto HoleEmailKontodatenFuer(ServerParameter parameter, int keyMkto)
        {
            return Mapper.HoleEinen(parameter, keyMkto);
        }

        /// <summary>
        /// A missing account comes back as null without calling the crypto provider.
        /// </summary>
        public Mkto HoleEmailKontodatenMitEntschluesseltemKennwortFuer(ServerParameter parameter, int keyMkto)
        {
            var mkto = HoleEmailKontodatenFuer(parameter, keyMkto);
            if (mkto != null)
            {
                _EntschluesselePasswort(mkto);
            }
            return mkto;
        }

        /// <summary>
        /// Each account returned for the fetch format is decrypted in place before being copied
        /// into a list.
        /// </summary>
        public IList<Mkto> HoleAlleMailkontenFuerMailAbrufMitEntschluesseltemPasswort(ServerParameter parameter, string mailAbrufFormat)
        {
            var mailkonten = Mapper.HoleAlleFuerMailAbruf(parameter, mailAbrufFormat);
            foreach (var mkto in mailkonten)
            {
                _EntschluesselePasswort(mkto);
            }
            return mailkonten.ToList();
        }

        private void _EntschluesselePasswort(Mkto mkto)
        {
            // Only the separate property is written; mkto_passwort keeps the stored value.
            mkto.mkto_passwort_entschluesselt = _CryptoProvider.Decrypt(mkto.mkto_passwort);
        }
    }
}
