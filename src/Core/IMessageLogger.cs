namespace Core
{
    /// <summary>
    /// A sink that Core.Debug hands every message to; the console ID picks the in-game console.
    /// </summary>
    public interface IMessageLogger
    {
        void LogError(string message);
        void LogError(int consoleID, string message);
        void LogWarning(int consoleID, string message);
    }
}
