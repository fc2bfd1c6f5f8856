/*
 * Adds no members to IAuftragsErmittler; it only gives DesAdv lookups their own type.
 */
namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    public interface IDesAdvAuftragsErmittler : IAuftragsErmittler
    {
    }
}
