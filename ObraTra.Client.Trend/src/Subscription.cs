/*
 * Polls a trend data server on a timer and feeds the replies into trend series keyed by item name
 * plus trend type. Initialize wires up the refresh timer, the data manager's server changeover
 * event and the loader client. Start picks a server from the cluster and starts the timer, whose
 * ticks call Refresh. Refresh builds a request URL from the groups, tags, time window and
 * resolution and sends it asynchronously; OnDataLoaded routes the reply by TrendType to a handler
 * that appends values to matching TrendData. The getData flag and the last timestamp tie these
 * together: a new request goes out only after the previous reply was parsed, and each window
 * starts where the previous one ended.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using ObraTra.Util;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Runs as a state machine whose every transition goes through State and raises
    /// ServerStateChange; trends it feeds are registered both ways through AddTrend.
    /// </summary>
    public class Subscription : ISubscription, IRuntimeStateMachine
    {
        /// <summary>
        /// Cached Tag= query part built by TagParameter; an empty value means it has not been built
        /// yet.
        /// </summary>
        private string _tagParameter = "";

        private SubscriptionOptions _options = SubscriptionOptions.SupportLiveData;

        /// <summary>
        /// Trend series keyed by TrendData.Id. The reply handlers look up item name plus trend
        /// type, so item Pump1 in a live subscription is found under Pump1LiveData, and trend ids
        /// must follow that form to receive data.
        /// </summary>
        private Dictionary<string, TrendData> trends = new Dictionary<string, TrendData>();

        private string _app;
        private string _area;

        /// <summary>
        /// Sent unchanged as the Resolution query parameter of every request.
        /// </summary>
        private int _resolution = 1000;

        /// <summary>
        /// Group names, kept free of duplicates by AddGroup, joined into the /Group[...] path
        /// segment on servers that take XPath-style paths.
        /// </summary>
        private List<string> _groups = new List<string>();
        public Subscription()
        {
        }

        /// <summary>
        /// Tag entries, unique by Tag. On XPath servers their Tag names go into the path; otherwise
        /// their Expressions go into the encoded Tag parameter.
        /// </summary>
        private List<SubscriptionTagInfo> _tags = new List<SubscriptionTagInfo>();

        #region Virtual Methods

        /// <summary>
        /// Allows a changeover only under the wildcard rule and only when the new server differs
        /// from the one in use.
        /// </summary>
        private bool ShouldServerChangeOverRule(ServerChangeInfo info)
        {
            return info.Rule == "*" && currentServer != info.NewServer;
        }

        /// <summary>
        /// Ignores changeovers in other server sets. With no old server, the new one is adopted
        /// outright as a first assignment; otherwise it is adopted only when
        /// ShouldServerChangeOverRule agrees.
        /// </summary>
        protected void DataManagerServerChangeover(IDataManager source, ServerChangeInfo info)
        {
            if (info.NewServer.Set == ServerCluster)
            {
                if (info.OldServer == null)
                {
                    currentServer = info.NewServer;
                    Diag.LogStatus("Subscription setup to " + info.NewServer.Title + " in server set " + info.NewServer.Set);
                }
                else
                {
                    if (ShouldServerChangeOverRule(info))
                    {
                        currentServer = info.NewServer;
                        Diag.LogStatus("Subscription changing from " + info.OldServer.Title + " to " + info.NewServer.Title + " in server set " + info.NewServer.Set);
                    }
                }
            }
        }

        /// <summary>
        /// Must run before Start, since Start and Refresh use the data manager, timer and client
        /// set here. The handlers are attached with +=, so a second call would attach them again
        /// and each tick would run Refresh twice.
        /// </summary>
        public virtual void Initialize(DataManager parentDataManager, string name, TrendType trendType, string app, string area, string tag, object objectTag, TrendManagementInfo trendManagementInfo)
        {
            dataManager = parentDataManager;
            // The subscription name also serves as the Resource path prefix of each request URL.
            Resource = this.name = name;
            this.tag = objectTag;
            parentDataManager.ServerChangeover += DataManagerServerChangeover;
            this.TrendType = trendType;
            App = app;
            Area = area;
            Interval = trendManagementInfo.RefreshInterval;
            refreshTimer.Interval = TimeSpan.FromMilliseconds(Interval);
            refreshTimer.Tick += RefreshTimerTick;
            client = Connector.InitializeLoadData();

            // Stops the timer when the WPF application exits, so no further polls are sent during
            // shutdown.
            Application.Current.Exit += delegate(object sender, ExitEventArgs e)
            {
                if (refreshTimer != null)
                {
                    refreshTimer.Stop();
                }
            };
        }

        /// <summary>
        /// Stops the timer while Refresh runs and restarts it afterwards, so ticks cannot overlap
        /// and the next poll comes one Interval after Refresh returns. Once FTApplication.Closing
        /// is set, the timer stays stopped.
        /// </summary>
        private void RefreshTimerTick(object sender, EventArgs e)
        {
            refreshTimer.Stop();
            if (!FTApplication.Closing)
            {
                Refresh();
                refreshTimer.Start();
            }
        }

        /// <summary>
        /// Either waits on the request in flight, times it out, or sends the next one. A request
        /// counts as in flight while the client is busy or while no reply has been parsed since the
        /// last send (getData false). Exceptions are logged and swallowed, so the timer keeps
        /// running.
        /// </summary>
        public virtual void Refresh()
        {
            try
            {
                if (client != null)
                {
                    if (client.IsBusy || !getData)
                    {
                        // Elapsed time counts from the last send, because last is set only when a
                        // request goes out. An elapsed 3 s only logs a retry warning; 5 s passes
                        // serverTimeout and moves to the next server in the cluster.
                        if (DateTime.Now - last > TimeSpan.FromSeconds(serverTimeout))
                        {
                            Server s = dataManager.GetNextServer(currentServer, ServerCluster, this, "No response from current server");
                            Diag.LogWarning("No server response switch server from " + currentServer.Title + " to " + s.Title + " in server set " + ServerCluster);
                            currentServer = s;
                            // Setting getData lets the next tick send a fresh request to the new
                            // server; this tick returns without sending anything.
                            getData = true;

                            return;
                        }
                        // Between maxTimeout and serverTimeout, the request is left running and
                        // only a warning is logged.
                        if (DateTime.Now - last > TimeSpan.FromSeconds(maxTimeout))
                        {
                            Diag.LogWarning("Retry data from " + currentServer.Title);
                            return;
                        }

                        return;
                    }
                }

                // Reached when there is no client yet, or when the client is idle and its last
                // reply was parsed.
                if (client == null || !client.IsBusy)
                {

                    DateTime now = DateTime.Now;
                    StringBuilder resource = new StringBuilder();
                    int i;

                    // XPath servers take groups and tags in the path. Groups [A, B] and tags [T1,
                    // T2] give /Group[A,B]/Tag[T1,T2]; tags with no groups give just [T1,T2].
                    if (currentServer.SupportXPATHInVirtualPath)
                    {
                        if (Groups != null && Groups.Count > 0)
                        {

                            resource.Append("/Group["); 

                            i = 0;
                            foreach (string g in Groups)
                            {
                                if (i > 0 && i < Groups.Count) resource.Append(",");
                                resource.AppendFormat(CultureInfo.InvariantCulture, "{0}", g);
                                i++;
                            }
                            resource.Append("]");

                            if (Tags != null && Tags.Count > 0)
                                resource.Append("/Tag");
                        }

                        if (Tags != null && Tags.Count > 0)
                        {
                            resource.Append("[");
                            i = 0;
                            foreach (SubscriptionTagInfo t in Tags)
                            {
                                if (i > 0 && i < Tags.Count) resource.Append(",");
                                resource.AppendFormat(CultureInfo.InvariantCulture, "{0}", t.Tag);
                                i++;
                            }
                            resource.Append("]");
                        }
                    }
                    else
                    {
                        // Other servers get the tags through the Tag query parameter instead, with
                        // a /Tag path added only for value-style servers.
                        if (currentServer.Style == ServerStyle.Value)
                            resource.Append("/Tag");
                    }

                    // The window runs from the previous send time to now, so consecutive replies
                    // cover adjacent ranges without gaps.
                    resource.AppendFormat(CultureInfo.InvariantCulture, "?{0}&{1}&{2}", StartDateParameter(last), EndDateParameter(now),  ResolutionParameter(_resolution));

                    if (!currentServer.SupportXPATHInVirtualPath)
                        resource.AppendFormat(CultureInfo.InvariantCulture, "&{0}", TagParameter);

                    // Moving last here makes it both the start of the next window and the
                    // reference time for the timeout checks above.
                    if (getData)
                        last = now;

                    string resourceString = Resource + resource.ToString().Replace("\"", "%22");
                    client = Connector.LoadData(new Uri(protocol + "://" + currentServer.FullAddress + resourceString, UriKind.Absolute), CacheMode.None, OnDataLoaded, null);
                    // Stays false until OnLiveData or OnHistoricalData parses a reply, which
                    // blocks further sends until then or until the server timeout.
                    getData = false;
                }
            }
            catch (Exception e)
            {
                Diag.LogException("Subscription refresh ", e);
            }
        }

        /// <summary>
        /// Callback for each finished download. Reading e.Result throws when the download failed or
        /// was cancelled; that exception is logged here, getData stays false, and Refresh's timeout
        /// path takes over.
        /// </summary>
        private void OnDataLoaded(object sender, DownloadStringCompletedEventArgs e, object info)
        {
            try
            {
                if (e != null)
                {
                    switch (TrendType)
                    {
                        case TrendType.LiveData:
                            OnLiveData(e.Result);
                            break;
                        case TrendType.HistoricalData:
                            OnHistoricalData(e.Result);
                            break;
                        case TrendType.Database:
                            OnDatabaseData(e.Result);
                            break;
                        case TrendType.Service:
                            OnServiceData(e.Result);
                            break;
                        case TrendType.Custom:
                            OnCustomData(e.Result);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Diag.LogException("Subscription onloaded ", ex);
            }
        }

        /// <summary>
        /// A reply that deserializes re-enables polling even if none of its items match a trend.
        /// Items with no trend under name plus LiveData are skipped.
        /// </summary>
        public virtual void OnLiveData(string data)
        {
            LiveData trend = ObraTra.Util.Serializer.Deserialize<LiveData>(data);
            if (trend != null)
            {
                getData = true;

                foreach (LiveDataItem i in trend.Items)
                {
                    if (trends.ContainsKey(i.Name + TrendType.LiveData.ToString()))
                        trends[i.Name + TrendType.LiveData.ToString()].Add(i, TrendUpdateModes.Append);
                }
            }
        }

        /// <summary>
        /// Each matching item's whole Values collection is appended to the trend keyed by its name
        /// plus HistoricalData; a parsed reply re-enables polling.
        /// </summary>
        public virtual void OnHistoricalData(string data)
        {
            HistoryGroup trend = ObraTra.Util.Serializer.Deserialize<HistoryGroup>(data);
            if (trend != null)
            {
                getData = true;

                TrendData td;
                foreach (HistoryItem i in trend.Items)
                {
                    if (trends.ContainsKey(i.Name + TrendType.HistoricalData.ToString()))
                    {
                        td = trends[i.Name + TrendType.HistoricalData.ToString()];
                        td.Add(i.Values, TrendUpdateModes.Append);
                    }
                }
            }
        }

        /// <summary>
        /// Throws unless overridden; OnDataLoaded catches and logs the exception, so getData stays
        /// false for this trend type.
        /// </summary>
        public virtual void OnServiceData(string data)
        {
            throw new NotImplementedException("Service data trend not supported or configured in this trend logic");
        }

        /// <summary>
        /// Same as OnServiceData, but for Database trends.
        /// </summary>
        public virtual void OnDatabaseData(string data)
        {
            throw new NotImplementedException("Database data trend not supported or configured in this trend logic");
        }

        /// <summary>
        /// Same as OnServiceData, but for Custom trends.
        /// </summary>
        public virtual void OnCustomData(string data)
        {
            throw new NotImplementedException("Custom data trend not supported or configured in this trend logic");
        }

        #endregion

        /// <summary>
        /// Seconds since the last send after which a still-pending request logs a retry warning.
        /// </summary>
        protected long maxTimeout = 2;
        /// <summary>
        /// Seconds since the last send after which Refresh gives up on the current server and asks
        /// the data manager for the next one.
        /// </summary>
        private long serverTimeout = 4;

        /// <summary>
        /// Starts at construction time, so the first request's window begins when the subscription
        /// was created.
        /// </summary>
        private DateTime _last = DateTime.Now;

        public SubscriptionOptions Options
        {
            get { return _options; }
            set { _options = value; }
        }

        protected string App
        {
            get { return _app; }
            set { _app = value; }
        }

        protected string Area
        {
            get { return _area; }
            set { _area = value; }
        }

        /// <summary>
        /// Scheme used for every request URL and by Endpoint.
        /// </summary>
        protected static string protocol = "http";

        public event TrendDelegates.RuntimeMachineStatusEventHandler ServerStateChange;

        public string Id { get; set; }

        /// <summary>
        /// Duplicate names are ignored, so each group appears once in the /Group[...] list.
        /// </summary>
        public void AddGroup(string group)
        {
            if (!_groups.Contains(group))
                _groups.Add(group);
        }

        /// <summary>
        /// Tags are unique by Tag name: a repeat is logged and dropped even if its expression, area
        /// or group differ. TagParameter is cached once built, so tags added afterwards do not
        /// reach the Tag query parameter.
        /// </summary>
        public void AddTag(string tag, string expression, string area, string group)
        {
            foreach (SubscriptionTagInfo ti in _tags)
            {
                if (ti.Tag == tag)
                {
                    Diag.LogError("Duplicate Tag entry for " + tag + " in subscription " + Id);
                    return;
                }
            }
            _tags.Add(new SubscriptionTagInfo() { Tag = tag, Expression = expression, Area = area, Group = group });
            Diag.LogStatus("Added tag " + tag + "to subscription ");
        }

        /// <summary>
        /// Returns null when no trend has that id.
        /// </summary>
        public TrendData Trend(string trendId)
        {
            if (trends.ContainsKey(trendId)) return trends[trendId];
            return null;
        }

        public Dictionary<string, TrendData> Trends
        {
            get { return trends; }
        }

        /// <summary>
        /// Registers this subscription with the trend even when the id was already present.
        /// </summary>
        public virtual void AddTrend(TrendData trend)
        {
            if (!trends.ContainsKey(trend.Id))
                trends.Add(trend.Id, trend);

            trend.AddSubscription(this);
        }

        /// <summary>
        /// Reverses AddTrend: detaches from the trend first, then drops the id if it is present.
        /// </summary>
        public virtual void RemoveTrend(TrendData trend)
        {
            trend.RemoveSubscription(this);
            if (trends.ContainsKey(trend.Id)) trends.Remove(trend.Id);
        }

        public virtual void ChartPanelActivity(ChartPanel source, ChartPanelActivityInfo info)
        {
        }

        public virtual void ViewManagerServerStateChange(object source, RuntimeMachineStateChangeInfo info)
        {
        }

        #region Internal Properties

        public TrendType TrendType { get; set; }

        /// <summary>
        /// No range check is made; the value goes straight into the Resolution query parameter on
        /// the next request.
        /// </summary>
        public int Resolution
        {
            get { return _resolution; }
            set
            {
                _resolution = value;
            }
        }

        /// <summary>
        /// Returns the live list, so additions made through it bypass AddGroup's duplicate check.
        /// </summary>
        public List<string> Groups
        {
            get { return _groups; }
        }

        /// <summary>
        /// Returns the live list, so additions made through it bypass AddTag's duplicate check and
        /// logging.
        /// </summary>
        public List<SubscriptionTagInfo> Tags
        {
            get { return _tags; }
        }

        public string Resource { get; set; }

        #endregion

        /// <summary>
        /// Loader returned by Connector; its IsBusy flag tells Refresh whether a request is still
        /// running.
        /// </summary>
        protected WebClient client { get; set; }

        public string ServerCluster { get; set; }

        /// <summary>
        /// Server in use, set by Start, by changeovers from the data manager and by Refresh's
        /// timeout switch.
        /// </summary>
        private Server currentServer { get; set; }

        #region Protected Methods

        /// <summary>
        /// Sends UTC time in sortable ISO form, then a dot and the milliseconds without padding: 7
        /// ms gives a .7 suffix and 250 ms gives .250.
        /// </summary>
        protected virtual string StartDateParameter(DateTime startDate)
        {
            DateTime utcStartDate = startDate.ToUniversalTime();
            return "StartDate=" + utcStartDate.ToString("s", CultureInfo.InvariantCulture) + "." + utcStartDate.Millisecond;
        }

        /// <summary>
        /// Uses the same format as StartDateParameter.
        /// </summary>
        protected virtual string EndDateParameter(DateTime endDate)
        {
            DateTime utcEndDate = endDate.ToUniversalTime();
            return "EndDate=" + utcEndDate.ToString("s", CultureInfo.InvariantCulture) + "." + utcEndDate.Millisecond;
        }

        protected virtual string Endpoint(string resourcePage)
        {
            return protocol + "://" + currentServer.FullAddress + resourcePage;
        }

        /// <summary>
        /// Falls back to DefaultGroup when no group has been added.
        /// </summary>
        protected virtual string ModelParameter
        {
            get { return "Model=" + (Groups.Count > 0 ? Groups[0] : "DefaultGroup"); }
        }

        protected virtual string AreaParameter
        {
            get { return "Area=" + Area; }
        }

        protected virtual string RequestParameter(string requestId)
        {
            return "RequestID=" + requestId;
        }

        protected virtual string ActionParameter
        {
            get { return "Action=Get"; }
        }

        protected virtual string PropertyParameter(string property)
        {
            return "Property=" + property;
        }

        protected virtual string ResolutionParameter(int resolution)
        {
            return "Resolution=" + resolution;
        }

        /// <summary>
        /// Built once from all tag Expressions: the string array is serialized, encoded by UUEncode
        /// and cached in _tagParameter.
        /// </summary>
        protected virtual string TagParameter
        {
            get
            {
                if (String.IsNullOrEmpty(_tagParameter))
                {
                    string[] tags = new string[Tags.Count];

                    int index = 0;
                    foreach (SubscriptionTagInfo ti in Tags)
                    {
                        tags[index++] = ti.Expression;
                    }

                    _tagParameter = "Tag=" + UUEncode(ObraTra.Util.Serializer.Serialize<string[]>(tags));

                }

                return _tagParameter;
            }
        }

        /// <summary>
        /// Gives the dictionary key the reply handlers use, so tag T1 in a HistoricalData
        /// subscription yields T1HistoricalData.
        /// </summary>
        protected virtual string TrendId(int index)
        {
            return Tags[index].Tag + TrendType.ToString();
        }

        /// <summary>
        /// Appends the trend type name to the tag's Expression, in the same way TrendId appends it
        /// to the Tag.
        /// </summary>
        protected virtual string TrendExpression(int index)
        {
            return Tags[index].Expression + TrendType.ToString();
        }

        /// <summary>
        /// Returns the Base64 form of the string's UTF-16 little-endian bytes; GetBytes adds no
        /// byte order mark.
        /// </summary>
        protected static string UUEncode(string source)
        {
            UnicodeEncoding Encoder = new UnicodeEncoding();
            byte[] bytes = Encoder.GetBytes(source);

            return Convert.ToBase64String(bytes);
        }

        #endregion
        /// <summary>
        /// Default refresh period in milliseconds, used until Initialize applies the configured
        /// one.
        /// </summary>
        private double _interval = 2000;

        /// <summary>
        /// DispatcherTimer ticks run on the UI dispatcher thread, so Refresh runs there too.
        /// </summary>
        private DispatcherTimer refreshTimer = new DispatcherTimer();
        private Connector _connector = new Connector();

        /// <summary>
        /// Milliseconds between refreshes; the refresh timer takes it at once.
        /// </summary>
        public double Interval
        {
            get { return _interval; }
            set { _interval = value; refreshTimer.Interval = TimeSpan.FromMilliseconds(value); }
        }

        protected Connector Connector
        {
            get { return _connector; }
        }

        private RuntimeMachineStatus _state = RuntimeMachineStatus.Created;

        /// <summary>
        /// Does nothing while starting or active, and also from Paused, which is left through
        /// Resume. On first start it asks the data manager for a server in ServerCluster.
        /// ServerStateChange fires twice: once for Starting and once for Active.
        /// </summary>
        public virtual void Start()
        {
            if (State == RuntimeMachineStatus.Starting || State == RuntimeMachineStatus.Active)
                return;

            if (State == RuntimeMachineStatus.Created || State == RuntimeMachineStatus.Idle || State == RuntimeMachineStatus.Stopped)
            {
                State = RuntimeMachineStatus.Starting;
                if (currentServer == null)
                {
                    currentServer = dataManager.GetNextServer(currentServer, ServerCluster, this, "First startup on this server");
                }
                refreshTimer.Start();
                State = RuntimeMachineStatus.Active;
            }
        }

        /// <summary>
        /// Stops polling from any state except Stopping or Stopped, Paused included. Unlike Pause,
        /// it does not cancel a request already in flight.
        /// </summary>
        public virtual void Stop()
        {
            if (State == RuntimeMachineStatus.Stopping || State == RuntimeMachineStatus.Stopped)
                return;

            State = RuntimeMachineStatus.Stopping;
            refreshTimer.Stop();
            State = RuntimeMachineStatus.Stopped;
        }

        /// <summary>
        /// Works only from Active. It cancels a running download, whose callback then finds that
        /// e.Result throws and logs it.
        /// </summary>
        public virtual void Pause()
        {
            if (State == RuntimeMachineStatus.Paused || State != RuntimeMachineStatus.Active)
                return;

            State = RuntimeMachineStatus.Pausing;
            if (client != null && client.IsBusy) client.CancelAsync();
            refreshTimer.Stop();
            State = RuntimeMachineStatus.Paused;
        }

        /// <summary>
        /// Works only from Paused; it restarts the timer without touching last or getData.
        /// </summary>
        public virtual void Resume()
        {
            if (State == RuntimeMachineStatus.Active || State != RuntimeMachineStatus.Paused)
                return;

            State = RuntimeMachineStatus.Resuming;
            refreshTimer.Start();
            State = RuntimeMachineStatus.Active;
        }

        /// <summary>
        /// The setter raises ServerStateChange before storing the value, so handlers see OldState
        /// as the current state; it then logs the transition.
        /// </summary>
        protected RuntimeMachineStatus State
        {
            get { return _state; }
            set
            {
                if (ServerStateChange != null) ServerStateChange(this, new RuntimeMachineStateChangeInfo { NewState = value, OldState = _state });
                Diag.LogStatus("Subscription " + name + " " + _state.ToString() + " --> " + value.ToString());
                _state = value;
            }
        }

        /// <summary>
        /// Maps a requested target state to the matching call. Active resumes from Paused, or
        /// starts from Created or Stopped; Paused pauses from Active; Stopped stops only from
        /// Active, so a paused subscription is not stopped here. Any other pair is ignored.
        /// </summary>
        public RuntimeMachineStatus Status
        {
            get
            {
                return State;
            }
            set
            {
                switch (value)
                {
                    case RuntimeMachineStatus.Active:

                        switch (State)
                        {
                            case RuntimeMachineStatus.Paused:
                                Resume();
                                break;
                            case RuntimeMachineStatus.Created:
                                Start();
                                break;
                            case RuntimeMachineStatus.Stopped:
                                Start();
                                break;
                        }
                        break;
                    case RuntimeMachineStatus.Paused:
                        switch (State)
                        {
                            case RuntimeMachineStatus.Active:
                                Pause();
                                break;
                        }
                        break;
                    case RuntimeMachineStatus.Stopped:
                        switch (State)
                        {
                            case RuntimeMachineStatus.Active:
                                Stop();
                                break;
                        }
                        break;
                    case RuntimeMachineStatus.Pausing:

                        break;
                 }
            }
        }

        /// <summary>
        /// Supplies servers to Start and Refresh; set by Initialize.
        /// </summary>
        protected DataManager dataManager;
        public string name;
        protected object tag;
        /// <summary>
        /// Send time of the latest request, used as the start of the next window and for the
        /// timeouts in Refresh.
        /// </summary>
        protected DateTime last
        {
            get { return _last; }
            set { _last = value; }
        }

        /// <summary>
        /// This starts true, so the first poll after Start sends a request.
        /// </summary>
        private bool getData = true;
    }
}
