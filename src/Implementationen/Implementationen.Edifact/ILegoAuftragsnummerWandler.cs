/*
 * Initialisiere supplies database access. IstLegoLieferant checks a supplier GLN, and
 * WandleAuftragsnummerFuer rewrites an order number string.
 */
using ElvoNex.Datenzugriff;
using GlobaleDefinitionen;

namespace Implementationen.EDI.Edifact
{
    public interface ILegoAuftragsnummerWandler
    {
        void Initialisiere(IDbZugriff dbZugriff);
        bool IstLegoLieferant(ServerParameter serverParameter, string glnLieferant);
        string WandleAuftragsnummerFuer(string auftragsnummer);
    }
}
