using System.Collections.Generic;

namespace Core
{
    /// <summary>
    /// Log entry point of the game: every message goes to each added logger, which routes it by
    /// console ID. With no logger added yet, messages go to the engine log.
    /// </summary>
    public static class Debug
    {
        private static readonly List<IMessageLogger> loggers = new List<IMessageLogger>();

        /// <summary>
        /// A logger replaces one of its own type, so repeated setup does not double the output.
        /// </summary>
        public static void AddLogger(IMessageLogger logger)
        {
            loggers.RemoveAll(l => l.GetType() == logger.GetType());
            loggers.Add(logger);
        }

        public static void LogWarning(int consoleID, string message)
        {
            if (loggers.Count == 0) { UnityEngine.Debug.LogWarning(message); return; }
            foreach (IMessageLogger logger in loggers) logger.LogWarning(consoleID, message);
        }

        public static void LogError(string message)
        {
            if (loggers.Count == 0) { UnityEngine.Debug.LogError(message); return; }
            foreach (IMessageLogger logger in loggers) logger.LogError(message);
        }

        public static void LogError(int consoleID, string message)
        {
            if (loggers.Count == 0) { UnityEngine.Debug.LogError(message); return; }
            foreach (IMessageLogger logger in loggers) logger.LogError(consoleID, message);
        }
    }
}
