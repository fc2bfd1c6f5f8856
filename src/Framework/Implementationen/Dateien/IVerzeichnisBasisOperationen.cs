/*
 * Directory access contract for listing subfolders or top-level files by pattern, combining paths
 * and creating directories; VerzeichnisBasisOperationen implements it over System.IO.
 */
using System.IO;

namespace Implementationen
{
    public interface IVerzeichnisBasisOperationen
    {
        DirectoryInfo[] ErstelleUnterVerzeichnisListe(string pfad);
        FileInfo[] ErstelleDateiListeAusDemTopVerzeichnisFuer(string pfad, string dateiMuster);
        string Combine(string pfad, string name);
        void ErstelleVerzeichnis(string pfad);
        void PruefeUndErstelleVerzeichnisse(string pfad);
    }
}
