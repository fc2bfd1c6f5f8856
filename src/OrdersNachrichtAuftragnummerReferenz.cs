namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
	/// <summary>
	/// Reference segment that carries the buyer's order number under the KaeuferAuftragNummer
	/// qualifier.
	/// </summary>
	public class OrdersNachrichtAuftragnummerReferenz : NachrichtReferenz
	{
		public OrdersNachrichtAuftragnummerReferenz(string bkopAuftragsnr) : base(ReferenzCodeKennzeichner.KaeuferAuftragNummer, bkopAuftragsnr)
		{
		}
	}
}
