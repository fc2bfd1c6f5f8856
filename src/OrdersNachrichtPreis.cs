namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
	/// <summary>
	/// Price segment: a net calculation price given as the expected unit price, with null as the
	/// third base argument.
	/// </summary>
	public class OrdersNachrichtPreis : NachrichtPreis
	{
		public OrdersNachrichtPreis(decimal bpagEk)
			: base(PreisKennzeichner.KalkulationNetto, bpagEk, null, PreisAngabe.ErwarteterStueckPreis)
		{
		}
	}
}
