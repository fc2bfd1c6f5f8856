/*
 * Supplier service that receives its database access through InitialisiereImplementation and looks
 * up exactly one supplier per GLN.
 */
using ElvoNex.Datenzugriff;

namespace GlobaleDefinitionen
{
    public interface ILiefService
    {
        void InitialisiereImplementation(IDbZugriff dbZugriff);

        Ergebnis<Lief> HoleEindeutigenLieferantFuerIln(ServerParameter serverParameter, string iln);
    }
}
