using GlobaleDefinitionen;

namespace ElvoNex.Implementationen.Edifact.Import
{
	/// <summary>
	/// Event-Argumente für das <see cref="IEdifactWandler.NachrichtVerarbeitet"/>-Event.
	/// </summary>
	public class EdifactNachrichtVerarbeitetArgs
	{
		/// <summary>
		/// Gibt an ob der Wandler erfolgreich mit seiner Aufgabe beendet wurde.
		/// </summary>
		public bool Erfolgreich { get; set; }

		// Nur Verwenden wenn <see cref="Erfolgreich"/> = false
		/// <summary>
		/// Gibt an was schief gegangen ist.
		/// </summary>
		public FehlerObjekt Fehler { get; set; }
	}
}
