namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
	/// <summary>
	/// Trailer segment for one ORDERS message; it passes the segment count and message reference
	/// unchanged to NachrichtTerminator.
	/// </summary>
	public class OrdersNachrichtTerminator : NachrichtTerminator
	{
		public OrdersNachrichtTerminator(AnzahlDatenElement anzahlSegmenteInDerNachricht, OrdersNachrichtReferenz nachrichtReferenz)
			: base(anzahlSegmenteInDerNachricht, nachrichtReferenz)
		{
		}
	}
}
