using System.Configuration;

namespace Intuit.Jalrato.Map.HelpSystem.HelpUtilities.Configuration
{
    /// <summary>
    /// Reads the help settings that the host keeps in the appSettings of its configuration file.
    /// Only one instance exists, reached through GetInstance.
    /// </summary>
    public class ValueRetriever
    {
        private static readonly ValueRetriever _instance = new ValueRetriever();

        private ValueRetriever()
        {
        }

        /// <summary>
        /// Returns the process-wide ValueRetriever.
        /// </summary>
        /// <returns>The instance of ValueRetriever</returns>
        public static ValueRetriever GetInstance()
        {
            return _instance;
        }

        /// <summary>
        /// Gets the value the host's configuration holds under the given name.
        /// </summary>
        /// <param name="name">Name of the setting</param>
        /// <returns>The value, or null when the setting is not present</returns>
        public string GetStringValue(string name)
        {
            return ConfigurationManager.AppSettings[name];
        }
    }
}
