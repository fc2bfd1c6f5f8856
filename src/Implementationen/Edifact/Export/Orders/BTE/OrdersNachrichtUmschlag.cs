using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ElvoNex.Resourcen;
using GlobaleDefinitionen;


namespace ElvoNex.Implementationen.Edifact.Export.Orders.BTE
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
			return new DCC.OrdersNachricht(_Resourcen, erstellungsZeit, bestellung, _AuftragsnummerErsteller);
		}

		protected override IEnumerable<EdiBestellung> _ErstelleBestellungen(EdiBestellung bestellung)
		{
			var bestellungen = bestellung.Positionen
										.GroupBy(position => position.Fili.fili_key_fili)
										.OrderBy(bestellPositionenFuerFiliale => bestellPositionenFuerFiliale.Key)
										.Select(bestellPositionenFuerFiliale => new EdiBestellung
										{
											Positionen = new ObservableCollection<EdiBestellungPosition>(bestellPositionenFuerFiliale)
										});

			return bestellungen;
		}
	}
}
