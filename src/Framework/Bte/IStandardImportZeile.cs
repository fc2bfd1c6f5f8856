/*
 * Import row contract with two settable strings, Original and Fehler.
 */
namespace GlobaleDefinitionen
{
    public interface IStandardImportZeile
    {
        string Original { get; set; }
        string Fehler { get; set; }
    }
}
