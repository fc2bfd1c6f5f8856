/*
 * Builds the UNB interchange header segment with these elements in order: syntax identifier UNOC
 * version 3, sender GLN, recipient GLN, creation time and the interchange reference element.
 */
using System;

namespace ElvoNex.Implementationen.Edifact.Export.Orders.Umschlag
{
	public class OrdersNachrichtUmschlagHeader : Segment
	{
		public OrdersNachrichtUmschlagHeader(string mansIlNummer, string empfaengerGln, DateTime erstellungsZeit, OrdersDatenaustauschReferenz datenaustauschReferenz) : base("UNB")
		{
			_Elemente.Add(new DatenElement("UNOC", "3"));

			_Elemente.Add(new NachrichtSender(mansIlNummer));
			_Elemente.Add(new NachrichtEmpfaenger(empfaengerGln));
			_Elemente.Add(new NachrichtUmschlagErstellungszeit(erstellungsZeit));
			_Elemente.Add(datenaustauschReferenz);
		}
	}
}
