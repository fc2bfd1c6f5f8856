/*
 * Initialisiere takes server parameters and a file name, and Verarbeite takes one segment text per
 * call. IstSabu is a settable flag.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface IEdifactController
    {
        bool IstSabu { get; set; }
        void Verarbeite(string segmenttext);
        void Initialisiere(ServerParameter serverParameter, string dateiname);
    }
}
