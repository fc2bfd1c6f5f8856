namespace ElvoNex.Implementationen.Edifact.Export.Orders.Umschlag
{
	/// <summary>
	/// Builds the UNZ interchange trailer from the number of messages followed by the interchange
	/// reference element.
	/// </summary>
	public class OrdersNachrichtUmschlagTerminator : Segment
	{
		public OrdersNachrichtUmschlagTerminator(AnzahlDatenElement anzahlNachrichten, OrdersDatenaustauschReferenz datenaustauschReferenz)
			: base("UNZ")
		{
			_Elemente.Add(anzahlNachrichten);
			_Elemente.Add(datenaustauschReferenz);
		}
	}
}
