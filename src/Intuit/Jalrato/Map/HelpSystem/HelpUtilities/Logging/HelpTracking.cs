using System.Diagnostics;

namespace Intuit.Jalrato.Map.HelpSystem.HelpUtilities.Logging
{
    /// <summary>
    /// Records tracked help events and categorised errors on the trace listeners configured by the
    /// host. Only one instance exists, reached through TrackingInstance.
    /// </summary>
    public class HelpTracking
    {
        private static readonly HelpTracking _trackingInstance = new HelpTracking();

        private HelpTracking()
        {
        }

        /// <summary>
        /// Returns the process-wide HelpTracking.
        /// </summary>
        public static HelpTracking TrackingInstance
        {
            get
            {
                return _trackingInstance;
            }
        }

        /// <summary>
        /// Tracks an error under a category.
        /// </summary>
        /// <param name="category">Category of the error, e.g. OIHSError</param>
        /// <param name="message">Error text</param>
        public void LogError(string category, string message)
        {
            Trace.TraceError("{0}: {1}", category, message);
        }

        /// <summary>
        /// Tracks an event with its data.
        /// </summary>
        /// <param name="eventName">Name of the tracked event</param>
        /// <param name="data">Data recorded with the event</param>
        public void DoTracking(string eventName, string data)
        {
            Trace.TraceInformation("{0}: {1}", eventName, data);
        }
    }
}
