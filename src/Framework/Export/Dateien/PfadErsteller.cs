/*
 * Creates the directory when absent; Directory.CreateDirectory also creates any missing parent
 * directories.
 */
using System.IO;

namespace Implementationen
{
    public class PfadErsteller : IPfadErsteller
    {
        public void ErstellePfadWennErNichtExistiert(string pfad)
        {
            if (!Directory.Exists(pfad))
            {
                Directory.CreateDirectory(pfad);
            }
        }
    }
}
