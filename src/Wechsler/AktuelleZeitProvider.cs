using System;

namespace ElvoNex.Implementationen.Edifact.Export.Orders
{
	/// <summary>
	/// Returns the current local time from DateTime.Now, not UTC, through IAktuelleZeitProvider.
	/// </summary>
	public class AktuelleZeitProvider : IAktuelleZeitProvider
	{
		public DateTime AktuelleZeit()
		{
			return DateTime.Now;
		}
	}
}
