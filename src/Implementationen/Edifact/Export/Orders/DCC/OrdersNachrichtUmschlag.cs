/*
 * Supplies the DCC steps of the ORDERS envelope: it splits one incoming order into one order per
 * branch and wraps each one in an OrdersNachricht.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElvoNex.Implementationen.Edifact.Export.Orders.Umschlag;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;


namespace ElvoNex.Implementationen.Edifact.Export.Orders.DCC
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
		/// Groups lines by fili_key_fili and sorts the groups by that key, so keys 7, 3, 7 give two
		/// orders: key 3 with one line, then key 7 with two lines in their original order. The
		/// sequence is evaluated lazily, and the new orders carry only Positionen.
		/// </summary>
		protected override IEnumerable<EdiBestellung> _ErstelleBestellungen(EdiBestellung bestellung)
		{
			return bestellung.Positionen
										.GroupBy(position => position.Fili.fili_key_fili)
										.OrderBy(bestellPositionenFuerFiliale => bestellPositionenFuerFiliale.Key)
										.Select(bestellPositionenFuerFiliale => new EdiBestellung
										{
											Positionen = new ObservableCollection<EdiBestellungPosition>(bestellPositionenFuerFiliale)
										});
		}
	}
}
