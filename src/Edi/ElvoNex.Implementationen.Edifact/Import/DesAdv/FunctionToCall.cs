/*
 * Internal delegate signature: a Dadp plus an optional keyFili yields a Bpag list.
 */
using GlobaleDefinitionen;
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Edifact.Import.DesAdv
{
    internal delegate IList<Bpag> FunctionToCall(Dadp position, int? keyFili);
}
