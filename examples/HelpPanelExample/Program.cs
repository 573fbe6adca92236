/*
 * Shows a help panel in a plain WPF window, backed by one of two helpers chosen on the command
 * line. "v1" picks the native-shell helper, and anything else picks the browser helper. Both are
 * used only through IAppShellHelper. The helper must hand over its control before the window gets
 * it as content. The product data, bookmark, context and refresh calls come after that, and
 * Application.Run then shows the window and blocks until it closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Interfaces;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Utils;

namespace HelpPanelExample
{
    /// <summary>
    /// Does the host's part: creates a help helper, configures it, puts its control in a window and
    /// shows it. Usage: HelpPanelExample.exe [v1] [topic]
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The same XML is passed both as product data and as the context on each start.
        /// </summary>
        private const string PRODUCT_DATA = "<ProductData><Edition>Pro</Edition></ProductData>";

        /// <summary>
        /// WPF windows and controls need a single-threaded apartment thread.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            bool useShell = args.Length > 0 && args[0] == "v1";
            // The topic follows the optional "v1" flag. For example, ["v1", "tax"] gives topic
            // "tax", while ["v1"] alone gives 1 > 1 false and falls back to the default.
            int topicIndex = useShell ? 1 : 0;
            string topic = args.Length > topicIndex ? args[topicIndex] : "bank reconciliation";

            IAppShellHelper helper = useShell ? CreateShellHelper() : CreateBrowserHelper();

            Window window = new Window { Title = "Help", Width = 400, Height = 600 };
            UserControl control;
            // EnsureHandle creates the native window handle before the window is shown, so it can
            // serve as the control's parent.
            helper.GetHelpPluginControl(new WindowInteropHelper(window).EnsureHandle(), out control);
            window.Content = control;

            // Ties the help logic's close event to the window, so the help page can end
            // Application.Run.
            helper.GetQBHelpLogicInstance().QBHelpCloseEvent += (sender, e) => window.Close();
            helper.SetQBProductData(PRODUCT_DATA);
            helper.GoToBookMark(topic, BookMarkType.Search);
            helper.NotifyContextChange(PRODUCT_DATA);
            helper.RefreshControl(control);

            // Shows the window and runs the message loop until the window closes.
            new Application().Run(window);
        }

        private static IAppShellHelper CreateShellHelper()
        {
            QBHelpNativeShellHelper helper = new QBHelpNativeShellHelper();
            helper.SetNativeShellOptions(0, "Help", false, false, false, 600, 400, 100, 100, false, false, true, true, "");
            return helper;
        }

        private static IAppShellHelper CreateBrowserHelper()
        {
            AppShellHelperV2 helper = new AppShellHelperV2();
            helper.SetBrowserCoreConfig("qbhelp", "QBHelpLogic", false, "docked", "Help", 400, 600, false);
            return helper;
        }
    }
}
