using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Media;
using ObraTra.Client.API;
using ObraTra.Client.Framework;
using ObraTra.Util;

namespace ObraTra.Client
{
    /// <summary>
    /// The program. It takes the page address (http(s)://host/vdir/ObraTra.aspx?area=..&amp;cmd=..)
    /// from its command line, builds the main page and the display runtime on it, and builds them
    /// again whenever the runtime loads the page anew (every change of main display, reload, auto
    /// refresh).
    /// </summary>
    public class App : Application, IObraTra, IDisplayManagerHost, ITracing
    {
        // How DisplayManager asks the browser to load the page again (ReloadCurrentDisplayInternal).
        private const string LOCATION_COMMAND = "window.location.href='";
        // What every address of the page holds (DisplayManager's page check).
        private const string PAGE_MATCH = "/ObraTra.aspx?";
        // How long the end of the program waits for the licence to go back.
        private static readonly TimeSpan LICENSE_RETURN_WAIT = TimeSpan.FromSeconds(3);

        private DisplayManager m_displayManager;
        private IDictionary<string, string> m_initParams;
        private bool m_shuttingDown;
        // Every page unload counts: only the latest page load goes on to create a runtime.
        private int m_pageLoads;
        // The licence has gone back since the last runtime was created.
        private bool m_licenseReturned;

        [STAThread]
        public static void Main()
        {
            new App().Run();
        }

        #region Start and shut-down

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            if (0 == e.Args.Length)
            {
                MessageBox.Show("Usage: ObraTra.Client \"http(s)://host/vdir/ObraTra.aspx?area=<area>&cmd=<displays>[&sessionId=..&clientId=..]\"");
                Shutdown();
                return;
            }
            // The styles and templates that the display controls look up in the application's resources.
            Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/ObraTra.Client.Controls;component/ApplicationResources.xaml", UriKind.Relative) });
            HtmlPage.Initialize(new Uri(e.Args[0]), Alert, Navigate, Eval);
            // The plug-in's start-up parameters are those of the first address: the addresses the
            // runtime loads later carry only the area, the commands and the display settings.
            m_initParams = this.Host.InitParams;
            MainWindow = new Window();
            MainWindow.Show();
            Start();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            if (null != m_displayManager && !m_licenseReturned)
            {
                // The process ends with this method: the licence request must be sent and answered first.
                Stop(true)?.AsyncWaitHandle.WaitOne(LICENSE_RETURN_WAIT);
            }
            base.OnExit(e);
        }

        /// <summary>
        /// The page load: the page itself (its cookies, the server session, go with every request
        /// after it, as the browser's did), then a new main page and a display runtime on its address.
        /// </summary>
        private async void Start()
        {
            int pageLoad = m_pageLoads;
            await LoadPage(HtmlPage.Document.DocumentUri);
            if (pageLoad != m_pageLoads)
            {
                return;
            }
            IDictionary<string, string> query = HtmlPage.Document.QueryString;
            MainPage page = new MainPage();
            MainWindow.Content = page;
            m_shuttingDown = false;
            m_licenseReturned = false;

            m_displayManager = new DisplayManager(0, GetInt(m_initParams, "autoRefresh"));
            m_displayManager.DisplayRoot = page.DisplayRoot;
            m_displayManager.DisplayArea = page.DisplayArea;
            m_displayManager.InfoPanel = page.InfoPanel;
            m_displayManager.StatusBar = page.StatusBar;
            m_displayManager.CtrlScale = page.CtrlScale;
            m_displayManager.SessionID = GetString(m_initParams, "sessionId");
            m_displayManager.ObraTraClientID = GetString(m_initParams, "clientId");
            m_displayManager.IsObraTraServerAPanelView = GetBool(m_initParams, "panelView");
            m_displayManager.GetCurrentStatusPingRate = GetInt(m_initParams, "pingRate");
            // The keys the runtime writes into the addresses it loads (CommandQueue.LegacyParameters2Url).
            DisplayManager.ScaleToScreen = GetString(query, "scaleToScreen");
            DisplayManager.RetainAspectRatio = GetString(query, "retainAspectRatio");
            DisplayManager.PreviousDisplayName = GetString(query, "prev");
            DisplayManager.PreviousDisplayPara = GetString(query, "preparam");

            m_displayManager.CreateStringManager();
            m_displayManager.UpdateOperationTimeout(true);
            LicenseUpdateManager.Start(m_displayManager);

            string commands = GetString(query, "cmd");
            string startupMacro = GetString(m_initParams, "startupMacro");
            if (!string.IsNullOrEmpty(commands))
            {
                CommandProcessor.ProcessCommandsFromURL(commands, FrameworkUtils.GetArea());
            }
            else if (!string.IsNullOrEmpty(startupMacro))
            {
                CommandProcessor.ProcessStartupMacro(startupMacro, FrameworkUtils.GetArea(), null);
            }
        }

        /// <summary>
        /// Loads the page through the runtime's cookie container. A page that can't be had leaves
        /// the runtime to report the server as it finds it.
        /// </summary>
        private static async Task LoadPage(Uri pageUri)
        {
            using (HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = ObraTraHelperClient.Cookies }))
            {
                try
                {
                    (await client.GetAsync(pageUri)).Dispose();
                }
                catch (Exception exc)
                {
                    ObraTra.Util.Trace.WriteLine("The page could not be loaded: " + exc.Message);
                }
            }
        }

        /// <summary>
        /// The page unload: a page load under way goes no further, polling stops and the runtime is
        /// disposed; the client licence goes back (once) when the program leaves the page (ends, or
        /// goes to another address), and the request that takes it back is returned.
        /// </summary>
        private IAsyncResult Stop(bool leavesPage)
        {
            m_pageLoads++;
            m_shuttingDown = true;
            m_displayManager.StopAllPollingLoops();
            m_displayManager.StopGetWriteCompletionStatusTimer();
            IAsyncResult licenseReturn = null;
            if (leavesPage && !m_licenseReturned)
            {
                m_licenseReturned = true;
                licenseReturn = m_displayManager.TryReturnClientLicense(true);
            }
            m_displayManager.Dispose();
            return licenseReturn;
        }

        private void Restart(Uri pageUri)
        {
            // An address other than the page (the server's error page, ShowErrorScreen) leaves the
            // page: the web browser shows it and the runtime stays stopped.
            if (0 > pageUri.AbsoluteUri.IndexOf(PAGE_MATCH, StringComparison.OrdinalIgnoreCase))
            {
                Stop(true);
                Process.Start(new ProcessStartInfo(pageUri.AbsoluteUri) { UseShellExecute = true });
                return;
            }
            Stop(false);
            CommandProcessor.Reset();
            VPDockingPanel.Root = null;
            HtmlPage.Initialize(pageUri, Alert, Navigate, Eval);
            Start();
        }

        private static string GetString(IDictionary<string, string> parameters, string key)
        {
            string value;
            return parameters.TryGetValue(key, out value) ? value : null;
        }

        private static int? GetInt(IDictionary<string, string> parameters, string key)
        {
            int value;
            return int.TryParse(GetString(parameters, key), out value) ? value : (int?)null;
        }

        private static bool GetBool(IDictionary<string, string> parameters, string key)
        {
            return string.Equals(GetString(parameters, key), "true", StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region The browser window

        private void Alert(string message)
        {
            MessageBox.Show(message);
        }

        /// <summary>
        /// A page load: like the browser, it happens after the caller has returned.
        /// </summary>
        private void Navigate(Uri pageUri)
        {
            Dispatcher.BeginInvoke(new Action<Uri>(Restart), pageUri);
        }

        /// <summary>
        /// Only the page reload that DisplayManager asks for is understood; it has no result.
        /// </summary>
        private object Eval(string code)
        {
            if (code.StartsWith(LOCATION_COMMAND, StringComparison.Ordinal) && code.EndsWith("'", StringComparison.Ordinal))
            {
                string address = code.Substring(LOCATION_COMMAND.Length, code.Length - LOCATION_COMMAND.Length - 1);
                Navigate(new Uri(Regex.Replace(address, @"\\(.)", "$1")));
            }
            return null;
        }

        #endregion

        #region IDisplayManagerHost, IObraTra, ITracing

        public DisplayManager DisplayManager
        {
            get { return m_displayManager; }
        }

        public ScaleTransform RootTransform
        {
            get { return m_displayManager.CtrlScale; }
        }

        public bool ShuttingDown
        {
            get { return m_shuttingDown; }
        }

        public bool Subscribe(object displayChild, ITagValueUpdateSubscriber subscriber, string connectionName)
        {
            Display display = m_displayManager.GetDisplayByChild(displayChild);
            return null != display && display.Connections.TryAdd(connectionName, subscriber);
        }

        public bool UnSubscribe(object displayChild, string connectionName)
        {
            Display display = m_displayManager.GetDisplayByChild(displayChild);
            return null != display && display.Connections.Remove(connectionName);
        }

        public bool FTHRealTimeSubscribe(object displayChild, IHisTagValueUpdateSubscriber subscriber, string connectionName)
        {
            Display display = m_displayManager.GetDisplayByChild(displayChild);
            return null != display && display.FTHRealTimeConnections.TryAdd(connectionName, subscriber);
        }

        public bool FTHRealTimeUnSubscribe(object displayChild, string connectionName)
        {
            Display display = m_displayManager.GetDisplayByChild(displayChild);
            return null != display && display.FTHRealTimeConnections.Remove(connectionName);
        }

        public bool IsTracingOn
        {
            get { return null != m_initParams && GetBool(m_initParams, "tracing"); }
        }

        public bool IsTracingWrittenToFile
        {
            get { return null != m_initParams && GetBool(m_initParams, "traceToFile"); }
        }

        #endregion
    }
}
