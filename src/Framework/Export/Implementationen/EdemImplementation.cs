/*
 * Service over Edem records that adds nothing to the base class and only chooses the mapper,
 * EdemMapper by default.
 */
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class EdemImplementation : ImplementationenBasis<Edem, IEdemMapper>, IEdemService
    {
        public EdemImplementation()
            : this(new EdemMapper())
        {
        }

        public EdemImplementation(IEdemMapper mapper)
            : base(mapper)
        {
        }
    }
}
