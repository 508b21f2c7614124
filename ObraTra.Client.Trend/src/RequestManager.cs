namespace ObraTra.Client.Trend {
	using System;
    using System.Windows.Threading;
    using ObraTra.Client.API;
    using ObraTra.Client.Framework;
    using ObraTra.Util;
    using HistorianWebService = ObraTra.Client.Util.HistorianWebService;

	/// <summary>
	/// Drives the historical load for one trend: an initial request over the display window, then a
	/// poll loop that asks only for data newer than the last poll. Events from the shared display
	/// manager are filtered by client ID, so several trends can share it.
	/// </summary>
	public class RequestManager {
        private string m_strClientID = string.Empty;

		private IDataManager m_dataManager 		= null;
		private IViewManager m_viewManager 		= null;

        private Trend m_trendControl = null;
		private int m_nResolution = 0;
        private DisplayManager m_currentDisplayManager = null;

        private string m_TrendName = string.Empty;

        private DispatcherTimer m_tmrGetTotalTimeSpan = new DispatcherTimer();
        private DispatcherTimer m_tmrGetHistoricalData;
        private DispatcherTimer m_tmrPollHistoricalData = new DispatcherTimer();
        private Display m_currentDisplay = null;
        private string m_DisplayName = string.Empty;

        private string m_strRNAAppURL;
        private bool m_AddHisSubtoDisplayAlready = false;
        private HistoricalRequestType m_IHistoricalRequestType = HistoricalRequestType.HistoricalRequest;
        private int m_IGetDataTimerInterval;
        private long m_dLastPollHistoricalRequestDatapointTicks = DateTime.Now.Ticks;

        private bool m_bInitHistoricalLoadIsFinish = false;
        private string m_strRequestUserStateID = string.Empty;
        private bool m_bIsHisRequestinProcess = false;

        public HistoricalRequestType HistoricalRequestType {
            get { return m_IHistoricalRequestType; }
            set { m_IHistoricalRequestType = value; }
        }

        public int nResolution {
            get { return m_nResolution; }
            set { m_nResolution = value; }
        }

        public string strClientID {
            get { return m_strClientID; }
            set { m_strClientID = value; }
        }

        public long LastPollHistoricalRequestDatapointTicks {
            get { return m_dLastPollHistoricalRequestDatapointTicks; }
            set { m_dLastPollHistoricalRequestDatapointTicks = value; }
        }

        // Function methods.

        public void Initialize(IViewManager parentViewManager, IDataManager parentDataManager, Trend _TrendControl) {
            m_viewManager = parentViewManager;
            m_dataManager = parentDataManager;

            m_trendControl = _TrendControl;
    		// Chart width in pixels is used as the sample count, so each pixel gets about one
    		// sample.
    		m_nResolution = (int) m_trendControl.ChartPosition.Width;
            m_TrendName = _TrendControl.Name;

            m_currentDisplayManager = DisplayManager.Current;
            m_currentDisplay = DisplayManager.Current.GetDisplayByChild(m_trendControl);

            // Handlers are added here and removed only by Stop, so calling Initialize twice on one
            // instance doubles every callback.
            m_currentDisplayManager.evtHistoricalRequestFinish += EventHandler_evtHistoricalRequestFinish;
            m_currentDisplayManager.evtGetHistoricaDataFinish += EventHandler_evtGetHistoricaDataFinish;
            m_currentDisplayManager.evGetRunningViewApplicationFinish += EventHandler_evGetRunningViewApplicationFinish;

            // Poll period of 1.1 s; the timer is stopped on each tick and restarted only when a
            // request ends, so polls never overlap.
            m_tmrPollHistoricalData.Interval = TimeSpan.FromMilliseconds(CommonConstants.POLL_HISTORICAL_DATA_TIMEER_INTERVAL);
            m_tmrPollHistoricalData.Tick += PollHistoricalDataRequest_Tick;

            // Retries every 300 ms until no historical request is in flight.
            m_tmrGetTotalTimeSpan.Interval = TimeSpan.FromMilliseconds(300);
            m_tmrGetTotalTimeSpan.Tick += GetTotalTimeSpan_Tick;
        }

        /// <summary>
        /// After a poll request ends, finds no data or is refused, the poll timer starts again unless
        /// the trend is pausing or paused or the display manager's polling loops are stopped.
        /// </summary>
        private void RestartPollAfterPollRequest() {
            if (m_IHistoricalRequestType == HistoricalRequestType.HistoricalPollRequest &&
                m_viewManager.Status != RuntimeMachineStatus.Paused &&
                m_viewManager.Status != RuntimeMachineStatus.Pausing &&
                m_currentDisplayManager.bPollingLoopsActive == true) {
                m_tmrPollHistoricalData.Start();
            }
        }

        /// <summary>
        /// Add historical data subscribtion to display check the historical penes.
        /// </summary>
        private void AddHisSubToDisplay() {
            // Add the penes' subscribtion to display.
            try {
                // Any subscription that does not cast to VPHisSubscription leaves hisSubscription null, and
                // the following hisSubscription.Id throws; the catch then ends the loop early.
                var hisSubscription = new VPHisSubscription();
                var dictGetSubscriptions = m_dataManager.Subscriptions;
                var enumSubscription = dictGetSubscriptions.GetEnumerator();
                while (enumSubscription.MoveNext()) {
                    var sub = enumSubscription.Current.Value;
                    if (sub.Options == SubscriptionOptions.SupportHistoryData) {
                        hisSubscription = sub as VPHisSubscription;
                        IHisTagValueUpdateSubscriber existingSubscriber = null;
                        // A duplicate Id is skipped, so repeated calls do not throw on Add.
                        if (!m_currentDisplay.HistoricalConnections.TryGetValue(hisSubscription.Id, out existingSubscriber)) {
                            m_currentDisplay.HistoricalConnections.Add(hisSubscription.Id, hisSubscription);
                        }
                    }
                }
            }
            catch (Exception e) {
                Trace.WriteLine("RequestManager:AddHisSubtoDisplay(): meet a exception" + e.ToString());
            }                
        }
        
        /// <summary>
        /// To get the full display name.
        /// </summary>
        /// <returns></returns>
        private string GetFullDisplayName() {
            m_DisplayName = m_currentDisplay.AreaName;

            // Normalizes the area to "/area/" before the display name is appended, e.g. "Plant"
            // plus "Main" gives "/Plant/Main", then the application URL is put in front.
            if(!m_DisplayName.EndsWith("/"))
                m_DisplayName += "/";

            if(!m_DisplayName.StartsWith("/"))
                m_DisplayName = "/" + m_DisplayName;

            m_DisplayName += m_currentDisplay.DisplayName;

            m_strRNAAppURL = m_currentDisplayManager.strCurrentApplicatin;


            return m_strRNAAppURL + m_DisplayName;
        }

        /// <summary>
        /// Check current display have the historical data to requset.
        /// </summary>
        /// <returns></returns>
        private bool CheckHaveHistoricalPen() {
            try {
                var dictGetSubscriptions = m_dataManager.Subscriptions;
                var enumSubscription = dictGetSubscriptions.GetEnumerator();
                while (enumSubscription.MoveNext()) {
                    var sub = enumSubscription.Current.Value;
                    // Stops at the first history-capable subscription; an empty dictionary returns
                    // false.
                    if (sub.Options == SubscriptionOptions.SupportHistoryData) {
                        return true;
                    }
                }
            }
            catch (Exception e) {
                Trace.WriteLine("RequestManager:CheckHaveHistoricalPen(): meet a exception" + e.ToString());
            }
            
            return false;
        }

        /// <summary>
        /// Get the real resolution. If the resolution is too little, the sample will failed.
        /// If we choose get data by pooling, we should reduce the resolution to reduce the sample time.
        /// </summary>
        private void GetRealResolution() {
            // Get the trend chart resolution.
            m_nResolution = (int) m_trendControl.ChartPosition.Width;

            // If we did not use a small resolution will make the sample meet a error code.
            if (m_IHistoricalRequestType == HistoricalRequestType.HistoricalPollRequest) {
                // Poll requests cover a short span, so the sample count is cut to a twelfth, e.g.
                // 600 px gives 50. Integer division gives 0 for widths under 12.
                m_nResolution = m_nResolution / 12;
            }
        }
       
        /// <summary>
        /// When get the historical all data finish, we should clean the requests pool.
        /// </summary>
        /// <param name="sender">Send the object.</param>
        /// <param name="e">Historical live update event status.</param>
        private void EventHandler_evtHistoricalRequestFinish(object sender, HistoricalStatusEvent e) {
            var strUserstatusKey = e.UserStatusKey;

            // The display manager raises this event for every client; only events whose key
            // matches this client's ID, in any case, are handled.
            if(string.Compare(strUserstatusKey, m_strClientID, StringComparison.OrdinalIgnoreCase) == 0) {
                if (e.Error) {
                        m_bIsHisRequestinProcess = false;
                        m_viewManager.HistoricalUpdateViewAndBar(false);
                        UnInitializeHistorianRequest();
                    return;
                } 

                // The scan is done on the server; data is collected by a separate fetch, started 5
                // ms later from the dispatcher.
                if (e.Result == HistorianWebService.HistorianServiceResultCode.Success) {
                    // We create the timer to tell me when the historical web service successfully finished. 
                    m_tmrGetHistoricalData = new DispatcherTimer();
                    m_tmrGetHistoricalData.Tick += tmrGetHistoricalData_Tick;
                    m_tmrGetHistoricalData.Interval = TimeSpan.FromMilliseconds(5);

                    m_tmrGetHistoricalData.Start();
                } else if (e.Result == HistorianWebService.HistorianServiceResultCode.NoDataInHistorian) {
                    m_bIsHisRequestinProcess = false;
                    m_viewManager.HistoricalUpdateViewAndBar(false);
                    // Polling resumes only when the runtime is not paused or pausing and the
                    // global polling loop is on; otherwise the loop stays stopped until
                    // StartGetPollHistoricalData.
                    RestartPollAfterPollRequest();
                } else {
                    m_bIsHisRequestinProcess = false;
                    m_viewManager.HistoricalUpdateViewAndBar(false);

                    string strTempError = CommonConstants.HistorianServiceResultCodeCovert(e.Result, null);
                    DisplayManager.Current.StatusBar.WriteInfoMessage("Historical request meet an error: " + strTempError);
                    Trace.WriteLine(strTempError);
                }
            }
        }

        /// <summary>
        /// When get the data finish, we should reset the timer to zero tick.
        /// </summary>
        /// <param name="sender">Object.</param>
        /// <param name="e">Arguments.</param>
        private void EventHandler_evtGetHistoricaDataFinish(object sender, HistoricalStatusEvent e) {
            var strUserstatusKey = e.UserStatusKey;

            if(string.Compare(strUserstatusKey, m_strClientID, StringComparison.OrdinalIgnoreCase) == 0) {
                if (e.Error) {
                    m_bIsHisRequestinProcess = false;
                    m_IHistoricalRequestType = HistoricalRequestType.HistoricalRequest;
                    m_viewManager.HistoricalUpdateViewAndBar(false);
                    UnInitializeHistorianRequest();
                    return;
                } 

                if (e.Result == HistorianWebService.HistorianServiceResultCode.Success) {
                    // False means the last chunk has arrived; true means more chunks wait and
                    // another fetch is scheduled.
                    if (e.RequestFinishStatus == false) {
                        RestartPollAfterPollRequest();

                        // Only completing the initial load unlocks polling in
                        // PollHistoricalDataRequest_Tick.
                        if (m_IHistoricalRequestType == HistoricalRequestType.InitHistoricalRequest) {
                            m_bInitHistoricalLoadIsFinish = true;
                        }

                        m_bIsHisRequestinProcess = false;
                        // The type goes back to a plain request so a later fetch is not marked as
                        // polling.
                        m_IHistoricalRequestType = HistoricalRequestType.HistoricalRequest;
                        m_viewManager.HistoricalUpdateViewAndBar(false);
                    } else {
                        m_tmrGetHistoricalData.Interval = TimeSpan.FromMilliseconds(5);
                        m_tmrGetHistoricalData.Start();
                    }
                } else if (e.Result == HistorianWebService.HistorianServiceResultCode.RequestedDataNotReady) {
                    // Back-off while the server buffer is busy: each retry waits 350 ms longer, up
                    // to 1000 ms. The value is never reset, so later busy replies start at the
                    // cap.
                    m_IGetDataTimerInterval += CommonConstants.GET_HISTORICAL_DATA_TIMEER_ADD_UP;

                    if (m_IGetDataTimerInterval > CommonConstants.GET_HISTORICAL_DATA_TIMEER_INTERVAL_LIMIT) {
                        m_IGetDataTimerInterval = CommonConstants.GET_HISTORICAL_DATA_TIMEER_INTERVAL_LIMIT;
                    }

                    m_tmrGetHistoricalData.Interval = TimeSpan.FromMilliseconds(m_IGetDataTimerInterval);
                    m_tmrGetHistoricalData.Start();
                } else {
                    m_bIsHisRequestinProcess = false;
                    m_IHistoricalRequestType = HistoricalRequestType.HistoricalRequest;
                    m_viewManager.HistoricalUpdateViewAndBar(false);

                    string strTempError = CommonConstants.HistorianServiceResultCodeCovert(e.Result, null);
                    DisplayManager.Current.StatusBar.WriteInfoMessage("Historical get data meet an error: " + strTempError);
                    Trace.WriteLine(strTempError);
                }
            }
        }

        /// <summary>
        /// Process the running view application finished event.
        /// </summary>
        /// <param name="sender">The object.</param>
        /// <param name="e">Arguments.</param>
        private void EventHandler_evGetRunningViewApplicationFinish(object sender, HistoricalStatusEvent e) {
            // Matched by display settings Id rather than client ID, since this event is per
            // display.
            if (string.Compare(e.UserStatusDisplay.DisplaySettings.Id, m_currentDisplay.DisplaySettings.Id, StringComparison.OrdinalIgnoreCase) == 0) {
                if(e.Error) {
                    m_viewManager.HistoricalUpdateViewAndBar(false);
                    return;
                }

                if (e.AdmResult == ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode.Success) {
                    if (CheckHaveHistoricalPen()) {
                        // Cached data is drawn first, then the gap up to now is requested.
                        m_trendControl.ProcessWithLocalCacheData();
                        InitLoadHistoricalRequestOneTimeSpan();
                    }
                } else {
                    if (CheckHaveHistoricalPen()) {
                        // The admin service found no running application (AdmResult).
                        var strTempError = CommonConstants.HistorianServiceResultCodeCovert(HistorianWebService.HistorianServiceResultCode.NoRunningViewApplication, null);
                        DisplayManager.Current.StatusBar.WriteInfoMessage(strTempError);
                        Trace.WriteLine(strTempError);
                    }

                    m_viewManager.HistoricalUpdateViewAndBar(false);
                }
            }
        }


        /// <summary>
        /// Get the data.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">The arguments trigger a tick.</param>
        private void tmrGetHistoricalData_Tick(object sender, EventArgs e) {
            // One-shot: stopped at once so each scheduled fetch runs only once.
            m_tmrGetHistoricalData.Stop();

            var bIsPolling = false;

            if (m_IHistoricalRequestType == HistoricalRequestType.HistoricalPollRequest) {
                bIsPolling = true;
            }

            try {
                m_currentDisplayManager.GetHistoricalData(m_strClientID, bIsPolling, m_currentDisplay);
            } catch (Exception ex) {
                Trace.WriteLine("RequestManager:tmrGetHistoricalData_Tick(): meet a exception" + ex.ToString());
            }
        }

        /// <summary>
        /// Begin to get the oldest time ticks.
        /// </summary>
        public void StartGetOldestTimeTicks() {
            // If we draw one display, we do not need the scrollbar.
            if (m_viewManager.RangeSliderView.bOldestTimeSpanUpdated == false) {
                try {
                    m_tmrGetTotalTimeSpan.Start();
                    m_viewManager.HistoricalUpdateViewAndBar(true);
                } catch (Exception e) {
                    Trace.WriteLine("RequestManager:StartGetOldestTimeTicks(): meet a exception" + e.ToString());
                }
            }
        }

        /// <summary>
        /// HistoricalRequest.
        /// </summary>
        /// <param name="startTicks">Start time ticks.</param>
        /// <param name="endTicks">End time ticks.</param>
        public void HistoricalRequest(long startTicks, long endTicks) {
            try {
                // Subscriptions are copied into the display only on the first request.
                if (m_AddHisSubtoDisplayAlready == false) {
                    AddHisSubToDisplay();
                    m_AddHisSubtoDisplayAlready = true;
                }

                var strDisplayName = GetFullDisplayName();

                m_dataManager.CleanHistoricalBuffer();

                // The client ID is created lazily and then kept, so all later events for this
                // trend share one key.
                if (string.IsNullOrEmpty(m_strClientID)) {
                    m_strClientID = Guid.NewGuid().ToString();
                }

                m_strRequestUserStateID = m_strClientID;

                GetRealResolution();

                // Set before the call so the poll and time-span timers hold off; cleared by the
                // finish handlers, or below when the request is refused.
                m_bIsHisRequestinProcess = true;
                var bRequestReturnResult = m_currentDisplayManager.HistoricalRequest(strDisplayName, m_currentDisplay.DisplaySettings.Id, 
                    m_TrendName, m_currentDisplay.DisplayParameters, 
                    startTicks, endTicks, m_nResolution,
                    m_strClientID, m_strRequestUserStateID);

                // A false return ends the busy indicator and clears m_bIsHisRequestinProcess; a
                // refused poll rearms the poll loop.
                if (!bRequestReturnResult) {
                    m_bIsHisRequestinProcess = false;
                    m_viewManager.HistoricalUpdateViewAndBar(false);
                    RestartPollAfterPollRequest();
                }
            } catch (Exception e) {
                Trace.WriteLine("RequestManager:HistoricalRequest() meet a exception" + e.ToString());
            }
        }

        /// <summary>
        /// Uninitialize the historian request.
        /// </summary>
        public void UnInitializeHistorianRequest() {
            try {
                m_currentDisplayManager.UnInitializeHistorianRequest(m_strClientID);
            } catch (Exception e) {
                Trace.WriteLine("RequestManager:UnInitializeHistorianRequest(): meet a exception" + e.ToString());
            }
        }

        /// <summary>
        /// To get the total historical timespan tick event.
        /// </summary>
        /// <param name="sender">The object who send the tick.</param>
        /// <param name="e">The event arguments.</param>
        private void GetTotalTimeSpan_Tick(object sender, EventArgs e) {
            // Stop the timer.
            m_tmrGetTotalTimeSpan.Stop();

            // Waits for any running request to end so the two do not share the client ID at once.
            if (!m_bIsHisRequestinProcess) {
                // Do the request for getting the total time span.
                m_currentDisplayManager.GetTotalHistoricalTimespan(m_strClientID, m_strClientID);
            } else {
                m_tmrGetTotalTimeSpan.Start();
            }
        }

        /// <summary>
        /// To inital load.
        /// 1) First get the chart zoom, according the historical time.
        /// 2) Calculate the real time and the last time.
        /// 3) Do the request to historian server.
        /// </summary>
        public void InitLoadHistoricalRequestOneTimeSpan()
        {
            // Get the current display time span.
            var dInitDisplayDurationSeconds = m_trendControl.InitDisplayDurationSeconds;
            var nowTime = DateTime.Now;
            var realStartTime = nowTime.Subtract(TimeSpan.FromSeconds(dInitDisplayDurationSeconds));

            // A cached span, in ticks, replaces the default window, e.g. a one-hour cache asks for
            // now minus one hour to now.
            if (m_trendControl.TrendLocalCacheData.Timespan > 0) {
                realStartTime = nowTime.Subtract(TimeSpan.FromTicks(m_trendControl.TrendLocalCacheData.Timespan));
            }

            var startTimeTicks = realStartTime.Ticks;
            var endTimeTicks = nowTime.Ticks;

            try {
                // Set before HistoricalRequest so GetRealResolution uses the full chart width.
                m_IHistoricalRequestType = HistoricalRequestType.InitHistoricalRequest;
                m_bInitHistoricalLoadIsFinish = false;

                // Update the bar.
                m_viewManager.HistoricalUpdateViewAndBar(true);

                this.HistoricalRequest(startTimeTicks, endTimeTicks);
            }
            catch (Exception e) {
                Trace.WriteLine("RequestManager:InitLoadHistoricalRequestOneTimeSpan(): meet a exception" + e.ToString());
            }
        }

        /// <summary>
        /// Start historical request polling.
        /// </summary>
        public void StartGetPollHistoricalData() {
            m_tmrPollHistoricalData.Start();
        }

        /// <summary>
        /// To stop the polling data.
        /// </summary>
        public void StopPollHistoricalData() {
            m_tmrPollHistoricalData.Stop();
        }

        /// <summary>
        /// Ends the requests with the trend: the timers stop, the display manager's events are let
        /// go (so a reply still under way starts no poll) and the historian request is released.
        /// </summary>
        public void Stop() {
            m_tmrPollHistoricalData.Stop();
            m_tmrGetTotalTimeSpan.Stop();
            m_currentDisplayManager.evtHistoricalRequestFinish -= EventHandler_evtHistoricalRequestFinish;
            m_currentDisplayManager.evtGetHistoricaDataFinish -= EventHandler_evtGetHistoricaDataFinish;
            m_currentDisplayManager.evGetRunningViewApplicationFinish -= EventHandler_evGetRunningViewApplicationFinish;
            UnInitializeHistorianRequest();
        }

        /// <summary>
        /// PollHistoricalDataRequest.
        /// </summary>
        /// <param name="sender">Sent object.</param>
        /// <param name="e">Arguments.</param>
        private void PollHistoricalDataRequest_Tick(object sender, EventArgs e) {
            lock (this) {
                m_tmrPollHistoricalData.Stop();

                try {
                    // Polls only after the initial load ends and when no request is running;
                    // otherwise it just rearms under the same pause and loop checks.
                    if (m_bInitHistoricalLoadIsFinish == true && m_bIsHisRequestinProcess == false) {
                        // Set the mode to polling.
                        var temp = DateTime.Now;

                        // Check the interval from the last one time.
                        var startTicks = m_dLastPollHistoricalRequestDatapointTicks;
                        var endTicks = temp.Ticks;

                        m_viewManager.ViewUpdateForHistoricalPoll();

                        m_IHistoricalRequestType = HistoricalRequestType.HistoricalPollRequest;

                        new DateTime(startTicks);
                        new DateTime(endTicks);

                        // Asks from the end of the last poll to now, so consecutive polls cover
                        // adjacent spans.
                        HistoricalRequest(m_dLastPollHistoricalRequestDatapointTicks, endTicks);

                        // Moved forward as soon as the request is sent, whether or not it later
                        // succeeds.
                        m_dLastPollHistoricalRequestDatapointTicks = endTicks;
                    } else {
                        if (m_viewManager.Status != RuntimeMachineStatus.Paused &&
                            m_viewManager.Status != RuntimeMachineStatus.Pausing &&
                            m_currentDisplayManager.bPollingLoopsActive == true) {
                            m_tmrPollHistoricalData.Start();
                        }
                    }
                } catch (Exception ex) {
                    Trace.WriteLine(ex.ToString());
                }
            }
        }
    }
}
