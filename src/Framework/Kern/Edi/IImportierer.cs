/*
 * Contract for importing one file by name for the given server parameters.
 */
using GlobaleDefinitionen;

namespace ElvoNex.GlobaleDefinitionen.Edi
{
    public interface IImportierer
    {
        void Importiere(ServerParameter parameter, string dateiname);
    }
}
