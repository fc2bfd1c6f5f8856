/*
 * Turns the position lines of a BTE order response into Ordp records linked to an existing head
 * through ordkKeyOrdk. Positions are numbered 1, 2, 3 in list order, and prices are scaled down by
 * 100. The delivery date falls back step by step when the file gives none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import.BTE
{
    public class BteOrdRspOrdpWandler : IBteOrdRspOrdpWandler
    {
        public IList<Ordp> Wandle(ServerParameter serverParameter, int ordkKeyOrdk, IList<BteOrdRspPosition> positionen)
        {
            var ordps = new List<Ordp>();

            // A null or empty list gives an empty list, never null.
            if (positionen == null || !positionen.Any())
                return ordps;

            var aktuellePosition = 1;

            foreach (var position in positionen)
            {

                // The counter is passed and then incremented, so the first position gets key 1
                // whatever its Positionsnummer.
                ordps.Add(_Wandle(serverParameter, ordkKeyOrdk, position, aktuellePosition++));
            }

            return ordps;
        }

        private Ordp _Wandle(ServerParameter serverParameter, int ordkKeyOrdk, BteOrdRspPosition position, int aktuellePosition)
        {
            var ordp = new Ordp();

            ordp.ordp_key_ordp = aktuellePosition;
            ordp.ordp_key_ordk = ordkKeyOrdk;
            ordp.ordp_mandant = serverParameter.Mandant;
            ordp.ordp_ean = position.Gtin;
            ordp.ordp_menge = position.Bestellmenge;
            ordp.ordp_liefertermin = _ErmittleLiefertermin(position);
            // The one currency column serves for both the purchase price and the sale price.
            ordp.ordp_ek_waer = position.Waehrung;
            ordp.ordp_ek_netto = position.Nettopreis.HasValue == true ? position.Nettopreis / 100 : (decimal?)null;
            ordp.ordp_vk_waer = position.Waehrung;
            ordp.ordp_vk_soll = position.VkPreisEmpf.HasValue == true ? position.VkPreisEmpf / 100 : (decimal?)null;
            ordp.ordp_aktion = position.Aktivitaet;
            ordp.ordp_editdat = DatumsBereitsteller.Jetzt();
            ordp.ordp_editor = serverParameter.Editor;
            ordp.ordp_status = 0;
            ordp.Status = ElementStatus.Ok;

            return ordp;
        }

        /// <summary>
        /// Picks LieferdatumVon when it is set, else LieferdatumBis, else today's date with the
        /// time cut to midnight. For example, when only Bis is set, Bis is returned.
        /// </summary>
        private DateTime? _ErmittleLiefertermin(BteOrdRspPosition position)
        {
            if (position.LieferdatumVon.HasValue)
                return position.LieferdatumVon;

            if (position.LieferdatumBis.HasValue)
                return position.LieferdatumBis;

            return DatumsBereitsteller.Jetzt().Date;
        }
    }
}
