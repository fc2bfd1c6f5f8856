/*
 * Handler signature for the IEdifactWandler NachrichtVerarbeitet event, taking sender and
 * EdifactNachrichtVerarbeitetArgs.
 */
namespace ElvoNex.Implementationen.Edifact.Import
{
    public delegate void EdifactNachrichtVerarbeitet(object sender, EdifactNachrichtVerarbeitetArgs args);
}
