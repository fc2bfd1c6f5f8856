/*
 * Empty interface; implementing it adds no members.
 */
namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public interface IBteImport
    {
    }
}
