// Stand-in for the host's AppshellIdGenerator, which the help panel cannot get outside the host.
// It hands out a new Guid for each browser instance.
using System;

namespace QuickBooks.AppShell
{
    /// <summary>
    /// Gives each embedded browser instance an id of its own.
    /// </summary>
    public class AppshellIdGenerator
    {
        /// <summary>
        /// The process-wide generator.
        /// </summary>
        public static AppshellIdGenerator Instance { get; } = new AppshellIdGenerator();

        /// <summary>
        /// Returns a new unique id on every call.
        /// </summary>
        public string getID()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
