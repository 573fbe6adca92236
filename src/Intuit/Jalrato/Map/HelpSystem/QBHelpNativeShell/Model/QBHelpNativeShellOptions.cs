/*
 * Builds the launch settings for the help AppShell window from constructor arguments and
 * configuration values read through ValueRetriever, falling back to built-in constants where a
 * value is missing. The constructor stores window geometry and flags, composes the plugin URL from
 * a base URL and a plugin path, creates the native provider and then the config provider, which
 * needs a local folder for the downloaded JS bridge. GetNativeShellOptions later copies these
 * fields into the native shell library's option objects, so ParentWindow has to be set before that
 * call for the handle to reach the shell.
 */
using Intuit.Jalrato.Map.HelpSystem.HelpUtilities.Configuration;
using Intuit.Jalrato.Map.HelpSystem.HelpUtilities.Logging;
using System;
using System.IO;
using WindowsDesktopNativeShell.Factory;
using WindowsDesktopNativeShell.Model;
using WindowsDesktopNativeShell.Services;
using WindowsDesktopNativeShell.Utils.LogHelper;
using WindowsDesktopNativeShell.ViewModel;

namespace Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Model
{
    public class QBHelpNativeShellOptions
    {

        private bool shutdownCEF = false;
        private BrowserType browserType;
        private bool isAuthenticationrequired = true;
        private bool setLocalPluginJS;
        private const string PLUGIN_URL = @"qbdt/selfHelp";
        private const string APPSHELL_BASE_URL = "https://appshell.example/app/";
        private const string JSBRIDGE_URL = @"https://cdn.example/WDNS/1.0.0/DesktopNativeShell.js";
        private string pluginURL;

        private string platformVersion;

        private IntPtr parentWindow = IntPtr.Zero;
        private NativeConfigProvider nativeConfigProvider;
        public QBHelpPlatformNativeProvider qbHelpNativeProvider;      

        private string nativeWindowHeight;
        private string nativeWindowWidth;

        private string nativeWindowTitle;
        private bool showNavBarinWindow;

        private string positionTop;
        private string positionLeft;

        private bool isModalWindow;

        private bool allowMove;

        private string localPluginRegisterDetails;
        private bool isSrollBarDisable;

        /// <summary>
        /// Sets options.
        /// </summary>
        /// <param name="useIE">0: Launches AppShell in CEF environment, 1: Launches AppShell in IE environment</param>
        /// <param name="WindowTitle"> title of the window</param>
        /// <param name="showNavBar">true for Visibility of the NavBar, false for no visibility of NavBar.</param>
        /// <param name="isAuthReqd"> 1 for Authentication required; 0 for Authentication not required;</param>
        /// <param name="NativeWindowHeight"> Height of the Native Window</param>
        /// <param name="NativeWindowWidth">Width of the Native Window</param>
        /// <param name="setLocalPluginJs"> If true, sets the environment variable JS_IN_MEMORY_FILE_PATH_OVERRIDE.</param>
        public QBHelpNativeShellOptions(IntPtr parentWindow, int useIE, string WindowTitle,
            bool showNavBar, bool isAuthReqd, bool ShudownCEF, string NativeWindowHeight = "600",
            string NativeWindowWidth = "400",string PositionTop="100", string PositionLeft="100", bool setLocalPluginJS = false, 
            bool isModalWindow = false, bool allowMove = true, bool isScrollDisable = true, string experimentName = "")
        {
            // The integer is cast without a range check, so any value is accepted; later only
            // equality with BrowserType.CEF matters, when UseCEF is set.
            browserType = (BrowserType)useIE;
            shutdownCEF = ShudownCEF;
            nativeWindowHeight = NativeWindowHeight;
            nativeWindowWidth = NativeWindowWidth;
            platformVersion = ValueRetriever.GetInstance().GetStringValue("VersionString");
            // A missing VersionString value becomes an empty string so that the platform version
            // handed to WindowOptions is never null.
            if (platformVersion == null)
            {
                platformVersion = String.Empty;
            }
            nativeWindowTitle = WindowTitle;
            showNavBarinWindow = showNavBar;
            this.parentWindow = parentWindow;
            positionTop = PositionTop;
            positionLeft = PositionLeft;
            this.setLocalPluginJS = setLocalPluginJS;
            // LocalPluginDetails is read only when local plugin JS is requested; otherwise
            // localPluginRegisterDetails stays null and is passed on as null.
            if (setLocalPluginJS)
            {
                localPluginRegisterDetails = ValueRetriever.GetInstance().GetStringValue("LocalPluginDetails");
                if (localPluginRegisterDetails == null)
                {
                    localPluginRegisterDetails = String.Empty;
                }

            }
            this.isModalWindow = isModalWindow;
            this.allowMove = allowMove;
            this.isSrollBarDisable = isScrollDisable;

            // A missing or empty AppShellBaseURL falls back to the built-in base URL, and
            // PluginURL falls back to the built-in plugin path in the same way.
            string appshellBaseURL = ValueRetriever.GetInstance().GetStringValue("AppShellBaseURL");

            if (String.IsNullOrEmpty(appshellBaseURL))
            {
                appshellBaseURL = APPSHELL_BASE_URL;
            }

            string pluginPath = ValueRetriever.GetInstance().GetStringValue("PluginURL");
            if (string.IsNullOrEmpty(pluginPath))
                pluginPath = PLUGIN_URL;

            // Only the exact value "1" appends the query string; a missing value or anything else
            // leaves the path as it is.
            string isLocalPlugin = ValueRetriever.GetInstance().GetStringValue("IsLocalPlugin");
            if (!string.IsNullOrEmpty(isLocalPlugin))
            {
                if (isLocalPlugin == "1") //Plugin loads from single file in offline mode.
                {
                    pluginPath = pluginPath + "?localguest=true";
                }
            }

            pluginURL = appshellBaseURL + pluginPath;

            // The provider must exist before InitialiseConfigProvider runs, because that method
            // reads qbHelpNativeProvider.TraceMessage; swapping the two steps would throw a
            // NullReferenceException.
            qbHelpNativeProvider = new QBHelpPlatformNativeProvider();
            isAuthenticationrequired = isAuthReqd;

            if (nativeConfigProvider == null)
            {

                InitialiseConfigProvider(experimentName);
            }
           
        }

        /// <summary>
        /// Sets and gets the parent Window
        /// </summary>
        public IntPtr ParentWindow
        {
            get
            {
                return parentWindow;
            }
            set
            {
                if (value != parentWindow)
                {
                    parentWindow = value;
                }
            }
        }

        /// <summary>
        /// Returns the PluginURL. 
        /// </summary>
        public string PluginURL
        {
            get { return pluginURL; }
        }

        /// <summary>
        /// Sets up the JSBridge to be downloaded from CDN and stored in local machine.
        /// </summary>
        private void InitialiseConfigProvider(string experimentName)
        {
            // A null ShellConfig becomes an empty string, while an empty or missing JSBridgeCDNURL
            // falls back to the built-in CDN address.
            string appshellconfig = ValueRetriever.GetInstance().GetStringValue("ShellConfig");
            if (appshellconfig == null)
                appshellconfig = String.Empty;

            string jsBridgeUrl = ValueRetriever.GetInstance().GetStringValue("JSBridgeCDNURL");


            if (String.IsNullOrEmpty(jsBridgeUrl))
                jsBridgeUrl = JSBRIDGE_URL;


            // Passing TraceMessage as the logging callback routes the config provider's messages
            // into the help log and error tracking; the last two arguments are empty strings.
            nativeConfigProvider = ConfigProviderFactory.GetNativeConfigProvider(appshellconfig, qbHelpNativeProvider.TraceMessage, jsBridgeUrl, GetDTShellJSBridgeLocalPath(), experimentName, "", "");
        }

        /// <summary>
        /// Returns Folder in which JS Bridge will be downloaded from CDN and stored.
        /// </summary>
        private static String GetDTShellJSBridgeLocalPath()
        {
            // The folders are created level by level: Intuit\QuickBooks under the common documents
            // folder, then DTShellJSBridge, then the major-version subfolder.
            try
            {
                if (!Directory.Exists(QBDocumentPath))
                    Directory.CreateDirectory(QBDocumentPath);

                if (!Directory.Exists(DTShellJSBridgeLocalPath))
                    Directory.CreateDirectory(DTShellJSBridgeLocalPath);

                if (!Directory.Exists(MajorVersionFolder))
                    Directory.CreateDirectory(MajorVersionFolder);

                // Resetting the attributes to Normal clears flags such as read-only or hidden on
                // the version folder.
                File.SetAttributes(MajorVersionFolder, FileAttributes.Normal);
                
            }
            catch (Exception e)
            {
                //Ignore the error 
                HelpTracking.TrackingInstance.LogError("OIHSError", "Error when getting DT Shell JS bridge :" + e.Message);
            }
                        
            // Any failure above is only logged, and the path is returned anyway, so the caller may
            // receive a folder that does not exist.
            return MajorVersionFolder;
        }


        /// <summary>
        /// Sets up paths for AppShell Plugin Download.
        /// </summary>
        private static string QBDocumentPath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments), @"Intuit\QuickBooks");
            }
        }

        private static string DTShellJSBridgeLocalPath
        {
            get
            {
                return Path.Combine(QBDocumentPath, "DTShellJSBridge");
            }
        }

        public static string MajorVersionFolder
        {
            get
            {
                // The configuration is read again on every access; if QBMajorVersion is missing,
                // combining with an empty string yields the DTShellJSBridge folder itself.
                string majorVersion = ValueRetriever.GetInstance().GetStringValue("QBMajorVersion");
                if (majorVersion == null)
                {
                    majorVersion = String.Empty;
                }
                return Path.Combine(DTShellJSBridgeLocalPath, majorVersion);
            }
        }

        /// <summary>
        /// Sets up the options required for launching AppShell.
        /// </summary>
        /// <returns>Native Shell Options</returns>
        public NativeShellOptions GetNativeShellOptions()
        {
            WindowOptions windowOptions = new WindowOptions();
            windowOptions.Environment = ENV.PUBLISHED;                //AppShell URL is always of Release Env as Preview and PP have invalid https certificate.
            windowOptions.Height = nativeWindowHeight;
            windowOptions.PlatformVersion = platformVersion;
            windowOptions.ShowNavBar = showNavBarinWindow;
            windowOptions.Title = nativeWindowTitle;
            windowOptions.UseCEF = (browserType == BrowserType.CEF);
            windowOptions.Width = nativeWindowWidth;
            windowOptions.ScrollBarDisable = this.isSrollBarDisable;
            // Resizing is fixed to CanMinimize and cannot be changed through the constructor
            // arguments.
            windowOptions.Resize = System.Windows.ResizeMode.CanMinimize;
            windowOptions.ShutdownCEF = shutdownCEF;

            // The library builds its options from the plugin URL, the window options and both
            // providers through its unauthenticated-shell factory method.
            var nativeShellOptions = NativeShellOptionFactory.GetUnAuthenticatedShellOptions(PluginURL, windowOptions, qbHelpNativeProvider, nativeConfigProvider);
            nativeShellOptions.setLocalPluginJS = setLocalPluginJS;
            // A null or empty position leaves the library's own value in place;
            // QBHelpNativeShellHelper passes int.ToString() results, which parse back exactly, but
            // a non-numeric string makes int.Parse throw a FormatException.
            if(!string.IsNullOrEmpty(positionLeft))
            {
                nativeShellOptions.PositionLeft = int.Parse(positionLeft);
            }
            if(!string.IsNullOrEmpty(positionTop))
            {
                nativeShellOptions.PositionTop = int.Parse(positionTop);
            }

            // The handle is copied here, so changing ParentWindow after this call has no effect on
            // options that were already returned.
            nativeShellOptions.ParentHwnd = parentWindow;
            nativeShellOptions.IsModalWindow = isModalWindow;
            nativeShellOptions.AllowMove = allowMove;
            nativeShellOptions.localPluginRegisterDetails = localPluginRegisterDetails;
            return nativeShellOptions;
        }

    }


}
