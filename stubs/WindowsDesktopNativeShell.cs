// Stand-in for the WindowsDesktopNativeShell embedded shell library, which cannot be had here. It
// renders nothing and loads no page: where it is asked to load a page or run script, it writes one
// line saying so to the console.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using WindowsDesktopNativeShell.Model;
using WindowsDesktopNativeShell.Services;
using WindowsDesktopNativeShell.Utils.LogHelper;
using WindowsDesktopNativeShell.View;

namespace WindowsDesktopNativeShell.Model
{
    public enum ENV
    {
        PUBLISHED
    }

    public enum LogLevel
    {
        info,
        log,
        warn,
        error
    }

    /// <summary>
    /// What the host hands the shell: the objects its pages may reach.
    /// </summary>
    public interface IPlatformNativeProvider
    {
        Dictionary<string, object> GetBizInterops();
    }

    /// <summary>
    /// How the shell's window looks.
    /// </summary>
    public class WindowOptions
    {
        public ENV Environment { get; set; }
        public string Height { get; set; }
        public string Width { get; set; }
        public string PlatformVersion { get; set; }
        public bool ShowNavBar { get; set; }
        public string Title { get; set; }
        public bool UseCEF { get; set; }
        public bool ScrollBarDisable { get; set; }
        public bool ShutdownCEF { get; set; }
        public ResizeMode Resize { get; set; }
    }

    /// <summary>
    /// Everything the shell needs to launch a plugin.
    /// </summary>
    public class NativeShellOptions
    {
        public string PluginUrl { get; set; }
        public IPlatformNativeProvider PlatformNativeProvider { get; set; }
        public NativeConfigProvider ConfigProvider { get; set; }
        public bool setLocalPluginJS { get; set; }
        public int PositionLeft { get; set; }
        public int PositionTop { get; set; }
        public IntPtr ParentHwnd { get; set; }
        public bool IsModalWindow { get; set; }
        public bool AllowMove { get; set; }
        public string localPluginRegisterDetails { get; set; }
    }
}

namespace WindowsDesktopNativeShell.ViewModel
{
    public enum BrowserType
    {
        CEF = 0,
        IE = 1
    }
}

namespace WindowsDesktopNativeShell.Utils.LogHelper
{
    /// <summary>
    /// Receives the log messages of the shell's pages.
    /// </summary>
    public delegate void TraceMessageHandler(LogLevel level, string msg);
}

namespace WindowsDesktopNativeShell.Services
{
    /// <summary>
    /// The shell's configuration; passes the log messages of the shell and its pages to the host.
    /// </summary>
    public class NativeConfigProvider
    {
        public NativeConfigProvider(TraceMessageHandler trace)
        {
            Trace = trace;
        }

        public TraceMessageHandler Trace { get; }
    }
}

namespace WindowsDesktopNativeShell.View
{
    /// <summary>
    /// The control that shows a plugin's page.
    /// </summary>
    public class WebBrowserControl : UserControl
    {
        private readonly Dictionary<string, object> bizInterops;

        public WebBrowserControl(string url, Dictionary<string, object> bizInterops)
        {
            this.bizInterops = bizInterops;
            refreshWebBrowser(url);
        }

        /// <summary>
        /// Calls a script function of the page.
        /// </summary>
        public void ExecuteJSMethod(string methodName, object[] args)
        {
            Console.WriteLine("WindowsDesktopNativeShell stand-in: would run script " + methodName + "(" + (args == null ? "" : string.Join(", ", args)) + ")");
        }

        /// <summary>
        /// Loads the given page.
        /// </summary>
        public void refreshWebBrowser(string url)
        {
            Console.WriteLine("WindowsDesktopNativeShell stand-in: would load page " + url + " exposing " + string.Join(", ", bizInterops.Keys));
        }
    }
}

namespace WindowsDesktopNativeShell.Factory
{
    public enum LaunchStatus
    {
        Success,
        Failure
    }

    public static class ConfigProviderFactory
    {
        public static NativeConfigProvider GetNativeConfigProvider(string shellConfig, TraceMessageHandler trace, string jsBridgeUrl,
            string jsBridgeLocalPath, string experimentName, string reserved1, string reserved2)
        {
            return new NativeConfigProvider(trace);
        }
    }

    public static class NativeShellOptionFactory
    {
        /// <summary>
        /// Options for a plugin that needs no sign-in.
        /// </summary>
        public static NativeShellOptions GetUnAuthenticatedShellOptions(string pluginUrl, WindowOptions windowOptions,
            IPlatformNativeProvider platformNativeProvider, NativeConfigProvider configProvider)
        {
            return new NativeShellOptions
            {
                PluginUrl = pluginUrl,
                PlatformNativeProvider = platformNativeProvider,
                ConfigProvider = configProvider
            };
        }
    }

    public static class WindowsDesktopNativeShellFactory
    {
        /// <summary>
        /// Creates the control that shows the plugin; fails when the options name no plugin or provider.
        /// </summary>
        public static LaunchStatus GetNativeShellControl(NativeShellOptions options, ref WebBrowserControl control)
        {
            if (options == null || string.IsNullOrEmpty(options.PluginUrl) || options.PlatformNativeProvider == null)
            {
                return LaunchStatus.Failure;
            }
            control = new WebBrowserControl(options.PluginUrl, options.PlatformNativeProvider.GetBizInterops());
            options.ConfigProvider?.Trace?.Invoke(LogLevel.info, "WindowsDesktopNativeShell stand-in: launched " + options.PluginUrl);
            return LaunchStatus.Success;
        }
    }
}
