using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Model;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Utils;
using System;
using System.Windows.Controls;

namespace Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Interfaces
{
    /// <summary>
    /// Methods that talk to the page need GetHelpPluginControl to have succeeded first. The two Set
    /// methods only store data for the page to read.
    /// </summary>
    public interface IAppShellHelper
    {
        /// <summary>
        /// Loads WebComponents inside specified form
        /// </summary>
        /// <param name="parentWindow">Control to which the control needs to be added</param>
        /// <param name="control">WebBrowserControl</param>
        void GetHelpPluginControl(IntPtr parentWindow, out UserControl control);

        /// <summary>
        /// Notifies the Contex change to the embedded browser.
        /// </summary>
        /// <param name="productData">ProductData</param>
        void NotifyContextChange(String productData);

        /// <summary>
        /// Sets the QBProduct information at just before initiating launch of DIH
        /// </summary>
        /// <param name="productData">Context Information</param>
        void SetQBProductData(String productData);

        /// <summary>
        /// Executes JSMethod in embedded html to show the specified topic specific to QBDesktop.
        /// </summary>
        /// <param name="topic">String containing topicID</param>
        /// <param name="bookMarkType">BookMark type</param>
        void GoToBookMark(String topic, BookMarkType bookMarkType);


        /// <summary>
        /// Sets the BookMark specific data
        /// </summary>
        /// <param name="topic">String containing topicID</param>
        /// <param name="bookMarkType">topic is an article or a search term</param>
        void SetBookMarkData(String topic, BookMarkType bookMarkType);

        /// <summary>
        /// Exposes the members of QBHelpLogic
        /// </summary>
        /// <returns>Gets an Instance of QBHelpLogic</returns>
        QBHelpLogic GetQBHelpLogicInstance();

        /// <summary>
        /// This method is used to refresh the AppShell Control with the new Search Url
        /// </summary>
        /// <param name="control">The usercontrol refers back to the instance of the control returned previously during instance creation of desktop native shell</param>
        void RefreshControl(UserControl control);

    }
}
