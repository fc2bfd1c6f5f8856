/*
 * Declares a contract that derives a path string from ServerParameter.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public interface IPfadErmittler
    {
        string ErmittlePfad(ServerParameter serverParameter);
    }
}
