/*
 * Writes the CNT summary line for a FUN envelope: the quoted tag, then the total number of lines
 * and the total quantity over all of its messages, both unquoted.
 */
using System.Collections.Generic;

namespace ElvoNex.Implementationen.Edifact.Export.Orders.FUN
{
	public class CntSegment : ISegment
	{
		private readonly List<Nachricht> _Nachrichten;
		private decimal _GesamtMengeAllerNachrichten;
		private decimal _AnzahlPositionen;

		public CntSegment(List<Nachricht> nachrichten)
		{
			_Nachrichten = nachrichten;
		}

		public string SchreibeElement()
		{
			// Resetting first stops repeated calls from adding to earlier totals. The list is read
			// at call time, so messages added after construction are counted too.
			_SetzeFelderZurueck();

			foreach (var nachricht in _Nachrichten)
				_SummiereMengenUndPositionen(nachricht);

			return string.Format("\"{0}\",{1},{2}", "CNT", _AnzahlPositionen, _GesamtMengeAllerNachrichten);
		}

		private void _SetzeFelderZurueck()
		{
			_GesamtMengeAllerNachrichten = 0;
			_AnzahlPositionen = 0;
		}

		private void _SummiereMengenUndPositionen(Nachricht nachricht)
		{
			// Each message must be an OrdersNachrichtBasis, or the cast throws. For example,
			// messages with 3 lines/10 units and 2 lines/5 units give "CNT",5,15.
			_GesamtMengeAllerNachrichten += ((OrdersNachrichtBasis)nachricht).GesamtMenge;
			_AnzahlPositionen += ((OrdersNachrichtBasis)nachricht).AnzahlPositionen;
		}
	}
}
