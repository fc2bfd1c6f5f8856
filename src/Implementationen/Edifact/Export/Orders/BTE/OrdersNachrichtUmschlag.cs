namespace ElvoNex.Implementationen.Edifact.Export.Orders.BTE
{
	// Die BTE-Mail trägt dieselbe EDIFACT-Nachricht wie DCC, nur der Dateiname (DateinamenErstellerBte) ist ein anderer.
	public class OrdersNachrichtUmschlag : DCC.OrdersNachrichtUmschlag
	{
		public OrdersNachrichtUmschlag()
		{
		}

		public OrdersNachrichtUmschlag(IAuftragsnummerErsteller auftragsnummerErsteller) : base(auftragsnummerErsteller)
		{
		}
	}
}
