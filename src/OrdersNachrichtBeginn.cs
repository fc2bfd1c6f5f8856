namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
	/// <summary>
	/// Builds the BGM segment: the fixed code "220", then the document ID, then the fixed code "9".
	/// </summary>
	public class OrdersNachrichtBeginn : Segment
	{
		public OrdersNachrichtBeginn(OrdersNachrichtDokumentId dokumentId) : base("BGM")
		{
			_Elemente.Add(new DatenElement("220"));
			_Elemente.Add(dokumentId);
			_Elemente.Add(new DatenElement("9"));
		}
	}
}
