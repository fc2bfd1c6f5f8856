/*
 * Maps a format code string to a new envelope instance, but only when IOrdersDatei is requested;
 * any other request yields null.
 */
using GlobaleDefinitionen;


namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
	public class OrdersNachrichtUmschlagFabrik : IFabrik
	{
		public T Erzeuge<T>() where T : class
		{
			// The parameterless overload never creates anything and always returns null.
			return default(T);
		}

		public T Erzeuge<T>(object parameter) where T : class
		{
			// A parameter that is not a string becomes empty and matches no case. Matching is
			// exact and case-sensitive, so "dcc" also returns null.
			var typ = parameter is string ? (string)parameter : string.Empty;

			switch (typ)
			{
				case "DCC":
					return _ErzeugeOrdersNachrichtUmschlagFuerDcc<T>();
				case "ECC":
					return _ErzeugeOrdersNachrichtUmschlagFuerEcc<T>();
				case "FUN":
					return _ErzeugeOrdersNachrichtUmschlagFuerFun<T>();
				case "BTE":
					return _ErzeugeOrdersNachrichtUmschlagFuerBte<T>();
			}
			return default(T);
		}

		private T _ErzeugeOrdersNachrichtUmschlagFuerDcc<T>() where T : class
		{
			// Only an exact request for IOrdersDatei creates an instance. Asking for the concrete
			// type, or for any other interface it might implement, returns null.
			if (typeof(T) == typeof(IOrdersDatei))
			{
				return new Implementationen.Edifact.Export.Orders.DCC.OrdersNachrichtUmschlag() as T;
			}

			return default(T);
		}

		private T _ErzeugeOrdersNachrichtUmschlagFuerEcc<T>() where T : class
		{
			if (typeof(T) == typeof(IOrdersDatei))
			{
				return new Implementationen.Edifact.Export.Orders.ECC.OrdersNachrichtUmschlag() as T;
			}

			return default(T);
		}

		private T _ErzeugeOrdersNachrichtUmschlagFuerFun<T>() where T : class
		{
			if (typeof(T) == typeof(IOrdersDatei))
			{
				return new Implementationen.Edifact.Export.Orders.FUN.OrdersNachrichtUmschlag() as T;
			}

			return default(T);
		}

		private T _ErzeugeOrdersNachrichtUmschlagFuerBte<T>() where T : class
		{
			if (typeof(T) == typeof(IOrdersDatei))
			{
				return new Implementationen.Edifact.Export.Orders.BTE.OrdersNachrichtUmschlag() as T;
			}

			return default(T);
		}
	}
}
