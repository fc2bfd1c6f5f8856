/*
 * Holds one process-wide WinWaResourcenManager, created when the class is first used.
 */
namespace ElvoNex.Resourcen
{
    public static class StaticsResourcen
    {
        public static IWinWaResourcenManager Resourcen { get; } = new WinWaResourcenManager();
    }
}
