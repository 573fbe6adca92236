using Intuit.Jalrato.Map.HelpSystem.HelpUtilities.Logging;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Interfaces;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Model;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Utils;
using System;
using System.Windows.Controls;
using WindowsDesktopNativeShell.Factory;
using WindowsDesktopNativeShell.View;

namespace Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell
{
    /// <summary>
    /// Wraps one QBHelpNativeShellOptions instance; SetNativeShellOptions must run first, or every
    /// other member either logs an error, does nothing, or throws on the null options.
    /// </summary>
    public class QBHelpNativeShellHelper: IAppShellHelper
    {
        /// <summary>
        /// Instance of QBHelpNativeShellOptions structure containing values to display Help on QBDT.
        /// </summary>
        private QBHelpNativeShellOptions qbHelpNativeShellOptions = null;


        /// <summary>
        /// Sets the configuration for the AppShell WebBrowser to be launched.
        /// </summary>
        /// <param name="useIE">0 : displays shell with CEF, 1 : Diplays shell with WebBrowser</param>
        /// <param name="windowTitle">Define the Window Title  of the standalone App when embedded html is loaded inside the App</param>
        /// <param name="showNavBar">0 : It will show the embedded html without the nav Bar. 1 : it will show the embedded html with the navbar.</param>
        /// <param name="isAuthReqd"> 1 for Authentication required; 0 for Authentication not required;</param>
        /// <param name="ShudownCEF">1: Will shut down any instances of CEF browser within the App. 0: Will allow to persist any instances of CEF browser within the App.</param>
        /// <param name="NativeWindowHeight">Height of the Embedded HTML Window (Taskbar included)</param>
        /// <param name="NativeWindowWidth">Width of the Embedded HTML window</param>
        /// <param name="PositionTop">Position of the embedded html window from top</param>
        /// <param name="PositionLeft">Position of the embedded html window from the left</param>
        /// <param name="setLocalPluginJs"> If true, sets the environment variable JS_IN_MEMORY_FILE_PATH_OVERRIDE.</param>
        /// <param name="isModal">0 : Launch AppShell window in modal form, 1: To launch AppShell Window as a child window.</param>
        /// <param name="allowMove">Allows the AppShell window to be moved.</param>
        /// <param name="experimentName">To get the required configuration for launching shell from cloudfront/S3.</param>
        public void SetNativeShellOptions(int useIE, string windowTitle, bool showNavBar, bool isAuthReqd,
            bool ShudownCEF, int NativeWindowHeight, int NativeWindowWidth, int PositionTop, int PositionLeft, bool setLocalPluginJs, bool isModal, bool allowMove, bool isScrollBarDisable, string experimentName)
        {
            // The window handle is left as IntPtr.Zero here and filled in later by
            // GetHelpPluginControl. The numeric size and position are turned into strings because
            // the options type stores them that way.
            qbHelpNativeShellOptions = new QBHelpNativeShellOptions(IntPtr.Zero, useIE, windowTitle, showNavBar, isAuthReqd, ShudownCEF, NativeWindowHeight.ToString(), NativeWindowWidth.ToString(), PositionTop.ToString(),
                PositionLeft.ToString(), setLocalPluginJs, isModal, allowMove, isScrollBarDisable, experimentName);
        }

        /// <summary>
        /// Loads WebComponents inside specified form
        /// </summary>
        /// <param name="parentWindow">Control to which the control needs to be added</param>
        /// <param name="control">WebBrowserControl</param>
        public void GetHelpPluginControl(System.IntPtr parentWindow, out UserControl control)
        {
            // The out parameter is set up front, so callers get null on every failure path, both
            // when options are missing and when the launch fails.
            control = null;

            if (qbHelpNativeShellOptions != null)
            {
                // The handle is stored before GetNativeShellOptions runs, because that method
                // copies it into ParentHwnd.
                qbHelpNativeShellOptions.ParentWindow = parentWindow; //Assigning the parent Window for the native shell.

                WebBrowserControl customControl = null;

                //Pass the refrence by ref value and use this control to display and other functionalities.
                var launchStatus = WindowsDesktopNativeShellFactory.GetNativeShellControl(qbHelpNativeShellOptions.GetNativeShellOptions(), ref customControl);
                // The control is published only when the factory reports success and returns a
                // control. Otherwise BrowserControl stays as it was and later JS calls log errors.
                if (launchStatus == LaunchStatus.Success && customControl != null)
                {
                    // NotifyContextChange, GoToBookMark and the page-side provider reach the
                    // browser through this property, so it must be set before they can run
                    // scripts.
                    qbHelpNativeShellOptions.qbHelpNativeProvider.BrowserControl = customControl; //Assigning the field for qbhelpnativeprovider which is accessible from Desktop native shell.
                    control = customControl;
                }
            }
            else
            {
                HelpTracking.TrackingInstance.LogError("OIHSError", "QBHelpNativeShellHelper.GetHelpPluginControl() : Failed.");
            }
        }
        
        /// <summary>
        /// Notifies the Contex change to the embedded html.
        /// </summary>
        /// <param name="productData">String containing product data</param>
        public void NotifyContextChange(string productData)
        {
            if (qbHelpNativeShellOptions != null)
            {
                // The product data is stored on the shared QBHelpLogic before the page is
                // notified. The page is expected to read it back through getProductData once
                // NotifyContextChange fires.
                QBHelpPlatformNativeProvider qbDTNativeProvider = qbHelpNativeShellOptions.qbHelpNativeProvider;
                QBHelpLogic qbHelpLogic = (QBHelpLogic)qbDTNativeProvider.GetWrapperObject("QBHelpLogic");
                qbHelpLogic.setProductData(productData);
                if (qbDTNativeProvider.BrowserControl != null)
                {
                    // No arguments are passed to the page; the new data travels only through the
                    // QBHelpLogic singleton.
                    qbHelpNativeShellOptions.qbHelpNativeProvider.BrowserControl.ExecuteJSMethod("NotifyContextChange", null);
                }
                else
                {
                    HelpTracking.TrackingInstance.LogError("OIHSError", "QBHelpNativeShellHelper.NotifyContextChange() : QBDT Context Change notification could not be sent.");
                }
            }
            else
            {
                HelpTracking.TrackingInstance.LogError("OIHSError", "QBHelpNativeShellHelper.NotifyContextChange() : QBDT Context Change notification could not be sent.");
            }
        }

        /// <summary>
        /// Sets the QBProduct information at just before initiating launch of DIH
        /// </summary>
        /// <param name="productData">Context Information</param>
        public void SetQBProductData(string productData)
        {
            // When options are unset this is a silent no-op with no log, unlike
            // NotifyContextChange.
            if (qbHelpNativeShellOptions != null)
            {
                QBHelpPlatformNativeProvider qbDTNativeProvider = qbHelpNativeShellOptions.qbHelpNativeProvider;
                QBHelpLogic qbHelpLogic = (QBHelpLogic)qbDTNativeProvider.GetWrapperObject("QBHelpLogic");
                qbHelpLogic.setProductData(productData);
            }
        }

        /// <summary>
        /// Executes JSMethod in embedded html to show the specified topic specific to QBDesktop.
        /// </summary>
        /// <param name="topic">String containing topicID</param>
        /// <param name="bookMarkType">BookMark type</param>
        public void GoToBookMark(string topic, BookMarkType bookMarkType)
        {
            if (qbHelpNativeShellOptions != null)
            {
                QBHelpPlatformNativeProvider qbDTNativeProvider = qbHelpNativeShellOptions.qbHelpNativeProvider;
                if (qbDTNativeProvider.BrowserControl != null)
                {
                    // The topic and type go straight to the page here, unlike SetBookMarkData,
                    // which only stores them for the page to pull.
                    qbHelpNativeShellOptions.qbHelpNativeProvider.BrowserControl.ExecuteJSMethod("GoToBookMark", new object[] { topic, bookMarkType });
                }
                else
                {
                    HelpTracking.TrackingInstance.LogError("OIHSError", "QBHelpNativeShellHelper.GoToBookMark() : Call to Go To BookMark Failed.");
                }
            }
            else
            {
                HelpTracking.TrackingInstance.LogError("OIHSError", "QBHelpNativeShellHelper.GoToBookMark() : Call to Go To BookMark Failed.");
            }
        }

        /// <summary>
        /// Sets the BookMark specific data
        /// </summary>
        /// <param name="topic">String containing topicID</param>
        /// <param name="bookMarkType">topic is an article or a search term</param>
        public void SetBookMarkData(string topic, BookMarkType bookMarkType)
        {
            // No null check is made here: calling this before SetNativeShellOptions throws
            // NullReferenceException.
            QBHelpPlatformNativeProvider qbDTNativeProvider = qbHelpNativeShellOptions.qbHelpNativeProvider;
            QBHelpLogic qbHelpLogic = (QBHelpLogic)qbDTNativeProvider.GetWrapperObject("QBHelpLogic");
            qbHelpLogic.setBookMarkTopic(topic);
            qbHelpLogic.setBookMarkType(bookMarkType);
        }

        /// <summary>
        /// Exposes members of Qbdt logic
        /// </summary>
        /// <returns>The instance of QBDTLogic in the qbdTNativeProvider</returns>
        public QBHelpLogic GetQBHelpLogicInstance()
        {
            // Like SetBookMarkData, this throws if options were never set. The cast relies on
            // GetWrapperObject returning the QBHelpLogic singleton for this exact name.
            QBHelpPlatformNativeProvider qbDTNativeProvider = qbHelpNativeShellOptions.qbHelpNativeProvider;
            QBHelpLogic qbHelpLogic = (QBHelpLogic)qbDTNativeProvider.GetWrapperObject("QBHelpLogic");
            return qbHelpLogic;
        }

        /// <summary>
        /// Refreshes the webBroswerControl of the AppShell when the Help Button is clicked again.
        /// </summary>
        public void RefreshControl(UserControl control)
        {
            WebBrowserControl WebUserControl = control as WebBrowserControl;

            if (WebUserControl != null && qbHelpNativeShellOptions != null)
            {
                // Reloads the URL built when the options were constructed, so config changes made
                // after SetNativeShellOptions are not picked up.
                WebUserControl.refreshWebBrowser(qbHelpNativeShellOptions.PluginURL);
            }
        }
    }
}
