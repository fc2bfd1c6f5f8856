/*
 * Service over FiliMapper. HoleFuerIln returns all fili rows whose fili_ilnummer equals the given
 * value, which may be none or several; unlike the supplier lookup, nothing checks for uniqueness.
 */
using System.Collections.Generic;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class FiliImplementation : ImplementationenBasis<Fili, IFiliMapper>, IFiliService
    {
        public FiliImplementation() : this(new FiliMapper())
        {
        }

        public FiliImplementation(IFiliMapper mapper) : base(mapper)
        {
        }

        public IList<Fili> HoleFuerIln(ServerParameter serverParameter, string iln)
        {
            return HoleAlleFuerFilter(serverParameter, new List<Filterkriterium> { Filterkriterium.FilterkriteriumFuer(Filtertyp.Normal, Operator.Gleich, "fili_ilnummer", iln) });
        }
    }
}
