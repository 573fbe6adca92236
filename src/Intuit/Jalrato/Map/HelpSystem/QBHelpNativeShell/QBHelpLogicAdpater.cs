/*
 * Gives script running in the embedded browser access to shared help state. The class is
 * COM-visible and is registered as a script type by AppShellHelperV2; each method forwards
 * straight to QBHelpLogic.Instance. Instances keep no fields, so any number of new adapters read
 * and write the same data.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Model;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Utils;

namespace Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell
{
    /// <summary>
    /// QBHelpLogicAdapter Implemantation
    /// </summary>
    [ComVisibleAttribute(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class QBHelpLogicAdpater
    {

        /// <summary>
        /// Needs no state; AppShellHelperV2 creates throwaway instances just to reach QBHelpLogic.
        /// </summary>
        public QBHelpLogicAdpater()
        {

        }

        public void setProductData(string productData)
        {
            QBHelpLogic.Instance.setProductData(productData);
        }

        public string getProductData()
        {
            return QBHelpLogic.Instance.getProductData();
        }
        
        public void setBookMarkTopic(string topicID)
        {
            QBHelpLogic.Instance.setBookMarkTopic(topicID);
        }

        public string getBookMarkTopic()
        {
            return QBHelpLogic.Instance.getBookMarkTopic();
        }

        public void setBookMarkType(BookMarkType bookMarkType)
        {
            QBHelpLogic.Instance.setBookMarkType(bookMarkType);
        }

        public int getBookMarkType()
        {
            // Returns the enum as an int, the same numeric form AppShellHelperV2 writes into its
            // GoToBookMark script call.
            return (int)QBHelpLogic.Instance.getBookMarkType();
        }

        public string getQBDTEnvironment()
        {
            return QBHelpLogic.Instance.getQBDTEnvironment();
        }

        public void CloseQBHelp()
        {
            QBHelpLogic.Instance.CloseQBHelp();
        }

        public void launchCommunity(string url)
        {
            QBHelpLogic.Instance.launchCommunity(url);
        }

    }
}
