namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
	/// <summary>
	/// Quantity segment that always uses the Bestellmenge qualifier.
	/// </summary>
	public class OrdersNachrichtMenge : NachrichtMenge
	{
		public OrdersNachrichtMenge(decimal menge)
			: base(MengenTypKennzeichner.Bestellmenge, menge)
		{
		}
	}
}
