/*
 * Akek service that adds a lookup of all Akek rows belonging to a set of Akez keys, built on the
 * base filter query.
 */
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class AkekImplementation : ImplementationenBasis<Akek, IDatenMapper<Akek>>, IAkekService
    {
        public AkekImplementation() : this(new AkekMapper(), new DbSessionFactory()) { }

        public AkekImplementation(IDatenMapper<Akek> mapper, IDbSessionFactory sessionFactory) : base(mapper, sessionFactory) { }

        public IList<Akek> HoleFuerZuordnungen(ServerParameter parameter, IList<int> keysAkez)
        {
            // Duplicate keys are removed before joining into the SelectIn list: keys 7, 3, 7 give
            // the value "7,3".
            var filter = new List<Filterkriterium>
            {
                Filterkriterium.FilterkriteriumFuer(Filtertyp.FELD, Operator.SelectIn, "akek_key_akez", string.Join(",", keysAkez.Distinct()))
            };
            return HoleAlleFuerFilter(parameter, filter);
        }
    }
}
