using System;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
	/// <summary>
	/// Date segment that writes only the calendar date as yyyyMMdd with format code "102", dropping
	/// the time of day.
	/// </summary>
	public class OrdersNachrichtDatum : NachrichtDatum
	{
		public OrdersNachrichtDatum(DatumFunktion function, DateTime dateTime)
			: base(function, dateTime.ToString("yyyyMMdd"), "102")
		{
		}
	}
}
