/*
 * Supplies the FUN steps of the envelope: it splits an order by branch and delivery time, writes
 * an ENV line as header and a CNT line as terminator, and sets _ZeichensatzDefinition to null
 * whenever a message is created.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;


namespace ElvoNex.Implementationen.Edifact.Export.Orders.FUN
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
			_ZeichensatzDefinition = null;
			return new OrdersNachricht(_Resourcen, erstellungsZeit, bestellung, _AuftragsnummerErsteller);
		}

		protected override IEnumerable<EdiBestellung> _ErstelleBestellungen(EdiBestellung bestellung)
		{
			// Groups by fili_fili (not fili_key_fili) together with bpag_liefzeit, sorted by
			// branch and then by delivery time. For example, one branch with delivery dates A, A,
			// B gives two orders, the first holding two lines.
			return bestellung.Positionen.GroupBy(position => new { position.Fili.fili_fili, position.Bpag.bpag_liefzeit })
										.OrderBy(b => b.Key.fili_fili)
										.ThenBy(c => c.Key.bpag_liefzeit)
										.Select(bestellPositionenFuerFiliale => new EdiBestellung
										{
											Positionen = new ObservableCollection<EdiBestellungPosition>(
												bestellPositionenFuerFiliale)
										});
		}

		protected override ISegment _ErstelleHeader(EdiBestellung ediBestellung, DateTime erstellungsZeit)
		{
			return new EnvSegment(ediBestellung);
		}

		protected override ISegment _ErstelleTerminator()
		{
			// Passes the shared _Nachrichten list, so CNT totals whatever messages it holds when
			// it is written.
			return new CntSegment(_Nachrichten);
		}
	}
}
