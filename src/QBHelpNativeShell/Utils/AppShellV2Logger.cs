using BrowserCore.Interfaces;
using Intuit.Jalrato.Map.HelpSystem.HelpUtilities.Logging;

namespace QBHelpNativeShell.Utils
{
    /// <summary>
    /// Forwards browser log messages to the product's help log; Debug output is dropped, the other
    /// levels map one-to-one onto HelpLog.
    /// </summary>
    public class AppShellV2Logger: IBrowserLogger
    {
        /// <summary>
        /// Debug logger.
        /// </summary>
        /// <param name="message">message to be logged.</param>
        public void Debug(string message)
        {
        }
        /// <summary>
        /// Error logger.
        /// </summary>
        /// <param name="message">message to be logged.</param>
        public void Error(string message)
        {
            // Error, Info and Warning each pass the message through unchanged, so level filtering
            // is left to HelpLog.
            HelpLog.LogError(message);
        }
        /// <summary>
        /// Info logger.
        /// </summary>
        /// <param name="message">message to be logged.</param>
        public void Info(string message)
        {
            HelpLog.LogInfo(message);
        }
        /// <summary>
        /// Warning logger.
        /// </summary>
        /// <param name="message">message to be logged.</param>
        public void Warning(string message)
        {
            HelpLog.LogWarning(message);
        }
    }
}
