/*
 * Processes an untyped array of segments read from a named file.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
    public interface IFunVerarbeiter
    {
        void Verarbeite(ServerParameter parameter, object[] segmente, string dateiname);
    }
}
