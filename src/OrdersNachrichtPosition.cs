namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
	/// <summary>
	/// Line item segment built from the counter passed in, the KeineAktion action request and the
	/// EAN-13.
	/// </summary>
	public class OrdersNachrichtPosition : NachrichtPosition
	{
		public OrdersNachrichtPosition(int positionZaehler, string aeanEan13)
			: base(positionZaehler, AktionAnfrage.KeineAktion, aeanEan13)
		{
		}
	}
}
