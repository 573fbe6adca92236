// Stand-in for the BrowserCore embedded browser library, which cannot be had here. It renders
// nothing and loads no page: where it is asked to load a page or run script, it writes one line
// saying so to the console.
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using BrowserCore.Interfaces;

namespace BrowserCore.Interfaces
{
    /// <summary>
    /// Receives the browser's log messages.
    /// </summary>
    public interface IBrowserLogger
    {
        void Debug(string message);
        void Error(string message);
        void Info(string message);
        void Warning(string message);
    }
}

namespace BrowserCore
{
    /// <summary>
    /// Creates the embedded browsers and runs script in them.
    /// </summary>
    public class BrowserPlatform
    {
        public static BrowserPlatform Instance { get; } = new BrowserPlatform();

        /// <summary>
        /// Makes a .NET type reachable from page script; returns the name the type is known by.
        /// </summary>
        public string RegisterJSType(Type type)
        {
            return type.FullName;
        }

        /// <summary>
        /// Takes the browser settings and the logger that receives the browser's messages.
        /// </summary>
        public void Initialize(string coreConfig, string engineConfig, IBrowserLogger logger)
        {
            logger.Info("BrowserCore stand-in initialised; no browser engine is loaded.");
        }

        /// <summary>
        /// Creates a browser control under the parent window for the page that config.url names.
        /// </summary>
        public UserControl createBrowserControlEx(IntPtr parent, dynamic config, object options)
        {
            object settings = config;
            return new BrowserCoreControl(new EmbeddedBrowser((string)((IDictionary<string, object>)settings)["url"]));
        }

        /// <summary>
        /// Runs script in the page of the browser with the given id.
        /// </summary>
        public void ExecuteJavaScript(string browserInstanceId, string script)
        {
            Console.WriteLine("BrowserCore stand-in: would run script in browser " + browserInstanceId + ": " + script);
        }
    }

    /// <summary>
    /// The control that createBrowserControlEx returns.
    /// </summary>
    public class BrowserCoreControl : UserControl
    {
        public BrowserCoreControl(EmbeddedBrowser browserControl)
        {
            BrowserControl = browserControl;
            browserControl.Reload(false);
        }

        public EmbeddedBrowser BrowserControl { get; }
    }

    /// <summary>
    /// The browser inside a BrowserCoreControl.
    /// </summary>
    public class EmbeddedBrowser
    {
        private readonly string url;

        public EmbeddedBrowser(string url)
        {
            this.url = url;
        }

        /// <summary>
        /// Loads the page again.
        /// </summary>
        public void Reload(bool ignoreCache)
        {
            Console.WriteLine("BrowserCore stand-in: would load page " + url);
        }
    }
}
