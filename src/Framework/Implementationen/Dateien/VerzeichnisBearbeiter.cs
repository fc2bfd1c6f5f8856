/*
 * Lists the files matching a pattern in one folder, sorts them by name, and raises
 * MeldeAktuelleDatei once per file with its full path. Subscribers do the actual work,
 * synchronously and in that order.
 */
using System;
using System.IO;
using System.Linq;

namespace Implementationen
{
    public class VerzeichnisBearbeiter : IVerzeichnisBearbeiter
    {
        private readonly IVerzeichnisBasisOperationen _VerzeichnisBasisOperationen;

        public event EventHandler<string> MeldeAktuelleDatei;

        /// <summary>
        /// The parameterless constructor uses the real file system.
        /// </summary>
        public VerzeichnisBearbeiter() : this(new VerzeichnisBasisOperationen())
        {
        }

        public VerzeichnisBearbeiter(IVerzeichnisBasisOperationen verzeichnisBasisOperationen)
        {
            _VerzeichnisBasisOperationen = verzeichnisBasisOperationen;
        }

        public void Durchlaufe(string ordner, string muster)
        {
            if (!Directory.Exists(ordner))
            {
                // A missing folder is not an error: the method simply returns and raises no event.
                return;
            }

            foreach (var datei in _VerzeichnisBasisOperationen.ErstelleDateiListeAusDemTopVerzeichnisFuer(ordner, muster).OrderBy(x => x.Name))
            {
                MeldeAktuelleDatei?.Invoke(this, datei.FullName);
            }
        }
    }
}
