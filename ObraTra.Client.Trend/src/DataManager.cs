namespace ObraTra.Client.Trend {
using System;
using System.Collections.Generic;
using System.Linq;
using ObraTra.Util;
using System.Windows.Threading;
using System.Globalization;
using System.Windows.Controls;
using System.Windows;
using System.IO;
using Microsoft.Win32;

using ObraTra.Client.Framework;
using ObraTra.Client.API;

    public class DataManager : IDataManager, IRuntimeStateMachine {
        private DataManagerStatistics _dataManagerStats = new DataManagerStatistics();
        private IViewManager _viewManager;

        // Dictionaries with trend data points and subscriptions
        Dictionary<string, DataPoints> trendDataPoints = new Dictionary<string, DataPoints>();//供拖滚动条或放大查看用
        Dictionary<string, DataPoints> trendDataPointsPaused = new Dictionary<string, DataPoints>();//供暂停时使用

        Dictionary<string, DataPoints> trendDataPointsHistorical = new Dictionary<string, DataPoints>();//供历史trend用
        Dictionary<string, DataPoints> trendDataPointsForView = new Dictionary<string, DataPoints>();//供暂停时显示合并后的trend用

        Dictionary<string, DataPoints> trendDataPointsForSnapShot = new Dictionary<string, DataPoints>();//供snapshot导出csv文件用
        Dictionary<string, TrendUpdateModes> _trendUpdateMode = new Dictionary<string, TrendUpdateModes>();
        Dictionary<string, TrendData> trends = new Dictionary<string, TrendData>();
        Dictionary<string, Subscription> subscriptions = new Dictionary<string, Subscription>();
        public Dictionary<string, Subscription> Subscriptions {
            get { return subscriptions; }
            set { subscriptions = value; }
        }
        TrendManagementInfo _defaultManagementInfo = new TrendManagementInfo();
        Dictionary<string, TrendManagementInfo> _trendInfo = new Dictionary<string, TrendManagementInfo>();
        DataPoint _absoluteFirstDataPointPaused = new DataPoint();//供暂停时显示用
        DataPoint _absoluteLastDataPointPaused = new DataPoint();//供暂停时显示
        /// <summary>
        /// While paused, callers read the pause buffer, which changes only through
        /// UpdatePauseBuffers and AddDataPoints.
        /// </summary>
        private DataPoints TrendDataPoints(string trendName) {

            if (_viewManager.Status == RuntimeMachineStatus.Paused)//暂停时取得trend
            {
                return trendDataPointsPaused[trendName];
            }
            else
            {
                return trendDataPoints[trendName];
            }
        }
        public TrendManagementInfo GetManagementInfo(string trendId) {

            if (_trendInfo.ContainsKey(trendId))
                return _trendInfo[trendId];
            else
                return null;
        }
        const string liveDataResource = "/FactoryTalk/Data/Live";
        const string historicalDataResource = "/FactoryTalk/Data/History";
        const string liveDataServiceResource = "/FactoryTalk/Data/Service";
        const string historicalDataServiceResource = "/FactoryTalk/Data/Database";
        const char dsDelim = '|';
        const char sourceDelim = '?';
        const char paramDelim = '&';
        const char logicDelim = ',';
        const char assyDelim = ';';
        const char nvpDelim = '=';
        DataPoint _absoluteLastDataPoint = new DataPoint();
        DataPoint _absoluteFirstDataPoint = new DataPoint();
        /// <summary>
        /// The monitor runs every 10 seconds, so a buffer can exceed MaximumSizeHard until the next
        /// tick.
        /// </summary>
        int MonitorInterval = 10000;
        DispatcherTimer _monitorTimer = new DispatcherTimer();
        public DataManager() {
            state = RuntimeMachineStatus.Initializing;
            _monitorTimer.Interval = TimeSpan.FromMilliseconds(MonitorInterval);
            _monitorTimer.Tick += new EventHandler(_monitorTimer_Tick);
            // Stops the timer on exit so Tick does not fire while the application shuts down.
            Application.Current.Exit += (sender, e) => {
                if (_monitorTimer != null) {
                    _monitorTimer.Stop();
                }
            };
            state = RuntimeMachineStatus.Created;
        }

        public string Resource { get; set; }

        public List<Server> Servers { get; set; }

        public event TrendDelegates.ServerChangeEventHandler ServerChangeover;
        public event TrendDelegates.RuntimeMachineStatusEventHandler ServerStateChange;
        public double DisplayWidth { get; set; }
        public double DisplayHeight { get; set; }

        /// <summary>
        /// Returns a server from the named cluster, falling back to its first entry. If the cluster
        /// has no servers, a default entry is created and added to Servers.
        /// </summary>
        public Server GetNextServer(Server currentServer, string serverCluster, object requestor, string reason) {
            Server retval = null;
            if (currentServer != null) {
                bool found = false;
                foreach (Server server in Servers) {
                    if (server.Set == serverCluster) {
                        if (!found) {
                            if (server == currentServer) {
                                found = true;
                            }
                            continue;
                        }
                        if (retval == null) {
                            retval = server;
                        }
                    }
                }
            }
            if (retval == null) {
                foreach (Server server in Servers) {
                    if (server.Set == serverCluster) {
                        retval = server;
                        break;
                    }
                }
                if (retval == null) {
                    Diag.LogError("No server in set " + serverCluster + " Creating default server profile");
                    retval = new Server();
                    retval.Set = serverCluster;
                    Servers.Add(retval);
                }
            }
            // ServerChangeover is raised only when the returned server differs from the current
            // one.
            if ((retval != currentServer) && (ServerChangeover != null)) {
                ServerChangeover(this, new ServerChangeInfo() {
                    Cluster = serverCluster,
                    NewServer = retval,
                    OldServer = currentServer,
                    Reason = reason,
                    Requestor = requestor,
                    Rule = "*"
                }
                );
            }
            _dataManagerStats.ServerChangeLog.Add(new ServerChangeLog() {
                NewServer = (retval != null) ? retval.FullAddress : string.Empty,
                OldServer = (currentServer != null) ? currentServer.FullAddress : string.Empty,
                Cluster = serverCluster,
                Reason = reason,
                Requestor = requestor.ToString()
            }
            );
            return retval;
        }

        public DataPoint AbsoluteFirstDataPointRealBuffer {
            get { return _absoluteFirstDataPoint; }
        }

        /// <summary>
        /// 一次加入一批历史点
        /// </summary>
        public void AddDataPoints(List<PenDataItem> items, TrendData trend, TrendUpdateModes trendUpdateMode)
        {
            _trendUpdateMode[trend.Id] = trendUpdateMode;
            // Holds the same lock as trimming and point insertion, so a timer trim cannot run in
            // the middle of a merge.
            lock (this)
            {
                try
                {
                    DataPoint item = null;

                    // With no historical request pending, this rebuilds the paused view. It
                    // replaces the historical buffer, merges it with the live buffer according to
                    // the slider position, and copies the result into the pause buffer that paused
                    // reads use.
                    if (_viewManager.HisRequestManager.HistoricalRequestType == HistoricalRequestType.HistoricalRequest)
                    {
                        trendDataPointsHistorical[trend.Id].Clear();
                        for (int i = items.Count - 1; i >= 0; i--)
                        {//服务器设置的数据顺序是降序的，而所需要的数据是升序的，因此需要颠倒服务器返回的数据
                            item = new DataPoint(items[i]);
                            trendDataPointsHistorical[trend.Id].Add(item);
                        }

                        DataPoints currentPauseDataList = trendDataPoints[trend.Id];
                        DataPoints hisitoryDataList = trendDataPointsHistorical[trend.Id];
                        trendDataPointsForView[trend.Id].Clear();
                        // MergeDataPoint returns a new list, so the entry is replaced here rather
                        // than filled in place.
                        trendDataPointsForView[trend.Id] = MergeDataPoint(trend.Id, hisitoryDataList, currentPauseDataList);

                        trendDataPointsPaused[trend.Id].Clear();
                        DataPoints Temp = trendDataPointsForView[trend.Id];
                        trendDataPointsPaused[trend.Id].AddRange(Temp);


                        _viewManager.HistoricalViewUpdate();
                        return;
                    }
                    else if (_viewManager.HisRequestManager.HistoricalRequestType == HistoricalRequestType.InitHistoricalRequest)
                    {
                        // For an initial history request, the live buffer keeps only points newer
                        // than the first real-time point. History then supplies only points older
                        // than it, so the two ranges do not overlap.
                        List<DataPoint> CopyList = trendDataPoints[trend.Id];
                        List<DataPoint> DataListAfterRemove =
                         (from i in CopyList
                          where i.Time > AbsoluteFirstDataPointRealBuffer.Time
                          select i).ToList<DataPoint>();

                        trendDataPoints[trend.Id].Clear();
                        trendDataPoints[trend.Id].AddRange(DataListAfterRemove);

                        //add all the history
                        List<DataPoint> TempList = new List<DataPoint>();
                        for (int j = items.Count - 1; j >= 0; j--)
                        {//服务器设置的数据顺序是降序的，而所需要的数据是升序的，因此需要颠倒服务器返回的数据
                            item = new DataPoint(items[j]);
                            // History timestamps are converted to local time so they compare
                            // correctly with the live points they are merged with.
                            item.Time = items[j].TimeAsDateTime.ToLocalTime();
                            TempList.Add(item);
                        }

                        List<DataPoint> CopyList1 = TempList;
                        List<DataPoint> DataListAfterRemove1 =
                        (from i in CopyList1
                         where i.Time < AbsoluteFirstDataPointRealBuffer.Time
                         select i).ToList<DataPoint>();

                        trendDataPoints[trend.Id].AddRange(DataListAfterRemove1);

                        List<DataPoint> DataListItem = trendDataPoints[trend.Id];
                        // History is appended after the live points, so the buffer has to be
                        // re-sorted by time to keep the ascending order that the index searches
                        // rely on.
                        List<DataPoint> DataListItem1 = DataListItem.OrderBy(i => i.Time).ToList<DataPoint>();

                        trendDataPoints[trend.Id].Clear();
                        trendDataPoints[trend.Id].AddRange(DataListItem1);

                        _viewManager.UpdateLiveDataViewOneTime();
                        return;
                    }
                    else if (_viewManager.HisRequestManager.HistoricalRequestType == HistoricalRequestType.HistoricalPollRequest)
                    {
                        //add all the history
                        List<DataPoint> TempList = new List<DataPoint>();
                        TempList.Clear();
                        for (int i = 0; i < items.Count; i++)
                        {//服务器设置的数据顺序是升序，不需颠倒
                            item = new DataPoint(items[i]);
                            item.Time = items[i].TimeAsDateTime.ToLocalTime();
                            TempList.Add(item);

                        }

                        // Poll results are appended and then re-sorted, because a poll may return
                        // points that interleave with the ones already held.
                        trendDataPoints[trend.Id].AddRange(TempList);

                        List<DataPoint> DataListItem = trendDataPoints[trend.Id];
                        List<DataPoint> DataListItem1 = DataListItem.OrderBy(i => i.Time).ToList<DataPoint>();
                        trendDataPoints[trend.Id].Clear();
                        trendDataPoints[trend.Id].AddRange(DataListItem1);
                    }
                    else
                        return;

                }
                catch (Exception ex)
                {
                    Diag.LogException("Add data points to historical dataset ", ex);
                }
            }

        }

        /// <summary>
        /// Fill list with data points.
        /// </summary>
        /// <param name="trendName">Name of the trend.</param>
        /// <param name="dataPointsToFill">data point storage that should be emptied and then filled</param>
        /// <param name="startTicks">Start ticks for data request</param>
        /// <param name="timeSpanTicks">TimeSpan ticks for data request</param>
        /// <returns>statitistics</returns>
        public TrendStat HistoryDataPoints(string trendName, DataPoints dataPointsToFill, long startTicks,
       long timeSpanTicks) {
            TrendStat stats = new TrendStat(trendName);
            int start = -1;
            int end = -1;
            try {
                // This reads the merged view buffer, which MergeDataPoint builds, rather than the
                // live buffer.
                DataPoints dataPoints = trendDataPointsForView[trendName];//供暂停时显示合并后的trend用

                lock (this) {
                    try {
                        dataPointsToFill.Clear();
                        DateTime startTime = new DateTime(startTicks);


                        //it is more than what needs to be displayed but we need the points just outside
                        //of the display. Set start and end to the extremes of the display
                        start = DataPoint.FindNearestIndexLower(startTime, dataPoints);

                        long endTicks = startTicks + timeSpanTicks;
                        DateTime endTime = new DateTime(endTicks);
                        end = DataPoint.FindNearestIndexLower(endTime, dataPoints);
                        // Widening the index range by one on each side takes in the points just
                        // outside the visible window, so lines reach the chart edges.
                        if (start < dataPoints.Count - 1) {
                            start++;
                        }
                        // Same widening at the other end; the guard keeps end from going below
                        // zero.
                        if (end > 0) {
                            end--;
                        }
                        if (timeSpanTicks < 0) {
                            // Indices are walked downward from start to end. With a negative span,
                            // the first point past endTicks is still added so the line reaches the
                            // edge, and then the loop stops.
                            for (int i = start; (i >= end) && (i > -1); i--) {
                                dataPointsToFill.Add(dataPoints[i]);
                                stats = ObraTra.Client.Trend.TrendData.UpdateStatistics(stats, dataPoints[i], TrendDetailMode.Normal);
                                if (dataPoints[i].Time.Ticks < endTicks) {
                                    break;
                                }
                            }
                        }
                        else {
                            // With a positive span, a point beyond endTicks stops the walk before
                            // it is added.
                            for (int i = start; (i >= end) && (i > -1); i--) {
                                if (dataPoints[i].Time.Ticks > endTicks) {
                                    break;
                                }
                                dataPointsToFill.Add(dataPoints[i]);
                                stats = ObraTra.Client.Trend.TrendData.UpdateStatistics(stats, dataPoints[i], TrendDetailMode.Normal);
                            }
                        }


                        // Every fill also refreshes the snapshot buffer, so a CSV export contains
                        // exactly what was last drawn for each trend.
                        trendDataPointsForSnapShot[trendName].Clear();
                        trendDataPointsForSnapShot[trendName].AddRange(dataPointsToFill);
                    }
                    catch (Exception ex) {
                        Diag.LogException("Trend dataPoint access error start idx" + start + " end idx " + end
                            + " dp size " + dataPoints.Count, ex);
                    }
                }
            }
            catch (Exception ex) {
                Diag.LogException("Data points ", ex);
            }
            return stats;
        }

        public DataPoint GetOneDataPointFromTimeTicks(string trendName, DateTime theTime) {
            if (_viewManager.Status == RuntimeMachineStatus.Paused) {
                // While paused, the lookup checks both the live buffer and the historical buffer,
                // and returns whichever point lies closer in time to the requested moment.
                DataPoint dpNear1 = DataPoint.FindNearest(theTime, trendDataPoints[trendName]);//纯粹的trend
                if (trendDataPointsHistorical[trendName].Count > 0) {
                    DataPoint dpNear2 = DataPoint.FindNearest(theTime, trendDataPointsHistorical[trendName]);//历史
                    if (dpNear1 == null || Math.Abs(dpNear1.Time.Ticks - theTime.Ticks) > Math.Abs(dpNear2.Time.Ticks - theTime.Ticks))//选取时间距离较小的数据点
                        return dpNear2;
                }
                return dpNear1;
            }
            else {
                return DataPoint.FindNearest(theTime, trendDataPoints[trendName]);
            }
        }
        /// <summary>
        /// 析构历史缓存的内容
        /// </summary>
        public void CleanHistoricalBuffer() {
            Dictionary<string, DataPoints>.Enumerator etrendDataPointsHistorical = trendDataPointsHistorical.GetEnumerator();
            Dictionary<string, DataPoints>.Enumerator etrendDataPointsPaused = trendDataPointsPaused.GetEnumerator();
            // Walks both dictionaries in step and stops at the shorter one. Pairing by position
            // assumes CreateTrend added the entries to both together.
            while (etrendDataPointsHistorical.MoveNext() && etrendDataPointsPaused.MoveNext()) {
                DataPoints dataList = etrendDataPointsPaused.Current.Value;
                dataList.Clear();
                DataPoints dataListHis = etrendDataPointsHistorical.Current.Value;
                dataListHis.Clear();
            }
        }
        /// <summary>
        /// merge histrorical data with the current list
        /// depending on the time 
        /// </summary>
        private DataPoints MergeDataPoint(string trendid, DataPoints MergeFrom, DataPoints MergeTo) {
            DataPoints retval = new DataPoints();

            DataPoints DataPointforview = MergeTo;
            DataPoints DataPointforpause = MergeFrom;
            long lOldestRealtimeTicks = 0L;
            long lSilderUpperValue = 0L;

            retval.Clear();
            //找到离滑槽最左边最近的实时数据点
            lOldestRealtimeTicks = _absoluteFirstDataPoint.Time.Ticks;

            // The slider values are compared as ticks against the oldest real-time point. A slider
            // entirely to the right uses live data only, and one entirely to the left uses history
            // only.
            if (_viewManager.RangeSliderView.Slider.Slider.LowerValue > lOldestRealtimeTicks) {//滑槽在实时buffers的右边
                retval.AddRange(DataPointforview);
            }

            // When the slider spans the boundary, history up to the oldest real-time tick is
            // joined with live points from that tick up to the slider's upper value.
            if ((_viewManager.RangeSliderView.Slider.Slider.LowerValue < lOldestRealtimeTicks) &&
                (_viewManager.RangeSliderView.Slider.Slider.UpperValue > lOldestRealtimeTicks))//滑槽在实时buffers上
            {
                lSilderUpperValue = (long)_viewManager.RangeSliderView.Slider.Slider.UpperValue;

                List<DataPoint> TempList1 =
                 (from i in DataPointforview
                  where (i.Time.Ticks <= lSilderUpperValue) && (i.Time.Ticks >= lOldestRealtimeTicks)
                  select i).ToList<DataPoint>();


                List<DataPoint> TempList2 =
                  (from i in DataPointforpause
                   where (i.Time.Ticks <= lOldestRealtimeTicks)
                   select i).ToList<DataPoint>();

                retval.AddRange(TempList2);
                retval.AddRange(TempList1);

            }
            // Slider fully left of the oldest real-time tick: only the historical buffer is shown.
            if (_viewManager.RangeSliderView.Slider.Slider.UpperValue < lOldestRealtimeTicks) {//滑槽在历史buffers上
                retval.AddRange(DataPointforpause);
            }
            //升序排列
            List<DataPoint> DataList = retval.OrderBy(i => i.Time).ToList();
            retval.Clear();
            retval.AddRange(DataList);

            return retval;

        }

        public void CreateSnapShot() {
            // Keyed by ticks, so only the first point at each timestamp is kept per trend.
            // Duplicates from overlapping live and history data are dropped.
            Dictionary<long, DataPoint> tempdpList = new Dictionary<long, DataPoint>();
            Dictionary<string, DataPoints>.Enumerator etrendDataPointsForSnapShot = trendDataPointsForSnapShot.GetEnumerator();
            string strTitle = string.Empty;
            int iArrayCount = 0;
            while (etrendDataPointsForSnapShot.MoveNext()) {
                tempdpList.Clear();
                DataPoints dataList = etrendDataPointsForSnapShot.Current.Value;
                foreach (DataPoint dp in dataList) {
                    if (tempdpList.ContainsKey(dp.Time.Ticks) == false)
                        tempdpList.Add(dp.Time.Ticks, dp);
                }
                trendDataPointsForSnapShot[etrendDataPointsForSnapShot.Current.Key].Clear();
                trendDataPointsForSnapShot[etrendDataPointsForSnapShot.Current.Key].AddRange(tempdpList.Values.ToList<DataPoint>());
                // The row count equals the longest trend's point count. Shorter trends are padded
                // with empty cells.
                if (tempdpList.Count > iArrayCount)
                    iArrayCount = tempdpList.Count;
            }

            // Every row starts empty so the Length checks below can tell whether a leading comma
            // is needed.
            string[] arrData = new string[iArrayCount];
            for (int i = 0; i < arrData.Length; i++)
                arrData[i] = string.Empty;

            Dictionary<string, DataPoints>.Enumerator etrendDataPointsForSnapShot1 = trendDataPointsForSnapShot.GetEnumerator();
            while (etrendDataPointsForSnapShot1.MoveNext()) {
                string strOrigTagName = GetRealTagName(etrendDataPointsForSnapShot1.Current.Key);
                if (strTitle.Length > 0)
                    strTitle = strTitle + "," + strOrigTagName + ",Value";
                else
                    strTitle = strOrigTagName + ",Value";

                DataPoints dataList = etrendDataPointsForSnapShot1.Current.Value;

                // Each trend contributes two columns, time and value. For example, trends of 3 and
                // 5 points give 5 rows, and rows 4 and 5 carry empty cells for the first trend.
                for (int i = 0; i < iArrayCount; i++) {
                    if (i < dataList.Count()) {
                        if (arrData[i].Length > 0)
                            arrData[i] = arrData[i] + ","
                                              + dataList[i].Time.ToString("yyyy-MM-dd HH:mm:ss fff") + ","
                                              + dataList[i].Value.ToString();
                        else {
                            arrData[i] = dataList[i].Time.ToString("yyyy-MM-dd HH:mm:ss fff") + ","
                                              + dataList[i].Value.ToString();
                        }
                    }
                    else {
                        // A missing point still writes two empty cells so later columns stay
                        // aligned. On the first column a single comma gives those two cells.
                        if (arrData[i].Length > 0)
                            arrData[i] = arrData[i] + ",,";
                        else
                            arrData[i] = ",";
                    }

                }
            }

            try {

                SaveFileDialog saveFileDlg = new SaveFileDialog() {
                    DefaultExt = "csv",
                    Filter = "CSV files (*.csv)|*.csv",
                    FilterIndex = 1
                };
                // ShowDialog must run from a user-initiated event in Silverlight. A cancelled
                // dialog writes nothing.
                if (saveFileDlg.ShowDialog() == true) {
                    using (Stream fs = saveFileDlg.OpenFile()) {
                        using (StreamWriter sw = new StreamWriter(fs)) {
                            sw.WriteLine(strTitle);
                            foreach (string strData in arrData) {
                                sw.WriteLine(strData);
                            }
                        }
                        fs.Close();
                    }
                }

            }
            catch (Exception ex) {
                Diag.LogException("Write snap shot file with error : ", ex);
            }
        }

        /// <summary>
        /// Maps a trend id back to the pen's parsed expression for the CSV header. Only the pens of
        /// the last chart panel that has pens are searched, and an empty string comes back when
        /// none match.
        /// </summary>
        private string GetRealTagName(string tagname) {
            ViewManager viewmanager = _viewManager as ViewManager;
            Trend trend = viewmanager.TrendControl as Trend;
            List<PanelBase> panelList = trend.Panels;
            List<Pen> penList = new List<Pen>();
            string realTagName = string.Empty;
            foreach (PanelBase base1 in panelList) {
                ChartPanel f = base1 as ChartPanel;
                if ((f != null) && (f.Pens.Count > 0))
                    penList = f.Pens;
            }
            foreach (Pen p in penList) {
                // The id comparison ignores case.
                if (string.Compare(tagname, p.Id, StringComparison.OrdinalIgnoreCase) == 0)
                    realTagName = p.ParsedExpression;
            }
            return realTagName;
        }

        public void ConnectHistorySubscriptionsToChartActivity(ChartPanel source, IViewManager viewManager) {
            Dictionary<string, TrendData>.Enumerator etrends = trends.GetEnumerator();
            while (etrends.MoveNext()) {
                TrendData trendData = etrends.Current.Value;
                trendData.AddActivityUpdateHandlerToHistorySubscriptions(source, viewManager);
            }
        }

        #region IViewDataCollectionStateMachine Members

        public void Initialize(string dataSource, IViewManager viewManager) {
            _viewManager = viewManager;
            // Also stops all subscriptions when the application exits.
            Application.Current.Exit += (sender, eventArguments) => {
                this.Stop();
            };
        }

        /// <summary>
        /// 更新暂停时的暂停buffer
        /// </summary>
        /// <param name="fillBuffersWithTrendData">if it is true fill pause buffers with trend data else leave the pause buffers empty</param>
        public void UpdatePauseBuffers(bool fillBuffersWithTrendData) {
            Dictionary<string, DataPoints>.Enumerator etrendDataPoints = trendDataPoints.GetEnumerator();
            Dictionary<string, DataPoints>.Enumerator etrendDataPointsPaused = trendDataPointsPaused.GetEnumerator();
            // The fields are cleared to null to mean "not set yet", so the first non-empty buffer
            // sets both extremes.
            _absoluteFirstDataPointPaused = null;
            _absoluteLastDataPointPaused = null;
            while (etrendDataPoints.MoveNext() && etrendDataPointsPaused.MoveNext()) {
                DataPoints dataListPause = etrendDataPointsPaused.Current.Value;
                dataListPause.Clear();
                if (fillBuffersWithTrendData) {
                    DataPoints dataListLive = etrendDataPoints.Current.Value;
                    // The paused buffer gets its own list, so live points added while paused do
                    // not change what the paused view shows.
                    dataListPause.AddRange(dataListLive.GetRange(0, dataListLive.Count));
                    if (dataListPause.Count > 0) {
                        if (_absoluteFirstDataPointPaused == null) {
                            _absoluteFirstDataPointPaused = dataListPause[0];
                        }
                        else {
                            if (_absoluteFirstDataPointPaused.Time > dataListPause[0].Time) {
                                _absoluteFirstDataPointPaused = dataListPause[0];
                            }
                        }
                        if (_absoluteLastDataPointPaused == null) {
                            _absoluteLastDataPointPaused = dataListPause[dataListPause.Count - 1];
                        }
                        else {
                            if (_absoluteLastDataPointPaused.Time < dataListPause[dataListPause.Count - 1].Time) {
                                _absoluteLastDataPointPaused = dataListPause[dataListPause.Count - 1];
                            }
                        }
                    }
                }
            }
            // An empty DataPoint replaces null when no buffer had data, so readers of the paused
            // extremes never get null.
            if (_absoluteFirstDataPointPaused == null)
                _absoluteFirstDataPointPaused = new DataPoint();
            if (_absoluteLastDataPointPaused == null)
                _absoluteLastDataPointPaused = new DataPoint();

        }

        public DataPoints TrendData(string trendName) {
            return TrendDataPoints(trendName);

        }

        public ITrendData Trend(string trendName) {
            return trends[trendName];
        }

        public bool TrendExists(string trendName) {
            return trends.ContainsKey(trendName);
        }

        public StartEndIndexes DataPointsInTickRange(string trendId, long startTick, long durationTicks) {
            StartEndIndexes range = new StartEndIndexes();
            range.Start = DataPoint.FindNearestIndexLower(startTick, trendDataPoints[trendId]);
            range.End = DataPoint.FindNearestIndexLower(startTick + durationTicks, trendDataPoints[trendId]);
            return range;
        }

        public event TrendDelegates.DataPointUpdateEventHandler NewData;
        public event TrendDelegates.DataManagerActivityEventHandler DataManagerActivity;

        private RuntimeMachineStatus state {
            get {
                return _state;
            }
            set {
                Diag.LogStatus("DataManager " + _state.ToString() + " --> " + value.ToString());
                if (this.ServerStateChange != null) {
                    this.ServerStateChange(this, new RuntimeMachineStateChangeInfo() {
                        OldState = _state,
                        NewState = value
                    });
                }
                _state = value;
            }
        }
        RuntimeMachineStatus _state = RuntimeMachineStatus.Created;

        /// <summary>
        /// While paused, readers see the extremes captured by UpdatePauseBuffers. Otherwise they
        /// see the live ones.
        /// </summary>
        public DataPoint AbsoluteLastDataPoint {
            get {
                if ((_viewManager != null) && (_viewManager.Status == RuntimeMachineStatus.Paused))//暂停时取得trend
                {
                    return _absoluteLastDataPointPaused;
                }
                else {
                    return _absoluteLastDataPoint;
                }
            }
            // The setter always writes the live field, even while paused. Listeners are told the
            // old and new point.
            set {
                if (DataManagerActivity != null) {
                    DataPoint oldValue = _absoluteLastDataPoint;
                    _absoluteLastDataPoint = value;
                    DataManagerActivity(this, new DataManagerActivityInfo() {
                        Action = DataManagerAction.AbsoluteLastDataPointChange,
                        OldValue = oldValue,
                        NewValue = _absoluteLastDataPoint,
                        TrendId = "*"
                    }
                    );
                }
                else {
                    _absoluteLastDataPoint = value;
                }
            }
        }

        public DataPoint AbsoluteFirstDataPoint {
            get {
                if ((_viewManager != null) && (_viewManager.Status == RuntimeMachineStatus.Paused))//暂停时取得trend
                {
                    return _absoluteFirstDataPointPaused;
                }
                else {
                    return _absoluteFirstDataPoint;
                }

            }

            // Same as the last-point setter: the live field is written and DataManagerActivity
            // reports the change for all trends ("*").
            set {
                if (DataManagerActivity != null) {
                    DataPoint oldValue = _absoluteFirstDataPoint;
                    _absoluteFirstDataPoint = value;
                    DataManagerActivity(this, new DataManagerActivityInfo() {
                        Action = DataManagerAction.AbsoluteFirstDataPointChange,
                        OldValue = oldValue,
                        NewValue = _absoluteFirstDataPoint,
                        TrendId = "*"
                    }
                    );
                }
                else {
                    _absoluteFirstDataPoint = value;
                }
            }
        }

        public DataPoint LastDataPoint(string trendName, long startTicks, long timeSpanTicks) {
            DataPoints dataPoints = trendDataPoints[trendName];
            long endTicks = startTicks + timeSpanTicks;
            DateTime endTime = new DateTime(endTicks);

            int start, end;
            // With a negative span the search runs backward from startTicks. It returns the first
            // point before startTicks that is not past endTicks, and null if there is none.
            if (timeSpanTicks < 0) {
                start = DataPoint.FindNearestIndexHigher(new DateTime(startTicks), dataPoints);
                end = DataPoint.FindNearestIndexLower(endTime, dataPoints);
                for (int i = start; (i >= end) && (i > -1); i--) {
                    if (dataPoints[i].Time.Ticks < startTicks) {
                        if (dataPoints[i].Time.Ticks < endTicks) {
                            break;
                        }
                        return dataPoints[i];
                    }
                }
            }
            else {
                start = DataPoint.FindNearestIndexLower(new DateTime(startTicks), dataPoints);
                end = DataPoint.FindNearestIndexHigher(endTime, dataPoints);
                for (int i = start; (i >= end) && (i > -1); i--) {
                    if (dataPoints[i].Time.Ticks > startTicks) {
                        if (dataPoints[i].Time.Ticks > endTicks) {
                            break;
                        }
                        return dataPoints[i];
                    }
                }
            }
            return null;
        }

        public TrendStat UnreadDataPoints(string trendName, DataPoints dataPointsToFill, long startTicks,
                long timeSpanTicks) {

            TrendStat stats = new TrendStat(trendName);

            try {
                DataPoints dataPoints = trendDataPoints[trendName];
                dataPointsToFill.Clear();
                dataPointsToFill.AddRange(dataPoints);
                // This drains the live buffer: all points are handed to the caller and then
                // removed, so each point is delivered only once.
                dataPoints.Clear();
            }
            catch (ArgumentOutOfRangeException) {
                return stats;
            }

            return stats;
        }

        public TrendStat DataPoints(string trendName, DataPoints dataPointsToFill, long startTicks,
                long timeSpanTicks, ref DataPoint startDataPoint) {

            TrendStat stats = new TrendStat(trendName);
            try {

                // Reads the pause buffer while paused and the live buffer otherwise.
                DataPoints dataPoints = TrendDataPoints(trendName);

                //it is more than what needs to be displayed but we need the points just outside
                //of the display. Set start and end to the extremes of the display
                long endTicks = startTicks + timeSpanTicks;
                int start = DataPoint.FindNearestIndexLower(new DateTime(startTicks), dataPoints);
                int startO = 0;
                // startO is the index of the point returned by the previous call, so a backward
                // scan does not restart beyond where it last stopped.
                if (startDataPoint != null) {
                    startO = DataPoint.FindNearestIndexLower(startDataPoint.Time, dataPoints);
                }
                DateTime endTime = new DateTime(endTicks);
                int end = DataPoint.FindNearestIndexLower(endTime, dataPoints);
                if (end > 0) {
                    end--;
                }

                if (start < dataPoints.Count - 1) {
                    start++;
                }

                int lastIndex = 0;
                if (timeSpanTicks < 0) {
                    // Limits the backward scan to one point past the previous resume position.
                    if (start > startO + 1) {
                        start = startO + 1;
                    }
                    for (int i = start; (i >= end) && (i > -1); i--) {
                        if (dataPoints[i].Time.Ticks < startTicks) {
                            if (dataPoints[i].Time.Ticks < endTicks) {
                                dataPointsToFill.Add(dataPoints[i]);
                                startDataPoint = dataPoints[i];
                                break;
                            }
                            dataPointsToFill.Add(dataPoints[i]);
                            stats = ObraTra.Client.Trend.TrendData.UpdateStatistics(stats, dataPoints[i], TrendDetailMode.Normal);
                            lastIndex = i;
                        }
                    }
                }
                else {
                    for (int i = start; (i >= end) && (i > -1); i--) {
                        if (dataPoints[i].Time.Ticks > startTicks) {
                            if (dataPoints[i].Time.Ticks > endTicks) {
                                dataPointsToFill.Add(dataPoints[i]);
                                startDataPoint = dataPoints[i];
                                break;
                            }
                            dataPointsToFill.Add(dataPoints[i]);
                            stats = ObraTra.Client.Trend.TrendData.UpdateStatistics(stats, dataPoints[i], TrendDetailMode.Normal);
                            lastIndex = i;
                        }
                    }
                }
                // Records where the next call should resume: the lower of the last point added and
                // the start index.
                startDataPoint = dataPoints[Math.Max(lastIndex, start)];


            }
            catch (Exception ex) {
                Diag.LogException("DataManager data points ", ex);
                return stats;
            }
            return stats;
        }

        /// <summary>
        /// Fill list with data points.
        /// </summary>
        /// <param name="trendName">Name of the trend.</param>
        /// <param name="dataPointsToFill">data point storage that should be emptied and then filled</param>
        /// <param name="startTicks">Start ticks for data request</param>
        /// <param name="timeSpanTicks">TimeSpan ticks for data request</param>
        /// <returns>statitistics</returns>
        public TrendStat DataPoints(string trendName, DataPoints dataPointsToFill, long startTicks,
                long timeSpanTicks) {
            TrendStat stats = new TrendStat(trendName);
            int start = -1;
            int end = -1;
            try {
                DataPoints dataPoints = TrendDataPoints(trendName);

                lock (this) {
                    try {
                        dataPointsToFill.Clear();

                        // This overload starts from the nearest higher index, unlike
                        // HistoryDataPoints, which starts from the nearest lower one.
                        start = DataPoint.FindNearestIndexHigher(new DateTime(startTicks), dataPoints);

                        long endTicks = startTicks + timeSpanTicks;
                        DateTime endTime = new DateTime(endTicks);
                        end = DataPoint.FindNearestIndexLower(endTime, dataPoints);
                        if (start < dataPoints.Count - 1) {
                            start++;
                        }
                        if (end > 0) {
                            end--;
                        }
                        if (timeSpanTicks < 0) {
                            for (int i = start; (i >= end) && (i > -1); i--) {
                                dataPointsToFill.Add(dataPoints[i]);
                                stats = ObraTra.Client.Trend.TrendData.UpdateStatistics(stats, dataPoints[i], TrendDetailMode.Normal);
                                if (dataPoints[i].Time.Ticks < endTicks) {
                                    break;
                                }
                            }
                        }
                        else {
                            for (int i = start; (i >= end) && (i > -1); i--) {
                                if (dataPoints[i].Time.Ticks > endTicks) {
                                    break;
                                }
                                dataPointsToFill.Add(dataPoints[i]);
                                stats = ObraTra.Client.Trend.TrendData.UpdateStatistics(stats, dataPoints[i], TrendDetailMode.Normal);
                            }
                        }
                        // The snapshot buffer mirrors the last fill, as in HistoryDataPoints.
                        trendDataPointsForSnapShot[trendName].Clear();
                        trendDataPointsForSnapShot[trendName].AddRange(dataPointsToFill);
                    }
                    catch (Exception ex) {
                        Diag.LogException("Trend dataPoint access error start idx" + start + " end idx " + end
                            + " dp size " + dataPoints.Count, ex);
                    }
                }
            }
            catch (Exception ex) {
                Diag.LogException("Data points ", ex);
            }
            return stats;
        }

        public ITrendData CreateTrend(Pen pen, object tag) {
            TrendData newTrend = CreateTrend(pen.Id, pen.TrendType, pen.TrendManagement, tag);
            if (newTrend != null) {
                // Each subscription entry keeps the subscription instance it was attached to.
                foreach (SubscriptionEntry se in pen.Subscriptions) {
                    se.Instance = AddSubscriptionToTrend(newTrend, se.TrendType, se.Resource, pen.App, pen.Area, pen.Group, pen.Tag, pen.TrendManagement, tag);
                }
            }
            return newTrend;
        }

        public TrendData CreateTrend(string trendId, TrendType trendType, TrendManagementInfo trendManagementInfo, object tag) {
            TrendData trend = null;
            try {
                Diag.LogStatus("Create Trend for " + trendId);
                // A trend that already exists is returned as it is. Its management info and
                // buffers are not replaced.
                try {
                    trend = trends[trendId];
                }
                catch (KeyNotFoundException) {
                    if ((trendType == TrendType.Custom) || (trendType == TrendType.Database) || (trendType == ObraTra.Client.Trend.TrendType.Service)) {
                        trend = new TrendData(this, trendId, trendType);
                    }
                    else {
                        trend = new TrendData(this, trendId, trendType);
                    }
                    trends.Add(trendId, trend);
                    // All five buffers and the management info are created together. Other methods
                    // index these dictionaries by trend id without checking, so every trend needs
                    // an entry in each.
                    trendDataPoints.Add(trendId, new DataPoints());
                    trendDataPointsPaused.Add(trendId, new DataPoints());
                    trendDataPointsHistorical.Add(trendId, new DataPoints());
                    trendDataPointsForView.Add(trendId, new DataPoints());
                    trendDataPointsForSnapShot.Add(trendId, new DataPoints());
                    // A null management info falls back to the shared default instance, so changes
                    // to it affect every trend using the default.
                    _trendInfo.Add(trendId, (trendManagementInfo == null) ? _defaultManagementInfo : trendManagementInfo);
                }
            }
            catch (Exception ex) {
                Diag.LogException("Create Trend ", ex);
            }
            return trend;
        }

        public Subscription AddSubscriptionToTrend(TrendData newTrend, TrendType trendType, string resource, string app,
                        string area, string group, string tag, TrendManagementInfo trendManagementInfo, object objectTag) {
            Subscription subscription = null;
            try {

                String subscriptionAddress = GetResource(trendType, resource, group, tag);
                Diag.LogStatus("Subscription request for " + subscriptionAddress);
                try {
                    // Subscriptions are keyed by address, so pens with the same address share one
                    // subscription. AddTrend attaches each trend to it.
                    subscription = subscriptions[subscriptionAddress];
                }
                catch (KeyNotFoundException) {
                    Diag.LogStatus("Create Subscription for " + subscriptionAddress);
                    // Only the three VPClient and VPHistorian types create a subscription here.
                    // For other types it stays null, Initialize throws, the exception is logged,
                    // and null is returned.
                    switch (trendType) {
                        case TrendType.VPClientLiveData:
                            subscription = new VPClientSubscription();
                            break;
                        case TrendType.VPClientHistoricalData:
                            subscription = new VPHisSubscription();
                            break;
                        case TrendType.VPHistorianRealTimeData:
                            subscription = new VPHisRealTimeSubscription();
                            break;
                    }
                    Diag.LogStatus("Initialize Subscription for " + subscriptionAddress);
                    subscription.Initialize(this, subscriptionAddress, trendType, app, area, tag, objectTag, (trendManagementInfo == null) ? _defaultManagementInfo : trendManagementInfo);
                    subscriptions.Add(subscriptionAddress, subscription);
                }
                if (subscription != null) {
                    subscription.AddTrend(newTrend);
                }
            }
            catch (Exception ex) {
                Diag.LogException("Add subscription ", ex);
            }
            return subscription;
        }

        public static string DefaultServerCluster(TrendType trendType) {
            return trendType.ToString();
        }

        public string GetResource(TrendType trendType, string resource, string group, string tag) {
            // Types not listed in the switch get the default history path.
            string retval = historicalDataResource;

            switch (trendType) {
                case TrendType.VPClientLiveData:
                    // Builds the address as a prefix, then resource, group and tag. For example,
                    // resource "/A", group "G" and tag "T" give "LiveData/A/G/T".
                    retval = "LiveData" + resource + "/" + group + "/" + tag;
                    break;
                case TrendType.VPClientHistoricalData:
                    retval = "Historical" + resource + "/" + group + "/" + tag;
                    break;
                case TrendType.VPHistorianRealTimeData:
                    retval = "HistorianRealTime" + resource + "/" + group + "/" + tag;
                    break;
                // For LiveData the order of preference is the explicit resource, then the
                // manager's Resource, then the default live path.
                case TrendType.LiveData:
                    if (resource != null) {
                        retval = resource;
                    }
                    else {
                        if (Resource != null) {
                            retval = Resource;
                        }
                        else {
                            retval = liveDataResource;
                        }
                    }
                    break;
                case TrendType.HistoricalData:
                    if (resource != null) {
                        retval = resource;
                    }
                    else {
                        if (Resource != null) {
                            retval = Resource;
                        }
                        else {
                            retval = historicalDataResource;
                        }
                    }
                    break;
                // Service, Database and Custom use the explicit resource, or else the manager's
                // Resource, which may be null.
                case ObraTra.Client.Trend.TrendType.Service:
                    if (resource == null) {
                        retval = Resource;
                    }
                    else {
                        retval = resource;
                    }
                    break;
                case ObraTra.Client.Trend.TrendType.Database:
                    if (resource == null) {
                        retval = Resource;
                    }
                    else {
                        retval = resource;
                    }
                    break;
                case ObraTra.Client.Trend.TrendType.Custom:
                    if (resource == null) {
                        retval = Resource;
                    }
                    else {
                        retval = resource;
                    }
                    break;
            }
            return retval;
        }

        public bool Remove(string trendId) {
            // Only the live buffer and the trend entry are removed. The other per-trend
            // dictionaries keep their entries.
            trendDataPoints.Remove(trendId);
            return trends.Remove(trendId);
        }

        public void RemoveAllTrends() {
            trendDataPoints.Clear();
            trends.Clear();
        }

        public void AddDataPoints(List<DataPointItem> items, TrendData trend, TrendUpdateModes trendUpdateMode) {
            _trendUpdateMode[trend.Id] = trendUpdateMode;
            try {
                DataPoint item = null;
                foreach (DataPointItem pi in items) {
                    item = new DataPoint(pi);
                    trendDataPoints[trend.Id].Add(item);
                }
                // The overall first and last points move only when the batch's last item is newer
                // than the current last point.
                if ((item != null) && (_absoluteLastDataPoint != null) && (item.Time > _absoluteLastDataPoint.Time)) {
                    if (this.AbsoluteFirstDataPoint == null) {
                        _absoluteFirstDataPoint = item;
                    }
                    _absoluteLastDataPoint = item;
                    if ((NewData != null) && (items != null) && (item != null)) {
                        NewData(this, new DataPointInfoEventArgs(trend.Id, item, items.Count));
                    }
                }
            }
            catch (Exception ex) {
                Diag.LogException("Add data points ", ex);
            }
        }

        public void AddDataPoint(DataPoint item, string trendId, TrendUpdateModes trendUpdateMode) {
            // The mode is recorded per trend so the timer knows which end to trim.
            _trendUpdateMode[trendId] = trendUpdateMode;
            lock (this) {
                switch (trendUpdateMode) {
                    case TrendUpdateModes.None:
                        // Mode None stores nothing; it only logs.
                        Diag.LogError("Attempt to load Trend data with update mode = None");
                        break;
                    case TrendUpdateModes.Append:
                        if (this.AbsoluteFirstDataPoint == null) {
                            _absoluteFirstDataPoint = item;
                        }
                        // A point older than the newest one is inserted at its sorted position
                        // instead of appended, which keeps the buffer ascending.
                        if ((trendDataPoints[trendId].Count > 0) && (item.Time < trendDataPoints[trendId][trendDataPoints[trendId].Count - 1].Time)) {
                            int i = DataPoint.FindNearestIndexHigher(item.Time, trendDataPoints[trendId]);
                            trendDataPoints[trendId].Insert(i, item);
                        }
                        else {
                            trendDataPoints[trendId].Add(item);
                            _absoluteLastDataPoint = item;
                        }
                        Diag.LogDebug("trend size " + trendDataPoints[trendId].Count + " " + item.Time.ToString(CultureInfo.InvariantCulture) + " " + item.Value);
                        if (NewData != null) {
                            NewData(this, new DataPointInfoEventArgs(trendId, item));
                        }
                        break;
                    case TrendUpdateModes.Prepend:
                        if (this.AbsoluteFirstDataPoint == null) {
                            _absoluteFirstDataPoint = item;
                        }
                        // In Prepend mode a point newer than the head is inserted by position.
                        // Otherwise it goes to the front.
                        if ((trendDataPoints[trendId].Count > 0) && (item.Time > trendDataPoints[trendId][0].Time)) {
                            int i = DataPoint.FindNearestIndexHigher(item.Time, trendDataPoints[trendId]);
                            trendDataPoints[trendId].Insert(i, item);
                        }
                        else {
                            trendDataPoints[trendId].Insert(0, item);
                            _absoluteFirstDataPoint = item;
                        }
                        if (NewData != null) {
                            NewData(this, new DataPointInfoEventArgs(trendId, item));
                        }
                        break;
                    case TrendUpdateModes.Overlay:
                        if (this.AbsoluteFirstDataPoint == null) {
                            _absoluteFirstDataPoint = item;
                        }
                        if (this.AbsoluteLastDataPoint == null) {
                            _absoluteLastDataPoint = item;
                        }
                        if (trendDataPoints[trendId].Count > 0) {
                            if (item.Time > trendDataPoints[trendId][0].Time) {
                                if (item.Time < trendDataPoints[trendId][trendDataPoints[trendId].Count - 1].Time) {
                                    int i = DataPoint.FindNearestIndexHigher(item.Time, trendDataPoints[trendId]);
                                    // Adjusts the index returned by the search by one step, so the
                                    // new point lands between its time neighbours.
                                    if (trendDataPoints[trendId].Count > 1) {
                                        if (trendDataPoints[trendId][i - 1].Time > item.Time) {
                                            i--;
                                        }
                                        else {
                                            if ((trendDataPoints[trendId].Count > (i + 1)) && (trendDataPoints[trendId][i + 1].Time < item.Time)) {
                                                i++;
                                            }
                                        }
                                    }
                                    trendDataPoints[trendId].Insert(i, item);
                                }
                                else {
                                    trendDataPoints[trendId].Add(item);
                                    _absoluteLastDataPoint = item;
                                }
                            }
                            else {
                                trendDataPoints[trendId].Insert(0, item);
                                _absoluteFirstDataPoint = item;
                            }
                        }
                        else {
                            trendDataPoints[trendId].Add(item);
                        }

                        if (NewData != null) {
                            NewData(this, new DataPointInfoEventArgs(trendId, item));
                        }
                        break;
                    // SilentOverlay inserts the same way as Overlay, but it moves neither extreme
                    // and raises no NewData event.
                    case TrendUpdateModes.SilentOverlay:
                        if (trendDataPoints[trendId].Count > 0) {
                            if (item.Time > trendDataPoints[trendId][0].Time) {
                                if (item.Time < trendDataPoints[trendId][trendDataPoints[trendId].Count - 1].Time) {
                                    int i = DataPoint.FindNearestIndexHigher(item.Time, trendDataPoints[trendId]);
                                    if (trendDataPoints[trendId].Count > 1) {
                                        if (trendDataPoints[trendId][i - 1].Time > item.Time) {
                                            i--;
                                        }
                                        else {
                                            if ((trendDataPoints[trendId].Count > (i + 1)) && (trendDataPoints[trendId][i + 1].Time < item.Time)) {
                                                i++;
                                            }
                                        }
                                    }
                                    trendDataPoints[trendId].Insert(i, item);
                                }
                                else {
                                    trendDataPoints[trendId].Add(item);
                                }
                            }
                            else {
                                trendDataPoints[trendId].Insert(0, item);
                            }
                        }
                        else {
                            trendDataPoints[trendId].Add(item);
                        }
                        break;
                }
            }
            // Checks that the buffer is still in time order. When it is not, the whole buffer is
            // logged at debug level.
            for (int i = 1; i < trendDataPoints[trendId].Count; i++) {
                if (trendDataPoints[trendId][i].Time < trendDataPoints[trendId][i - 1].Time) {
                    int seq = 0;
                    foreach (DataPoint entry in trendDataPoints[trendId]) {
                        Diag.LogDebug(seq++ + " " + entry.Time + " " + entry.ValueString);
                    }
                    Diag.LogDebug("time warp");
                }
            }
        }

        #endregion

        #region IRunable Members

        public bool IsActive {
            get {
                return (state == RuntimeMachineStatus.Active);
            }
        }

        public void Start() {
            // Calling Start again while starting or active does nothing. The same guard pattern
            // applies to Stop, Pause and Resume.
            if ((state != RuntimeMachineStatus.Starting) && (state != RuntimeMachineStatus.Active)) {
                state = RuntimeMachineStatus.Starting;

                _monitorTimer.Start();

                foreach (Subscription subscription in subscriptions.Values) {
                    subscription.Start();
                }
                Diag.LogStatus("DataManager Active with subs cnt = " + subscriptions.Count.ToString(CultureInfo.InvariantCulture)
                                + " trend cnt = " + trends.Count.ToString(CultureInfo.InvariantCulture));
                state = RuntimeMachineStatus.Active;
            }
        }

        public void Stop() {
            if ((state != RuntimeMachineStatus.Stopping) && (state != RuntimeMachineStatus.Stopped)) {
                state = RuntimeMachineStatus.Stopping;

                _monitorTimer.Stop();

                foreach (Subscription subscription in subscriptions.Values) {
                    subscription.Stop();
                }
                state = RuntimeMachineStatus.Stopped;
            }
        }

        public void Pause() {
            if ((state != RuntimeMachineStatus.Pausing) && (state != RuntimeMachineStatus.Paused)) {
                state = RuntimeMachineStatus.Pausing;

                _monitorTimer.Stop();

                foreach (Subscription subscription in subscriptions.Values) {
                    subscription.Pause();
                }
                state = RuntimeMachineStatus.Paused;
            }
        }

        public void Resume() {
            if ((state != RuntimeMachineStatus.Resuming) && (state != RuntimeMachineStatus.Active)) {
                state = RuntimeMachineStatus.Resuming;
                _monitorTimer.Start();
                foreach (Subscription subscription in subscriptions.Values) {
                    subscription.Resume();
                }
                state = RuntimeMachineStatus.Active;
            }
        }

        public RuntimeMachineStatus Status {
            get {
                return state;
            }
            set {
                // Only the listed transitions act. Any other requested state, or any other current
                // state, leaves the status unchanged.
                switch (value) {
                    case RuntimeMachineStatus.Active:
                        switch (state) {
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
                        switch (state) {
                            case RuntimeMachineStatus.Active:
                                Pause();
                                break;
                        }
                        break;
                    case RuntimeMachineStatus.Stopped:
                        switch (state) {
                            case RuntimeMachineStatus.Active:
                                Stop();
                                break;
                        }
                        break;
                }
            }
        }

        #endregion

        #region
        private void _monitorTimer_Tick(object sender, EventArgs e) {
            try {
                // Skips monitoring while the application is closing.
                if (!FTApplication.Closing) {
                    Dictionary<string, TrendData>.Enumerator etrends = trends.GetEnumerator();
                    while (etrends.MoveNext()) {
                        TrendData trendData = etrends.Current.Value;
                        
                        int trendCount = trendDataPoints[trendData.Id].Count;//用于控制一条trend的大小，有两种 append 或 prepend
                        TrendManagementInfo trendInfo = _trendInfo[trendData.Id];
                        if (trendCount > trendInfo.MaximumSizeHard) {
                            lock (this) {
                                Diag.LogDebug(" *****************  Remove from trend " + trendCount);
                                DataPoint OldFirst = trendDataPoints[trendData.Id][0];
                                DataPoint OldLast = trendDataPoints[trendData.Id][trendDataPoints[trendData.Id].Count - 1];
                                // Trims the buffer back to MaximumSizeHard minus TrimSize, not
                                // just to the hard limit. This leaves room so trimming is not
                                // needed on every tick. For example, with MaximumSizeHard 1000,
                                // TrimSize 200 and 1050 points, remove is 1050 - 800 = 250,
                                // leaving 800 points.
                                int remove = trendCount - (trendInfo.MaximumSizeHard - trendInfo.TrimSize);
                                // Keeps at least one point in the buffer, because the code below
                                // reads index 0 or the last index after RemoveRange.
                                if (remove >= trendCount) {
                                    remove = trendCount - 1;
                                }
                                // The update mode is recorded by AddDataPoint and AddDataPoints.
                                switch (_trendUpdateMode[trendData.Id]) {
                                    case TrendUpdateModes.Append:
                                        trendDataPoints[trendData.Id].RemoveRange(0, remove);

                                        DataPoint newFirst = trendDataPoints[trendData.Id][0];
                                        this.DataManagerActivity(this, new DataManagerActivityInfo() {
                                            Action = DataManagerAction.TrendFirstDataPointChange,
                                            OldValue = OldFirst,
                                            NewValue = newFirst,
                                            TrendId = trendData.Id
                                        });

                                        // The search for the new earliest point starts from the
                                        // latest point, so any list head found below it can only
                                        // lower the result.
                                        DataPoint dataMangersFirst = this.AbsoluteLastDataPoint;
                                        bool foundOldFirst = true;
                                        // Moves the manager-wide first point only when no trend
                                        // still holds data at or before the removed first point.
                                        // Otherwise another trend still starts there, and the old
                                        // value stays correct.
                                        foreach (DataPoints dataList in trendDataPoints.Values) {
                                            if (dataList.Count > 0) {
                                                if (dataList[0].Time <= OldFirst.Time) {
                                                    foundOldFirst = false;
                                                    break;
                                                }
                                                else {
                                                    if (dataMangersFirst.Time > dataList[0].Time) {
                                                        dataMangersFirst = dataList[0];
                                                    }
                                                }
                                            }
                                        }
                                        if (foundOldFirst) {
                                            this.AbsoluteFirstDataPoint = dataMangersFirst;
                                        }
                                        break;
                                    case TrendUpdateModes.Prepend:
                                        int fromIndex = trendDataPoints[trendData.Id].Count - remove;
                                        trendDataPoints[trendData.Id].RemoveRange(fromIndex, remove);

                                        DataPoint newlast = trendDataPoints[trendData.Id][trendDataPoints[trendData.Id].Count - 1];
                                        this.DataManagerActivity(this, new DataManagerActivityInfo() {
                                            Action = DataManagerAction.AbsoluteLastDataPointChange,
                                            OldValue = OldLast,
                                            NewValue = newlast,
                                            TrendId = trendData.Id
                                        });

                                        DataPoint dataMangersLast = this.AbsoluteFirstDataPoint;
                                        bool foundOldLast = true;
                                        int lasttIndex = 0;
                                        foreach (DataPoints dataList in trendDataPoints.Values) {
                                            lasttIndex = dataList.Count - 1;
                                            if (lasttIndex >= 0) {
                                                if (dataList[lasttIndex].Time >= OldLast.Time) {
                                                    foundOldLast = false;
                                                    break;
                                                }
                                                else {
                                                    if (dataMangersLast.Time < dataList[lasttIndex].Time) {
                                                        dataMangersLast = dataList[lasttIndex];
                                                    }
                                                }
                                            }
                                        }
                                        if (foundOldLast) {
                                            _absoluteLastDataPoint = dataMangersLast;
                                        }
                                        break;
                                }
                                if (trendInfo.ShowWarnings) {
                                    Diag.LogWarning("Trend over limit, removing old items " + trendInfo.MaximumSizeHard.ToString(CultureInfo.InvariantCulture) + " " + trendData.Name);
                                    // Resetting the step lets the near-capacity warnings start
                                    // again from MaximumSizeSoft after a trim.
                                    trendInfo.WarningCount = 0;
                                }
                            }
                        }
                        else {
                            if (trendInfo.ShowWarnings && (trendCount > (trendInfo.MaximumSizeSoft + trendInfo.WarningCount))) {
                                Diag.LogWarning("Trend  near capacity " + trendCount.ToString(CultureInfo.InvariantCulture) + " / " + trendInfo.MaximumSizeHard.ToString(CultureInfo.InvariantCulture) + " " + trendData.Name);
                                // Raises the threshold for the next near-capacity warning by a
                                // fifth of the soft-to-hard gap. With soft 800 and hard 1000 the
                                // step is 40, so warnings fire at about 801, 841, 881 and so on
                                // rather than on every tick.
                                trendInfo.WarningCount += (trendInfo.MaximumSizeHard - trendInfo.MaximumSizeSoft) / 5;
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {
                Diag.LogError("Exception when monitoring trend " + ex.Message);
            }
        }



        #endregion
    }
}
