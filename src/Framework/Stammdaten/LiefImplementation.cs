/*
 * Looks up the single supplier for a GLN and separates three cases: none found, several found, and
 * exactly one found.
 */
using System.Collections.Generic;
using System.Linq;
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen
{
    public class LiefImplementation : ImplementationenBasis<Lief, ILiefMapper>, ILiefService
    {
        public LiefImplementation() : this(new LiefMapper())
        {
        }

        public LiefImplementation(ILiefMapper mapper) : base(mapper)
        {
        }

        public Ergebnis<Lief> HoleEindeutigenLieferantFuerIln(ServerParameter serverParameter, string iln)
        {
            var lieferanten = HoleAlleFuerFilter(serverParameter, new List<Filterkriterium> { Filterkriterium.FilterkriteriumFuer(Filtertyp.Normal, Operator.Gleich, "lief_ilnummer", iln) });
            if (!lieferanten.Any())
            {
                // No match returns null rather than an Ergebnis, so callers must test for null
                // before reading Fehler or Inhalt. DesAdvAuftragsErmittler turns this null into
                // its own error.
                return null;
            }

            if (lieferanten.Count > 1)
            {
                // Several suppliers with the same GLN count as an error, and Inhalt stays unset.
                return new Ergebnis<Lief> { Fehler = new FehlerObjekt($"Für die GLN '{iln}' gibt es mehrere Lieferanten.") };
            }

            // Exactly one match: it becomes Inhalt, and Fehler is left unset.
            return new Ergebnis<Lief> { Inhalt = lieferanten.First() };
        }
    }
}
