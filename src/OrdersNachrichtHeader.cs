namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
	/// <summary>
	/// Message header segment that pairs the given reference with a new
	/// OrdersNachrichtIdentifizierer.
	/// </summary>
	public class OrdersNachrichtHeader : NachrichtHeader
	{
		public OrdersNachrichtHeader(OrdersNachrichtReferenz nachrichtReferenz)
			: base(nachrichtReferenz, new OrdersNachrichtIdentifizierer())
		{
		}
	}
}
