/*
 * Builds the order number sent with an EDI order. It starts from the order's Auftragsnr, adds a
 * suffix that depends on EdexFilialweise and the Lego separator flag, and adds a prefix from
 * Konstanten only when the order uses splitting.
 */
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export
{
    public class AuftragsnummerErsteller : IAuftragsnummerErsteller
    {
        protected string _AuftragsSplitingPraefix;
        protected string _LegoAuftragsSplitingPraefix;

        public AuftragsnummerErsteller()
        {
            _AuftragsSplitingPraefix = Konstanten.PraefixAuftragssplitting;
            _LegoAuftragsSplitingPraefix = Konstanten.PraefixLegoAuftragssplitting;
        }
        public string ErstelleAuftragsNr(EdiBestellung bestellung)
        {
            var aufnr = _ErstelleAuftragsNrFuer(bestellung);
            if (bestellung.AuftragsSplitting())
            {
                aufnr = _ErstelleAuftragsnummerFuerAuftragssplitting(bestellung, aufnr);
            }
            return aufnr;
        }

        private string _ErstelleAuftragsnummerFuerAuftragssplitting(EdiBestellung bestellung, string aufnr)
        {
            // The prefix follows the same Lego separator flag that chose the suffix, so an order's
            // prefix and suffix always match.
            var praefix = bestellung.LegoAuftragTrennZeichenBenutzt()
                ? _LegoAuftragsSplitingPraefix : _AuftragsSplitingPraefix;

            return praefix + aufnr;
        }

        private string _ErstelleAuftragsNrFuer(EdiBestellung bestellung)
        {
            if (bestellung.EdexFilialweise() == 0)
            {
                // When EdexFilialweise is 0, no branch is appended; only Lego orders get the fixed
                // "L00" suffix.
                return bestellung.Auftragsnr() + (bestellung.LegoAuftragTrennZeichenBenutzt() ? "L00" : string.Empty);
            }
            // Otherwise the separator is "L" or "#", followed by FiliFili; for example, Auftragsnr
            // "123" with branch "5" and no Lego separator gives "123#5".
            return bestellung.Auftragsnr() + (bestellung.LegoAuftragTrennZeichenBenutzt() ? "L" : "#") + bestellung.FiliFili();
        }
    }
}
