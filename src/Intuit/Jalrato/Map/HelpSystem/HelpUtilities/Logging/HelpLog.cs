using System.Diagnostics;

namespace Intuit.Jalrato.Map.HelpSystem.HelpUtilities.Logging
{
    /// <summary>
    /// Writes help messages to the trace listeners configured by the host, at the matching level.
    /// </summary>
    public static class HelpLog
    {
        /// <summary>
        /// Logs an error message.
        /// </summary>
        /// <param name="message">message to be logged.</param>
        public static void LogError(string message)
        {
            Trace.TraceError(message);
        }

        /// <summary>
        /// Logs an informational message.
        /// </summary>
        /// <param name="message">message to be logged.</param>
        public static void LogInfo(string message)
        {
            Trace.TraceInformation(message);
        }

        /// <summary>
        /// Logs a warning message.
        /// </summary>
        /// <param name="message">message to be logged.</param>
        public static void LogWarning(string message)
        {
            Trace.TraceWarning(message);
        }
    }
}
