/*
 * Service over AeanMapper that reads aean rows through the inherited filter query.
 */
using System.Collections.Generic;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class AeanImplementation : ImplementationenBasis<Aean, IAeanMapper>, IAeanService
    {
        public AeanImplementation() : this(new AeanMapper())
        {
        }

        public AeanImplementation(IAeanMapper mapper) : base(mapper)
        {
        }

        public IList<Aean> HoleAlleFuer(ServerParameter serverParameter, string ean)
        {
            // The criteria are an equality test on aean_ean13 and aean_key_lief greater than 0.
            // Both are passed as one list to HoleAlleFuerFilter.
            return HoleAlleFuerFilter(serverParameter, new List<Filterkriterium>
            {
                Filterkriterium.FilterkriteriumFuer(Filtertyp.Normal, Operator.Gleich, "aean_ean13", ean),
                Filterkriterium.FilterkriteriumFuer(Filtertyp.Normal, Operator.GroesserAls, "aean_key_lief", 0)
            });
        }
    }
}
