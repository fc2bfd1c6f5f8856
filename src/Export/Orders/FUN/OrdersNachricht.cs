/*
 * Produces the FUN variant of the order message as CSV lines: one KOP header line built from the
 * whole order, then one LIN line per position. Positions are numbered from 1, and each position's
 * bpag_ek serves as its price.
 */
using System;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Export.Orders.FUN
{
    public class OrdersNachricht : OrdersNachrichtBasis
    {
        public OrdersNachricht(IWinWaResourcenManager resourcen,
                               DateTime erstellungsZeit,
                               EdiBestellung bestellung,
                               IAuftragsnummerErsteller auftragsnummerErsteller)
            : base(resourcen, erstellungsZeit, bestellung, auftragsnummerErsteller)
        {
        }

        protected override void _FuegeNachrichtKopfEin(DateTime erstellungsZeit, EdiBestellung bestellung)
        {
            _Segmente.Add(new KopSegment(bestellung));
        }

        protected override void _FuegeNachrichtPositionenEin(EdiBestellung bestellung)
        {
            int zaehler = 1;
            foreach (var pos in bestellung.Positionen)
            {
                _Segmente.Add(new LinSegment(pos.aean_ean13, zaehler++, pos.Bpag.bpag_menge, pos.Bpag.bpag_ek));
            }
        }

        /// <summary>
        /// The empty override suppresses the base's section separator, control totals and
        /// terminator, so the output ends with the last LIN line.
        /// </summary>
        protected override void _FuegeNachrichtKontrollSegmenteEin(EdiBestellung bestellung)
        {
            //hier gibt es keine
        }
    }
}
