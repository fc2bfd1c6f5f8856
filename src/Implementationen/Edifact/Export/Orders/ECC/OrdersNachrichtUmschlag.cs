/*
 * Supplies the ECC steps of the ORDERS envelope: it splits an order into one order per branch,
 * wraps each in an OrdersNachricht, and writes its own UNB header.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElvoNex.Implementationen.Edifact.Export.Orders.Umschlag;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;


namespace ElvoNex.Implementationen.Edifact.Export.Orders.ECC
{
	public class OrdersNachrichtUmschlag : OrdersNachrichtUmschlagBasis
	{
		public OrdersNachrichtUmschlag()
		{
		}

		public OrdersNachrichtUmschlag(IAuftragsnummerErsteller auftragsnummerErsteller) : base(auftragsnummerErsteller)
		{
		}

		protected override Nachricht _ErstelleNachricht(IWinWaResourcenManager resourcen, EdiBestellung bestellung, DateTime erstellungsZeit)
		{
			return new OrdersNachricht(_Resourcen, erstellungsZeit, bestellung, _AuftragsnummerErsteller);
		}

		/// <summary>
		/// Groups by fili_key_fili and sorts the groups as DCC does, but also sorts the lines
		/// inside each branch by bpag_liefzeit. For example, a branch whose lines have delivery
		/// dates B, A, C is written in the order A, B, C.
		/// </summary>
		protected override IEnumerable<EdiBestellung> _ErstelleBestellungen(EdiBestellung bestellung)
		{
			return bestellung.Positionen
										.GroupBy(position => new { position.Fili.fili_key_fili })
										.OrderBy(b => b.Key.fili_key_fili)
										.Select(bestellPositionenFuerFiliale => new EdiBestellung
										{
											Positionen = new ObservableCollection<EdiBestellungPosition>(
												bestellPositionenFuerFiliale.OrderBy(p => p.Bpag.bpag_liefzeit))
										});
		}

		/// <summary>
		/// The header uses the order's MansIlNummer as sender and a fixed recipient GLN, so the
		/// recipient does not depend on the order.
		/// </summary>
		protected override ISegment _ErstelleHeader(EdiBestellung ediBestellung, DateTime erstellungsZeit)
		{
			return new OrdersNachrichtUmschlagHeader(ediBestellung.MansIlNummer(), "4399901988415", erstellungsZeit,
													_DatenaustauschReferenz);
		}
	}
}
