/*
 * Turns a list of BteDesAdvPosition entries into a list of Dadp records, given server parameters.
 */
using System.Collections.Generic;
using ElvoNex.Implementationen.Edifact.Import.BTE;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv.BTE
{
    public interface IBteDadpErzeuger
    {
        IList<Dadp> Erzeuge(ServerParameter parameter, IList<BteDesAdvPosition> positionen);
    }
}
