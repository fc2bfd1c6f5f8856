/*
 * Implements the directory contract directly over DirectoryInfo, Path and Directory, and keeps no
 * state.
 */
using System.IO;

namespace Implementationen
{
    public class VerzeichnisBasisOperationen : IVerzeichnisBasisOperationen
    {
        public DirectoryInfo[] ErstelleUnterVerzeichnisListe(string pfad)
        {
            return new DirectoryInfo(pfad).GetDirectories();
        }

        public FileInfo[] ErstelleDateiListeAusDemTopVerzeichnisFuer(string pfad, string dateiMuster)
        {
            // Only the given folder is searched, not its subfolders; the pattern uses file system
            // wildcards such as *.des.
            return new DirectoryInfo(pfad).GetFiles(dateiMuster, SearchOption.TopDirectoryOnly);
        }

        public string Combine(string pfad, string name)
        {
            return Path.Combine(pfad, name);
        }

        public void ErstelleVerzeichnis(string pfad)
        {
            // CreateDirectory also creates any missing parent folders and does nothing if the
            // folder already exists.
            Directory.CreateDirectory(pfad);
        }

        public void PruefeUndErstelleVerzeichnisse(string pfad)
        {
            if (!Directory.Exists(pfad))
            {
                Directory.CreateDirectory(pfad);
            }
        }
    }
}
