/*
 * Closes IBteWandlerBasis over BteDesAdv without adding any members.
 */
namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public interface IBteDesAdvWandler : IBteWandlerBasis<BteDesAdv>
    {
    }
}
