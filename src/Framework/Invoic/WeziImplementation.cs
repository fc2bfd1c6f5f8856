/*
 * Wezi service that stamps each element's edit date before the base class saves the list.
 */
using System.Collections.Generic;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;
using GlobaleDefinitionen.Extensions;

namespace Implementationen
{
    public class WeziImplementation : ImplementationenBasis<Wezi, IWeziMapper>, IWeziService
    {
        public WeziImplementation() : this(new WeziMapper(), new DbSessionFactory()) { }

        public WeziImplementation(IWeziMapper mapper, IDbSessionFactory sessionFactory) : base(mapper, sessionFactory) { }

        public override FehlerObjekt SpeichereListe(ServerParameter parameter, IList<Wezi> elemente)
        {
            // Each element gets its own DatumsBereitsteller.Jetzt call, and the caller's objects
            // keep the new date even if saving then fails.
            elemente.Each(w => w.wezi_editdat = DatumsBereitsteller.Jetzt());
            return base.SpeichereListe(parameter, elemente);
        }
    }
}
