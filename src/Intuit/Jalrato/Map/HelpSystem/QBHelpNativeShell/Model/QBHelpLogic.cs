using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Permissions;

using Intuit.Jalrato.Map.HelpSystem.HelpUtilities.Configuration;
using Intuit.Jalrato.Map.HelpSystem.HelpUtilities.Logging;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Utils;

namespace Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Model
{
    /// <summary>
    /// Exposed to COM so the embedded page's script bridge can call its public members. Only one
    /// instance exists, reached through Instance.
    /// </summary>
    [ComVisibleAttribute(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class QBHelpLogic
    {
        /// <summary>
        /// ProductData as an XML String which can be used to render the content inside an Embedded Browser.
        /// </summary>
        private string mProductData;

        /// <summary>
        /// QB Environment in which the application is running
        /// </summary>
        private static string mQBEnv;

        /// <summary>
        /// The topic is consumed once by getBookMarkTopic; the type is not cleared and keeps its
        /// last value.
        /// </summary>
        private string mTopicID;
        private BookMarkType mBookMarkType;

        private static QBHelpLogic _instance = null;
        private static readonly object _lockObject = new object();

        #region Singleton
        /// <summary>
        /// Ensures the creation of QBHelpLogic only when it is requried and thereafter stores the instance for easy retrieval.
        /// </summary>
        public static QBHelpLogic Instance
        {
            get
            {
                // Double-checked locking: the unlocked check skips the lock once the instance
                // exists, and the inner check stops two threads that both saw null from each
                // creating one.
                if (_instance == null)
                {
                    lock (_lockObject)
                    {
                        if (_instance == null)
                        {
                            _instance = new QBHelpLogic();
                        }
                    }
                }

                return _instance;
            }
        }
        #endregion

        /// <summary>
        /// Sets the ProductData passed by Desktop
        /// </summary>
        /// <param name="productData">ProductData in XML format which will be displayed in embedded HTML, to show BookMarks and other products specific data</param>
        public void setProductData(string productData)
        {
            mProductData = productData;
        }

        /// <summary>
        /// Gets the ProductData
        /// </summary>
        /// <returns> ProductData</returns>
        public string getProductData()
        {
            return mProductData;
        }

        /// <summary>
        /// Sets the topicID to the qbHelpLogic instance
        /// </summary>
        /// <param name="topicID">topic ID which will to which the embbeded html has to show or refresh content</param>
        public void setBookMarkTopic(string topicID)
        {
            mTopicID = topicID;
        }

        /// <summary>
        /// gets Topic ID from embedded html in a particular way to return only one time. 
        /// This is a to handle an existing defect in cef browser which will load the old BookMarkTopic and pass to GetBookMarkTopic
        /// </summary>
        /// <returns>Stores topic ID</returns>
        public string getBookMarkTopic()
        {
            // Read-and-clear: the first call returns the stored topic and every later call returns
            // an empty string until setBookMarkTopic runs again. This keeps a stale topic from
            // being replayed.
            string id = mTopicID;
            mTopicID = string.Empty;
            return id;
        }

        /// <summary>
        /// Set BookMark type to qbhelllogic so as to send the information to native shell using cef-net framework
        /// </summary> <param name="bookMarkType">topic is an article or a search term</param>
        public void setBookMarkType( BookMarkType bookMarkType)
        {
            mBookMarkType = bookMarkType;
        }

        /// <summary>
        /// Get BookMark Type.
        /// </summary>
        /// <returns>Return the bookmarktype</returns>
        public BookMarkType getBookMarkType()
        {
            return mBookMarkType;
        }

        /// <summary>
        /// Gets the qb environment which is UAT, DEV, PROD on which Embedded Browser will load content accordingly from the App.
        /// </summary>
        /// <returns>Stringified QBEnvironment(DEV/UAT/PROD)</returns>
        public string getQBDTEnvironment()
        {
            // The value is cached in a static field and looked up at most once per process while
            // it is non-empty. A null or empty result is looked up again on the next call.
            if (string.IsNullOrEmpty(mQBEnv))
                mQBEnv = ValueRetriever.GetInstance().GetStringValue("QBEnvironment");

            return mQBEnv;
        }


        #region Events

        /// <summary>
        /// Event Handler which sends an event to core help to close search AppShell window.
        /// </summary>
        public event EventHandler QBHelpCloseEvent;

        //<summary>
        //Raises QBHelpCloseEvent so that the AppShell window can be closed.
        //</summary>
        public void CloseQBHelp()
        {
            // The event is raised with null event args; subscribers must not rely on the second
            // argument.
            QBHelpCloseEvent?.Invoke(this, null);
        }

        //<summary>
        //Used to launch qb community site.
        //Called from  index.js after the user clicks on community button on the top of the app-shell.
        //</summary>
        public void launchCommunity(string url)
        {
            // The raw URL is tracked before it is checked, so rejected values are also logged.
            HelpTracking.TrackingInstance.DoTracking("IHApplicationLaunchedEvent","LaunchedURL=\"" + url + "\"");
            Uri communityUri;
            // Only absolute http or https URLs reach Process.Start. Relative paths, file paths and
            // other schemes return silently.
            if (!Uri.TryCreate(url, UriKind.Absolute, out communityUri) ||
                (communityUri.Scheme != Uri.UriSchemeHttp && communityUri.Scheme != Uri.UriSchemeHttps))
            {
                return;
            }
            Process.Start(communityUri.AbsoluteUri);
        }

        #endregion
    }
}
