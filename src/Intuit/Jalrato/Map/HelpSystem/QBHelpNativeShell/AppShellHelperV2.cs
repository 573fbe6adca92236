/*
 * Sets up and drives an embedded browser that hosts the help plugin page. SetBrowserCoreConfig
 * must run first: it builds the dynamic config, picks the plugin URL from settings, registers
 * QBHelpLogicAdpater as a script-visible type, creates a browser instance id and initializes
 * BrowserPlatform. GetHelpPluginControl then builds the control from that config. GoToBookMark and
 * NotifyContextChange first store data in QBHelpLogic's shared state through a new adapter, then
 * run a script function in the browser identified by browserInstanceId. Every method that catches
 * an exception logs it through HelpLog and rethrows it.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Windows.Controls;
using BrowserCore;
using BrowserCore.Interfaces;
using Intuit.Jalrato.Map.HelpSystem.HelpUtilities.Configuration;
using Intuit.Jalrato.Map.HelpSystem.HelpUtilities.Logging;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Interfaces;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Model;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Utils;
using QBHelpNativeShell.Utils;
using QuickBooks.AppShell;
using System;

namespace Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell
{
    public class AppShellHelperV2 : IAppShellHelper
    {
        /// <summary>
        /// Passed to BrowserPlatform.Initialize, so the platform's own error, info and warning
        /// messages reach HelpLog.
        /// </summary>
        private IBrowserLogger appShellV2Logger = new AppShellV2Logger();
        /// <summary>
        /// Stays null until SetBrowserCoreConfig runs; while it is null GetHelpPluginControl only
        /// logs an error and hands back a null control.
        /// </summary>
        private dynamic config = null;
        /// <summary>
        /// Set by SetBrowserCoreConfig and used as the target of every ExecuteJavaScript call, so
        /// scripts sent before that call carry a null id.
        /// </summary>
        private string browserInstanceId = null;

        const string PLUGIN_ROUTE_PATH = "qbdt/selfHelpV2"; 
        const string QBHELP_PLUGIN_DOMAIN = "https://help-plugin.example/app/";
        const string QBHELP_E2E_PLUGIN_DOMAIN = "https://help-plugin-e2e.example/app/";

        public void GetHelpPluginControl(IntPtr parentWindow, out UserControl control)
        {
            try
            {
                // Assigned first so the out parameter holds null on the logged-failure path.
                control = null;

                BrowserPlatform browserPlatform = BrowserPlatform.Instance;

                if (browserPlatform != null && config != null)
                {
                    control = browserPlatform.createBrowserControlEx(parentWindow, config, null);
                }
                else
                {
                    HelpLog.LogError("AppShellHelperV2.GetHelpPluginControl() : Failed.");
                }
            } catch (Exception e)
            {
                HelpLog.LogError("OIHS V2 Exception: AppShellHelperV2.GetHelpPluginControl() -" + e.ToString());
                throw e;
            }
        }

        public QBHelpLogic GetQBHelpLogicInstance()
        {
            return QBHelpLogic.Instance;
        }

        public void GoToBookMark(string topic, BookMarkType bookMarkType)
        {
            try
            {
                // Writes the topic and type into shared state before the script runs, so the page
                // can read them back through the adapter's getters.
                SetBookMarkData(topic, bookMarkType);

                BrowserPlatform browserPlatform = BrowserPlatform.Instance;
                if (browserPlatform != null)
                {
                    // Builds a call such as GoToBookMark('It\'s', 2) from topic "It's" and a type
                    // whose value is 2; a null topic becomes GoToBookMark('', 2) because
                    // concatenating null adds nothing.
                    browserPlatform.ExecuteJavaScript(browserInstanceId, "GoToBookMark('" + EscapeForJavaScript(topic) + "', " + (int)bookMarkType + ")");
                }
                else
                {
                    HelpLog.LogError("AppShellHelperV2.GoToBookMark() : Call to Go To BookMark Failed.");
                }
            }
            catch (Exception e)
            {
                HelpLog.LogError("OIHS V2 Exception: AppShellHelperV2.GoToBookMark() - " + e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// Backslashes are doubled first so the backslashes added for quotes and line breaks are
        /// not doubled again: a\b'c becomes a\\b\'c, which stays one single-quoted script string.
        /// </summary>
        private static string EscapeForJavaScript(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        public void NotifyContextChange(string productData)
        {
            // Runs outside the try, so a failure while storing the product data is not logged
            // here.
            QBHelpLogicAdpater qbHelpLogicAdpater = new QBHelpLogicAdpater();
            qbHelpLogicAdpater.setProductData(productData);

            try
            {
                BrowserPlatform browserPlatform = BrowserPlatform.Instance;
                if (browserPlatform != null)
                {
                    browserPlatform.ExecuteJavaScript(browserInstanceId, "NotifyContextChange()");
                }
                else
                {
                    HelpLog.LogError("AppShellHelperV2.NotifyContextChange() : QBDT Context Change notification could not be sent.");
                }
            }
            catch (Exception e)
            {
                HelpLog.LogError("OIHS V2 Exception: AppShellHelperV2.NotifyContextChange() - " + e.ToString());
                throw e;
            }
        }

        public void RefreshControl(UserControl control)
        {
            try
            {
                // Only a BrowserCoreControl can be reloaded; any other control, or null, is just
                // logged.
                if (control is BrowserCoreControl)
                {
                    (control as BrowserCoreControl).BrowserControl.Reload(false);
                }
                else
                {
                    HelpLog.LogError("AppShellHelperV2.RefreshControl() : Could not refresh UserControl.");
                }
            }
            catch (Exception e)
            {
                HelpLog.LogError("OIHS V2 Exception: AppShellHelperV2.RefreshControl() - " + e.ToString());
                throw e;
            }
        }

        public void SetBookMarkData(string topic, BookMarkType bookMarkType)
        {
            QBHelpLogicAdpater qbHelpLogicAdpater = new QBHelpLogicAdpater();
            qbHelpLogicAdpater.setBookMarkTopic(topic);
            qbHelpLogicAdpater.setBookMarkType(bookMarkType);
        }

        public void SetBrowserCoreConfig(string pluginID, string jsObjectName, bool isAuthReqd, string windowType, string windowTitle, int NativeWindowWidth, int NativeWindowHeight, bool bringMDIWindowOnTop )
        {
            try
            {
                // A fresh config replaces any earlier one, so calling this again discards the
                // previous settings.
                config = new ExpandoObject();

                config.pluginid = pluginID;

                string domainName = string.Empty;
                string qbHelpE2E = ValueRetriever.GetInstance().GetStringValue("QBHelpV2E2EEnabled");
                // Only the exact value "1" selects the E2E domain; otherwise the configured domain
                // is used, and the built-in default if that setting is empty.
                if (!string.IsNullOrEmpty(qbHelpE2E) && qbHelpE2E.Equals("1"))
                {
                    domainName = QBHELP_E2E_PLUGIN_DOMAIN;
                }
                else
                {
                    domainName = ValueRetriever.GetInstance().GetStringValue("QBHelpV2PluginDomain");
                    if (string.IsNullOrEmpty(domainName))
                    {
                        domainName = QBHELP_PLUGIN_DOMAIN;
                    }
                }
                string route_path = ValueRetriever.GetInstance().GetStringValue("QBHelpV2PluginRoutePath");
                // The URL is a plain concatenation with no separator added, so the domain must end
                // with "/"; with no settings the URL is QBHELP_PLUGIN_DOMAIN followed by
                // qbdt/selfHelpV2.
                if(route_path==null || route_path.Length<=0) route_path = PLUGIN_ROUTE_PATH;

                config.url = domainName + route_path;
                // An empty string is stored when authentication is required and "None" when it is
                // not.
                config.auth = isAuthReqd ? "" : "None";

                config.windowtype = windowType;
                config.windowtitle = windowTitle;
                config.minwidth = NativeWindowWidth;
                config.minheight = NativeWindowHeight;
                config.bringMDIWindowOnTop = bringMDIWindowOnTop;

                //These are static configs that we will always have
                BrowserPlatform browserPlatform = BrowserPlatform.Instance;
                String jsTypeName = browserPlatform.RegisterJSType(typeof(QBHelpLogicAdpater));
                dynamic jsObjectExpando = new ExpandoObject();
                var jsObjects = jsObjectExpando as IDictionary<String, Object>;
                // Maps the name the platform gave the adapter type to the caller's jsObjectName.
                jsObjects.Add(jsTypeName, jsObjectName);

                config.JsObjects = jsObjectExpando;
                // Each call takes a new id and overwrites the field, so later scripts go only to
                // the browser built from the newest config.
                browserInstanceId = AppshellIdGenerator.Instance.getID();
                config.BrowserInstanceId = browserInstanceId;
                var browserCoreConfig = ValueRetriever.GetInstance().GetStringValue("BrowserCoreConfig");
                var browserEngineConfig = ValueRetriever.GetInstance().GetStringValue("BrowserEngineConfig");

                // Runs after the config is complete, passing the raw setting strings and the
                // logger.
                browserPlatform.Initialize(browserCoreConfig, browserEngineConfig, appShellV2Logger);
            }
            catch (Exception e)
            {
                HelpLog.LogError("OIHS V2 Exception: AppShellHelperV2.SetBrowserCoreConfig() - " + e.ToString());
                throw e;
            }
        }

        public void SetQBProductData(string productData)
        {
            QBHelpLogicAdpater qbHelpLogicAdpater = new QBHelpLogicAdpater();
            qbHelpLogicAdpater.setProductData(productData);
        }
    }
}
