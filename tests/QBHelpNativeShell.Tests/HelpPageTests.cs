/*
 * Tests what the help page reads and triggers through QBHelpLogicAdpater, and how AppShellV2Logger
 * maps browser log levels onto trace events. Setup goes through the shared QBHelpLogic.Instance,
 * whose stored values and event handlers outlive each test. A RecordingListener on the global
 * Trace.Listeners captures trace events, so assertions can check both level and final text. xUnit
 * builds a new class instance per test, so each test gets its own listener and adapter, added in
 * the constructor and removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Model;
using Intuit.Jalrato.Map.HelpSystem.QBHelpNativeShell.Utils;
using QBHelpNativeShell.Utils;
using Xunit;

namespace QBHelpNativeShell.Tests
{
    /// <summary>
    /// The jobs that run without WPF: the page reaching QBHelpLogic through QBHelpLogicAdpater, and
    /// the browser's log reaching the trace log. One class, so the shared singleton and trace
    /// listeners are never used by two tests at once.
    /// </summary>
    public class HelpPageTests : IDisposable
    {
        private readonly RecordingListener listener = new RecordingListener();
        /// <summary>
        /// The adapter is per test, but the state it reads sits in the QBHelpLogic singleton.
        /// </summary>
        private readonly QBHelpLogicAdpater page = new QBHelpLogicAdpater();

        public HelpPageTests()
        {
            // The listener is added here and removed in Dispose, so it records only this test's
            // events.
            Trace.Listeners.Add(listener);
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(listener);
        }

        [Fact]
        public void PageReadsStoredBookMarkTopicOnceAndTypeAsInt()
        {
            QBHelpLogic.Instance.setBookMarkTopic("invoice-payments");
            QBHelpLogic.Instance.setBookMarkType(BookMarkType.Search);

            // The second read returns empty, so reading the topic consumes it; the Search type is
            // exposed to the page as 1.
            Assert.Equal("invoice-payments", page.getBookMarkTopic());
            Assert.Equal(string.Empty, page.getBookMarkTopic());
            Assert.Equal(1, page.getBookMarkType());
        }

        [Fact]
        public void PageReadsStoredProductData()
        {
            QBHelpLogic.Instance.setProductData("<Product><Edition>Pro</Edition></Product>");

            Assert.Equal("<Product><Edition>Pro</Edition></Product>", page.getProductData());
        }

        [Fact]
        public void PageReadsEnvironmentFromSetting()
        {
            // No setup stores this value, so "UAT" must come from what the adapter reads for the
            // environment.
            Assert.Equal("UAT", page.getQBDTEnvironment());
        }

        [Fact]
        public void CloseQBHelpReachesHostHandler()
        {
            object sender = null;
            EventHandler handler = (s, e) => sender = s;
            QBHelpLogic.Instance.QBHelpCloseEvent += handler;
            // The handler is removed in finally because the singleton's event outlives the test
            // and a leftover handler would run in later tests.
            try
            {
                page.CloseQBHelp();
            }
            finally
            {
                QBHelpLogic.Instance.QBHelpCloseEvent -= handler;
            }

            // The sender must be the singleton itself, showing the event is raised by
            // QBHelpLogic.Instance.
            Assert.Same(QBHelpLogic.Instance, sender);
        }

        [Fact]
        public void LaunchCommunityTracksNonHttpUrlAndStartsNothing()
        {
            // Were it started, Process.Start would throw here, as nothing opens such a file.
            page.launchCommunity("file:///nonexistent/community.html");

            // The event is expected at Information level with the name and URL in the text,
            // matching the "{0}: {1}" form of HelpTracking.DoTracking.
            Assert.Contains(listener.Events, e => e.Key == TraceEventType.Information
                && e.Value.Contains("IHApplicationLaunchedEvent") && e.Value.Contains("file:///nonexistent/community.html"));
        }

        [Fact]
        public void BrowserLoggerPassesLevelsToTraceAndDropsDebug()
        {
            var logger = new AppShellV2Logger();
            logger.Debug("debug line");
            logger.Error("error line");
            logger.Info("info line");
            logger.Warning("warning line");

            // The comparison is exact and in order, so Debug must add nothing and any extra trace
            // event during the test fails it.
            Assert.Equal(new[]
            {
                new KeyValuePair<TraceEventType, string>(TraceEventType.Error, "error line"),
                new KeyValuePair<TraceEventType, string>(TraceEventType.Information, "info line"),
                new KeyValuePair<TraceEventType, string>(TraceEventType.Warning, "warning line"),
            }, listener.Events);
        }

        private class RecordingListener : TraceListener
        {
            public List<KeyValuePair<TraceEventType, string>> Events { get; } = new List<KeyValuePair<TraceEventType, string>>();

            public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message)
            {
                Events.Add(new KeyValuePair<TraceEventType, string>(eventType, message));
            }

            public override void TraceEvent(TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args)
            {
                // Formats here so recorded text equals the final message; null args means the text
                // came unformatted.
                Events.Add(new KeyValuePair<TraceEventType, string>(eventType, args == null ? format : string.Format(format, args)));
            }

            /// <summary>
            /// Write and WriteLine are abstract on TraceListener, so they must be overridden. They
            /// are left empty so only TraceEvent calls get recorded.
            /// </summary>
            public override void Write(string message)
            {
            }

            public override void WriteLine(string message)
            {
            }
        }
    }
}
