using Intuit.Jalrato.Map.HelpSystem.HelpUtilities.Logging;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Utils;
using System;
using System.Collections.Generic;
using WindowsDesktopNativeShell.Model;
using WindowsDesktopNativeShell.View;

namespace Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Model
{
    /// <summary>
    /// Class to expose the C# objects for embedded browser access
    /// QBHelpLogic can be accessed in a JavaScript method using getWrapperObject("QBHelpLogic")
    /// </summary>
    public class QBHelpPlatformNativeProvider : IPlatformNativeProvider
    {
        private QBHelpLogic qbHelpLogic = null;
        private WebBrowserControl mWebBrowserControl = null;

        public QBHelpPlatformNativeProvider()
        {
        }

        /// <summary>
        /// Authentication is not supported by this provider.
        /// </summary>
        public void Authenticate()
        {
            // These members all throw NotSupportedException. The shell is launched through
            // GetUnAuthenticatedShellOptions, and the code here never calls them.
            throw new NotSupportedException();
        }

        /// <summary>
        /// GraphQL execution is not supported by this provider.
        /// </summary>
        public string ExecuteGraphQL(string query)
        {
            throw new NotSupportedException();
        }

        public string ExecuteNativeCmd(string cmdString, bool delayed)
        {
            throw new NotSupportedException();
        }

        public string GetPluginConfig(string pluginId)
        {
            throw new NotSupportedException();
        }
        
        /// <summary>
        /// Returns an instance of the respective class which exposes members to embedded html.
        /// The returned instance of the class will have methods and members of ComVisible attribute.
        /// </summary>
        /// <param name="className">Name of the Class which will be accessed by the embedded html</param>
        public object GetWrapperObject(String className)
        {
            // Known names return the process-wide QBHelpLogic singleton. An unknown name returns
            // an empty string instead of null, so a direct cast to QBHelpLogic throws
            // InvalidCastException.
            switch (className)
            {
                case "QBHelpLogic":
                    return QBHelpLogic.Instance;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Traces message from the helloplugin JS side to the DIH Native side for debugging purpose
        /// </summary>
        /// <param name="level">LogLevel from the JS side.</param>
        /// <param name="msg">Message string from the JS side.</param>
        public void TraceMessage(LogLevel level, string msg) //To track Log messages and error messages from Plugin.
        {
            switch (level)
            {
                // info and log both go to the info log, warn and error both go to error tracking,
                // and any other level is logged as info.
                case LogLevel.info: //Level set to Info.
                    HelpLog.LogInfo(msg);
                    break;
                case LogLevel.log: //Level set to Log.
                    HelpLog.LogInfo(msg);
                    break;
                case LogLevel.warn: //Level set to warn.
                    HelpTracking.TrackingInstance.LogError("OIHSError", msg);
                    break;
                case LogLevel.error: //Level set to Error.
                    HelpTracking.TrackingInstance.LogError("OIHSError", msg);
                    break;
                default:
                    HelpLog.LogInfo(msg);
                    break;
            }
        }

        public string GetCompanyAuthId()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the Helper Classes to the Embedde html using C# to JS Bridge
        /// </summary>
        public Dictionary<string, object> GetBizInterops()
        {
            var Wrapper = new Dictionary<string, object>();
            // Registered under the same name that GetWrapperObject accepts, so script and native
            // code share one instance.
            Wrapper.Add("QBHelpLogic", QBHelpLogic.Instance);
            return Wrapper;
        }

        /// <summary>
        /// Sets and gets the WebbrowserControl
        /// </summary>
        public WebBrowserControl BrowserControl
        {
            get
            {
                return mWebBrowserControl;
            }
            set
            {
                // Assigning the same control again is a no-op.
                if (mWebBrowserControl != value)
                {
                    mWebBrowserControl = value;
                }
            }
        }
    }
}
