/*
 * Reads settings from opti. HoleDefaultOptionenMitKeyListeFuer passes the option string to a
 * SelectIn filter. HoleStringWert queries a single option number and returns its text or null, and
 * HoleIntWertMitDefault parses that text.
 */
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class OptiImplementation : ImplementationenBasis<Opti, IOptiMapper>, IOptiService
    {
        public OptiImplementation() : this(new OptiMapper())
        {
        }

        public OptiImplementation(IOptiMapper mapper) : base(mapper)
        {
        }

        public IList<Opti> HoleDefaultOptionenMitKeyListeFuer(ServerParameter parameter, string optionen)
        {
            return HoleAlleFuerFilter(parameter, new List<Filterkriterium> { Filterkriterium.FilterkriteriumFuer(Filtertyp.Normal, Operator.SelectIn, "opti_option", optionen) });
        }

        public int HoleIntWertMitDefault(ServerParameter parameter, int option, int standardwert)
        {
            int wert;
            // Example: a missing option or the text "abc" returns standardwert, and the text "15"
            // returns 15.
            return int.TryParse(HoleStringWert(parameter, option), out wert) ? wert : standardwert;
        }

        public string HoleStringWert(ServerParameter parameter, int option)
        {
            // The option number is passed as a one-element SelectIn list. If several rows come
            // back, the first one is used.
            var opti = HoleDefaultOptionenMitKeyListeFuer(parameter, option.ToString()).FirstOrDefault();
            return opti == null ? null : opti.opti_wert;
        }
    }
}
