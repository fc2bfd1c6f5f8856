/*
 * Contract for importing one EDIFACT file, carrying an IstSabu flag.
 */
using GlobaleDefinitionen;

namespace ElvoNex.GlobaleDefinitionen.Edi
{
    public interface IEdifactDateiImportierer
    {
        bool IstSabu { get; set; }

        void Importiere(ServerParameter parameter, string dateiname);
    }
}
