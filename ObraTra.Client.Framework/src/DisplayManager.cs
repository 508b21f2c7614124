/*
 * Keeps the list of open displays for a browser-hosted client and drives their data through SOAP
 * clients and dispatcher timers. One timer polls the live-data service for each display, a second
 * polls a historian service for real-time pens, and a third polls for the final status of value
 * writes. Each async reply comes back to a completed handler, which parses it and calls the
 * subscribers registered in the display's connection dictionaries. Every SOAP call is made inside
 * an OperationContextScope that adds one cached session header. Licence, not-found and error
 * answers hide the display root and show the info panel instead.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Media;
using System.ServiceModel.Channels;
using System.Windows.Controls.Primitives;
using ObraTra.Client.Toolkit.Controls;
using ObraTra.Client.API;
using ObraTra.Client.Util.LDWebService;
using ObraTra.Client.Util.VPAdminWebService;
using ObraTra.Client.Util.HistorianWebService;
using System.Windows.Browser;
using System.ServiceModel;
using System.Collections.ObjectModel;
using System.Net;
using System.Xml.Linq;
using System.IO;
using ObraTra.Util;
using System.Globalization;
using System.Collections;
using ObraTra.Client.Util;
using ObraTra.Client.Framework.ObraTraStringService;
using ObraTra.Client.Framework.ObraTraPingService;
using System.IO.IsolatedStorage;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Owns the live-data, historian and admin SOAP clients, which are built in the constructor,
    /// plus the ping and command clients, which are made on first use. Current returns the instance
    /// held by the application host. Dispose releases the live-data client, the displays and the
    /// string manager. Most shared lists and timers are guarded by lock(m_displays).
    /// </summary>
    public class DisplayManager : IDisposable
    {
        // Frames request timeout: 30 sec; 1 tick = 100 ns; 10,000 ticks/ms; 10,000,000 ticks/sec
        private const int GET_PROPERTIES_TIME_OUT = (30 * TICKS_FOR_A_SECOND);
        /// <summary>
        /// Besides building the timeout above, this sets the one-second spacing that
        /// TimerCallbackHandler keeps between property requests for the same display.
        /// </summary>
        private const int TICKS_FOR_A_SECOND = 10000000;

        // Constant representing locale ID of US English
        private const long US_EN_LOCALE_ID = 1033;

        // the name of the header that will be sent with SOAP requests to the server.
        private const string Header_VPSecret = "VPHeader";

        /// <summary>
        /// Raised from GetTotalHistoricalTimespanCompleted with the service's own event args. It is
        /// raised after an error as well, but not after a cancel.
        /// </summary>
        public event EventHandler<GetTotalHistoricalTimeSpanCompletedEventArgs> evtTotalTimeSpanUpdateFinish;
        /// <summary>
        /// Raised by HistoricalRequestCompleted. Error is set when the call failed; otherwise
        /// ClientID and Result come from the reply. UserStatusKey is always the request's user
        /// state as a string.
        /// </summary>
        public event EventHandler<HistoricalStatusEvent> evtHistoricalRequestFinish;
        /// <summary>
        /// Raised by GetHistoricalDataCompleted, but not after a cancel. RequestFinishStatus
        /// carries the reply's MoreData flag when the reply parsed.
        /// </summary>
        public event EventHandler<HistoricalStatusEvent> evtGetHistoricaDataFinish;
        /// <summary>
        /// Raised by GetRunningViewApplicationCompleted after m_bIsCurrentAppRunning and the
        /// application URL have been updated. UserStatusDisplay is the display that was passed to
        /// GetRunningViewApplication.
        /// </summary>
        public event EventHandler<HistoricalStatusEvent> evGetRunningViewApplicationFinish;

        /// <summary>
        /// Historian client. The constructor wires its completed events to the handlers below, so
        /// each *Async call made through it ends in one of those handlers.
        /// </summary>
        private HistorianWebServiceSoapClient m_hisClient;
        /// <summary>
        /// Admin client, used here only to ask which view application is running.
        /// </summary>
        private ObraTraAdminWebServiceSoapClient m_admClient;
        /// <summary>
        /// Application URL from the last successful running-application answer.
        /// TimerFTHRealTimeCallbackHandler prefixes every real-time display path with it. It stays
        /// empty until such an answer arrives.
        /// </summary>
        private string m_strCurrentApplicatin = String.Empty;
        /// <summary>
        /// Each public historian entry point takes its own lock object, so only one call of a given
        /// kind runs at a time while different kinds may overlap. None of these objects guards
        /// m_displays.
        /// </summary>
        private object m_objGetRealTimeDataLock = new object();
        private object m_objHistoricalInitializationLock = new object();
        private object m_objGetTotalHistoricalTimespanLock = new object();
        private object m_objHistoricalRequestLock = new object();
        private object m_objGetHistoricalDataLock = new object();
        private object m_objUnInitializationLock = new object();
        /// <summary>
        /// Gates the historian real-time poll and the time-span, historical-request and
        /// historical-data calls. It becomes true only when the admin service reports a non-empty
        /// application URL, and false when it reports success with an empty one. While it is false,
        /// HistoricalRequest returns false and the others send nothing.
        /// </summary>
        private bool m_bIsCurrentAppRunning = false;
        public string strCurrentApplicatin
        {
            get { return m_strCurrentApplicatin; }
            set { m_strCurrentApplicatin = value; }
        }
        /// <summary>
        /// Writing false here does not stop any timer by itself; StopAllPollingLoops both clears
        /// the flag and stops the timers. TimerCallbackHandler and StartAutoRefreshTimer read it.
        /// </summary>
        public bool bPollingLoopsActive
        {
            get { return m_bPollingLoopsActive; }
            set { m_bPollingLoopsActive = value; }
        }
        /// <summary>
        /// Callers may set the gate directly. GetRunningViewApplicationCompleted overwrites it on
        /// its next successful answer.
        /// </summary>
        public bool bIsCurrentAppRunning
        {
            get { return m_bIsCurrentAppRunning; }
            set { m_bIsCurrentAppRunning = value; }
        }

        /// <summary>
        /// Historian real-time timer. The constructor attaches its Tick handler.
        /// StartHistorianTimer rereads m_timerInterval each time, so a changed TimerInterval takes
        /// effect at the next restart.
        /// </summary>
        DispatcherTimer m_FTHRealTimetimer = new DispatcherTimer();
        public void StartHistorianTimer()
        {
            m_FTHRealTimetimer.Interval = TimeSpan.FromMilliseconds(m_timerInterval);
            m_FTHRealTimetimer.Start();
        }
        public void StopHistorianTimer()
        {
            m_FTHRealTimetimer.Stop();
        }
        /// <summary>
        /// Tick handler for the historian timer. It stops the timer first and restarts it at the
        /// end, so ticks do not pile up while a pass works. Only displays with at least one
        /// real-time historian connection are polled. Nothing is sent unless the application is
        /// known to be running.
        /// </summary>
        private void TimerFTHRealTimeCallbackHandler(object sender, EventArgs ea)
        {
            lock (m_objGetRealTimeDataLock)
            {
                StopHistorianTimer();
                bool bDisplayVisible = false;
                // This first pass only decides whether any display has a real-time connection.
                // When none has, this tick makes no request.
                foreach (Display display in m_displays)
                {
                    if (display.FTHRealTimeConnections.Count > 0)
                    {
                        bDisplayVisible = true;
                        break;
                    }
                }
                if (bDisplayVisible && m_bIsCurrentAppRunning)
                {
                    try
                    {
                        foreach (Display display in m_displays)
                        {
                            if (display.FTHRealTimeConnections.Count > 0)
                            {
                                // Marked AwaitingUpdates before the call;
                                // GetFTHRealTimeDataCallbackHandler sets it back to Available when
                                // the reply has been handled.
                                display.State = DisplayState.AwaitingUpdates;
                                // The scope makes OperationContext.Current refer to the historian
                                // channel, so the header added below goes on this one outgoing
                                // message. The scope must wrap the Async call.
                                using (new OperationContextScope(m_hisClient.InnerChannel))
                                {
                                    if (!string.IsNullOrEmpty(SessionID))
                                    {
                                        // The header is built once from SessionID and cached in
                                        // m_soapHeader, which every client in this class shares.
                                        // Nothing here rebuilds it if SessionID changes later.
                                        if (m_soapHeader == null)
                                        {
                                            m_soapHeader = ObraTraHelperClient.GetHeader(SessionID);
                                        }
                                        if (m_soapHeader != null)
                                        {
                                            OperationContext.Current.OutgoingMessageHeaders.Add(m_soapHeader);
                                        }
                                    }
                                    // Builds application + "/" + area + "/" + display. Example:
                                    // application "app", area "Plant" and display "Main" give
                                    // "Plant/", then "/Plant/", then "/Plant/Main", and the
                                    // request path "app/Plant/Main".
                                    string strStringDisPlayName = display.AreaName;//get areaname and displayname 
                                    if (!strStringDisPlayName.EndsWith("/"))
                                    {
                                        strStringDisPlayName += "/";
                                    }
                                    if (!strStringDisPlayName.StartsWith("/"))
                                    {
                                        strStringDisPlayName = "/" + strStringDisPlayName;
                                    }
                                    strStringDisPlayName += display.DisplayName;
                                    string strCurrentApp = m_strCurrentApplicatin;
                                    string strDisplayPath = strCurrentApp + strStringDisPlayName;
                                    // The display itself is passed as the user state, so the
                                    // completed handler knows which display the answer belongs to.
                                    m_hisClient.GetRealTimeDataAsync(strDisplayPath, display.DisplaySettings.Id, display.DisplayParameters, display);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception here replaces the display root with the info panel showing
                        // the message. The timer is still restarted below.
                        OnException(this, new DisplayManagerEventArgs(e));
                    }
                }
                StartHistorianTimer();
            }
        }

        /// <summary>
        /// Completion of GetRealTimeDataAsync. An error still goes on with empty data, so the
        /// display's subscribers receive the bad-quality notice. A non-success result code also
        /// turns the data into an empty string. A cancel, or an application that is shutting down,
        /// returns without touching the display.
        /// </summary>
        private void GetFTHRealTimeDataCallbackHandler(object stateObj, GetRealTimeDataCompletedEventArgs ea)
        {
            if (ea.Error != null)
            {
                Trace.WriteLine("GetFTHRealTimeDataCallbackHandler( ): The call to GetFTHRealTimeData( ) returned an error. Exception: " + ea.Error.Message);
            }
            if (ea.Cancelled)
            {
                Trace.WriteLine("GetFTHRealTimeDataCallbackHandler( ): The call to GetFTHRealTimeData( ) was cancelled.");
                return;
            }

            IObraTra vp = Application.Current as IObraTra;
            if (vp != null && vp.ShuttingDown)
            {
                return;
            }

            // UserState is the Display given to GetRealTimeDataAsync.
            Display display = ea.UserState as Display;

            string resultData;
            if (ea.Error == null)
            {
                resultData = ea.strOutputData;
                if (resultData == null)
                {
                    resultData = String.Empty;
                }

                // If there was an error it is not possible to get real time data.
                if (ea.Result != HistorianServiceResultCode.Success)
                {
                    resultData = string.Empty;
                }
            }
            else
            {
                resultData = String.Empty;
            }

            // A reply whose panel belongs to another dispatcher returns here without being
            // applied.
            if ((null == display) ||
                (null == display.ContainerPanel))
            {
                (this.InfoPanel).Dispatcher.BeginInvoke(new EventHandler<DisplayManagerEventArgs>(OnException), this,
                    new DisplayManagerEventArgs(new DisplayManagerException("GetFTHRealTimeData( ) historian callback returned empty display object")));
            }
            else if (false == display.ContainerPanel.Dispatcher.CheckAccess())
            {
                return;
            }
            // Empty data takes the bad-quality path; anything else is parsed as JSON and fanned
            // out by pen ID.
            UpdateFTHRealTimeConnections(resultData, display);
            display.State = DisplayState.Available;
            // This only forces a garbage collection after each reply.
            CleanupSilverlightTempFiles();
        }
        /// <summary>
        /// Non-empty text goes to the JSON path, and null or empty text goes to the bad-quality
        /// path.
        /// </summary>
        private void UpdateFTHRealTimeConnections(string strDatasets, Display display)
        {
            if (!String.IsNullOrEmpty(strDatasets))//The success return data from StringService
            {
                NotifyFTHRealTimeSubscribers(strDatasets, display);
            }
            else
            {
                NotifyFTHRealTimeSubscribersOfBadQualityData(display);
            }
        }
        /// <summary>
        /// Parses the reply as a ReadDataResponse. Each pen's items go to the subscriber registered
        /// under each of its comma-separated pen IDs. A parse failure leaves the pen list empty, so
        /// no one is notified and no bad-quality notice is sent either. A pen missing PenID,
        /// ServerName or TagGroup is skipped, and so is every pen of a reply without a RequestID.
        /// </summary>
        private void NotifyFTHRealTimeSubscribers(string strDatasets, Display display)
        {
            if (!String.IsNullOrEmpty(strDatasets))//The success return data from StringService
            {
                ReadDataResponse readData = new ReadDataResponse();
                List<PenDataList> listPenData = new List<PenDataList>();
                try
                {
                    readData = Serializer.Deserialize<ReadDataResponse>(strDatasets);
                    listPenData = readData.Pens;
                }
                catch (Exception e)
                {
                    Trace.WriteLine("NotifyFTHRealTimeSubscribers():Deserialize JSON string with a Exception" + e.ToString());
                }
                foreach (PenDataList penData in listPenData)
                {
                    // Check that the server returned what appears to be valid data.
                    if (string.IsNullOrEmpty(penData.PenID) ||
                           string.IsNullOrEmpty(readData.RequestID) ||
                            string.IsNullOrEmpty(penData.ServerName) ||
                             string.IsNullOrEmpty(penData.TagGroup))
                    {
                        Trace.WriteLine("GetRealTimeData( ): Invalid Data Points in Response Data");
                        continue;
                    }
                    string penIDs = penData.PenID;
                    // One entry may serve several pens. Example: PenID "p1,p2" gives { "p1", "p2"
                    // }, and both subscribers receive the same Items list. Split keeps empty
                    // parts, so "p1," also looks up "".
                    string[] penIDsArray = penIDs.Split(new char[] { ',' });
                    // This only logs; a pen with no items still goes to its subscribers.
                    if ((string.IsNullOrEmpty(penIDs)) ||
                        (penData.Items.Count <= 0))
                    {
                        Trace.WriteLine("NotifyFTHRealTimeSubscribers( ): Invalid Data Points in Response Data");
                    }
                    foreach (string penID in penIDsArray)
                    {
                        IHisTagValueUpdateSubscriber subscriber;
                        // An ID with no subscriber is logged and skipped.
                        if (!display.FTHRealTimeConnections.TryGetValue(penID, out subscriber))
                        {
                            Trace.WriteLine("NotifyFTHRealTimeSubscribers( ): Subscription not found in FTHHistorianRealTimeConnections");
                            continue;
                        }
                        try
                        {
                            // A throwing subscriber is reported through the info panel on its
                            // dispatcher, and the loop goes on to the next pen ID.
                            subscriber.OnValueChanged(penData.Items);
                        }
                        catch (Exception e)
                        {
                            this.InfoPanel.Dispatcher.BeginInvoke(new EventHandler<DisplayManagerEventArgs>(OnException), this,
                                new DisplayManagerEventArgs(
                                    new DisplayManagerException("OnValueChanged handler with valid FTHRealTime daat failed for the object \"" + penIDs + "\":\r\n" + e.Message, e)));
                        }

                    }
                }
            }
            else
            {
                Trace.WriteLine("GetRealTimeData( ): Invalid Data Points in Response Data");
            }
        }


        /// <summary>
        /// Sends every real-time subscriber of the display an empty item list. A subscriber that
        /// throws is only logged, and the rest are still called.
        /// </summary>
        private void NotifyFTHRealTimeSubscribersOfBadQualityData(Display display)
        {
            Dictionary<string, IHisTagValueUpdateSubscriber>.Enumerator enumerator = display.FTHRealTimeConnections.GetEnumerator();
            while (enumerator.MoveNext())
            {
                IHisTagValueUpdateSubscriber subscriber = enumerator.Current.Value;
                try
                {
                    // An empty list is the subscribers' bad-quality notice.
                    subscriber.OnValueChanged(new List<PenDataItem>());
                }
                catch (Exception e)
                {
                    Trace.WriteLine("NotifyFTHRealTimeSubscribersOfBadQualityData( ): OnValueChanged meet an error" + e.ToString());
                }
            }
        }
        /// <summary>
        /// Asks the historian for the total time span available, tagged with the client ID and a
        /// caller key that comes back as user state. Nothing is sent, and no event follows, while
        /// the application is not known to be running. An unreachable endpoint is only logged;
        /// other failures go to the info panel.
        /// </summary>
        public void GetTotalHistoricalTimespan(string strClientID, string strRequestUserStateID)
        {
            lock (m_objGetTotalHistoricalTimespanLock)
            {
                try
                {
                    if (m_bIsCurrentAppRunning)
                    {
                        using (new OperationContextScope(m_hisClient.InnerChannel))
                        {
                            if (!string.IsNullOrEmpty(SessionID))
                            {
                                if (m_soapHeader == null)
                                {
                                    m_soapHeader = ObraTraHelperClient.GetHeader(SessionID);
                                }
                                if (m_soapHeader != null)
                                {
                                    OperationContext.Current.OutgoingMessageHeaders.Add(m_soapHeader);
                                }
                            }
                            m_hisClient.GetTotalHistoricalTimeSpanAsync(strClientID, strRequestUserStateID);
                        }
                    }
                }
                catch (EndpointNotFoundException)
                {
                    Trace.WriteLine("GetTotalHistoricalTimeSpan( ): Comms error cannot disconnect from wcf service");
                }
                catch (Exception e)
                {
                    OnException(this, new DisplayManagerEventArgs(e));
                }
            }

        }
        /// <summary>
        /// Completion of GetTotalHistoricalTimeSpanAsync. An error writes to the status bar, but
        /// the event is still raised with the same args; only a cancel stops it. Listeners
        /// therefore have to check Error themselves.
        /// </summary>
        private void GetTotalHistoricalTimespanCompleted(object sender, GetTotalHistoricalTimeSpanCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                Current.StatusBar.WriteErrorMessage("Access FTObraTra Historian Service time out or Service not found When get the oldest time.", null);
                Trace.WriteLine("HistoricalRequest( ): The call to HistoricalRequest( ) returned an error. Exception: " + e.Error.Message);
            }
            if (e.Cancelled)
            {
                Trace.WriteLine("GetTotalHistoricalTimeSpan( ): The call to GetTotalHistoricalTimeSpan( ) was cancelled.");
                return;
            }

            if (evtTotalTimeSpanUpdateFinish != null)
            {
                evtTotalTimeSpanUpdateFinish(this, e);
            }
        }

        /// <summary>
        /// Starts a historical read for one trend of a display. The start and end are DateTime
        /// ticks, turned into UTC and then into datalog time by CommonUtilities. A resolution of 0
        /// is sent as -1, and any other value unchanged. Returns true whenever the application is
        /// running, even if sending failed, and false only when it is not.
        /// </summary>
        public bool HistoricalRequest(string DisplayName, string DisplayID, string TrendName, string DisplayParameters, long startTicks, long endticket, int nResolution, string strClientID, string strRequestUserStateID)
        {
            lock (m_objHistoricalRequestLock)
            {
                if (m_bIsCurrentAppRunning)
                {
                    try
                    {
                        // new DateTime(ticks) has Kind Unspecified, which ToUniversalTime treats
                        // as local time. Example: ticks for 08:00 local in a UTC+2 zone become
                        // 06:00 UTC.
                        DateTime startTime = new DateTime(startTicks).ToUniversalTime();
                        DateTime endTime = new DateTime(endticket).ToUniversalTime();
                        int nRes = nResolution;
                        // Example: nResolution 0 gives nRes -1; nResolution 500 gives 500.
                        if (nRes == 0)
                        {
                            nRes = -1;
                        }
                        using (new OperationContextScope(m_hisClient.InnerChannel))
                        {
                            if (!string.IsNullOrEmpty(SessionID))
                            {
                                if (m_soapHeader == null)
                                {
                                    m_soapHeader = ObraTraHelperClient.GetHeader(SessionID);
                                }
                                if (m_soapHeader != null)
                                {
                                    OperationContext.Current.OutgoingMessageHeaders.Add(m_soapHeader);
                                }
                            }
                            ulong ulEndTime = CommonUtilities.DateTimeToDatalogTime(endTime);
                            ulong ulStarttime = CommonUtilities.DateTimeToDatalogTime(startTime);
                            // Both times use the same conversion and are sent start first, each
                            // followed by a 0. The state key comes back as e.UserState in
                            // HistoricalRequestCompleted.
                            m_hisClient.HistoricalRequestAsync(DisplayName, DisplayID, TrendName, DisplayParameters,strClientID,ulStarttime, 0, ulEndTime, 0, nRes, strRequestUserStateID);
                        }
                    }
                    catch (EndpointNotFoundException)
                    {
                        Trace.WriteLine("HistoricalReadRequestAsync( ): Comms error cannot disconnect from wcf service");
                    }
                    catch (Exception e)
                    {
                        OnException(this, new DisplayManagerEventArgs(e));
                    }
                    return true;
                }
                else
                {
                    Trace.WriteLine("HistoricalReadRequest( ): Application is not running,can not get historical data");
                    return false;
                }
            }
        }
        /// <summary>
        /// Completion of HistoricalRequestAsync. The status is filled in before the cancel check,
        /// and a cancel returns without raising the event. UserStatusKey is e.UserState.ToString(),
        /// which is the key passed to HistoricalRequest.
        /// </summary>
        private void HistoricalRequestCompleted(object sender, HistoricalRequestCompletedEventArgs e)
        {
            HistoricalStatusEvent pHisStatus = new HistoricalStatusEvent();
            if (e.Error != null)
            {
                Current.StatusBar.WriteErrorMessage("Access FTObraTra Historian Service time out or Service not found when request historical data", null);
                Trace.WriteLine("HistoricalRequest( ): The call to HistoricalRequest( ) returned an error. Exception: " + e.Error.Message);

                // On error, ClientID and Result keep their default values.
                pHisStatus.Error = true;
            }
            else
            {
                pHisStatus.Error = false;
                pHisStatus.ClientID = e.strClientID;
                pHisStatus.Result = e.Result;
            }
            if (e.Cancelled)
            {
                Trace.WriteLine("HistoricalRequest( ): The call to HistoricalRequest( ) was cancelled.");
                return;
            }
            pHisStatus.UserStatusKey = e.UserState.ToString();
            if (evtHistoricalRequestFinish != null)
            {
                evtHistoricalRequestFinish(this, pHisStatus);
            }
        }
        /// <summary>
        /// Fetches historical data for the client ID while the application is running. The display
        /// and client ID travel as user state, so GetHistoricalDataCompleted can find the display's
        /// historical subscribers and the key to report.
        /// </summary>
        public void GetHistoricalData(string strClientID, bool bMultiPen,Display currentDisplay)
        {
            lock (m_objGetHistoricalDataLock)
            {
                if (m_bIsCurrentAppRunning)
                {
                    try
                    {
                        // RequestUserState keeps the display together with the client ID, because
                        // the reply brings back only the user state.
                        RequestUserState pRequestUserState = new RequestUserState();
                        pRequestUserState.Display = currentDisplay;
                        pRequestUserState.ClientID = strClientID;
                        using (new OperationContextScope(m_hisClient.InnerChannel))
                        {
                            if (!string.IsNullOrEmpty(SessionID))
                            {
                                if (m_soapHeader == null)
                                {
                                    m_soapHeader = ObraTraHelperClient.GetHeader(SessionID);
                                }
                                if (m_soapHeader != null)
                                {
                                    OperationContext.Current.OutgoingMessageHeaders.Add(m_soapHeader);
                                }
                            }
                            m_hisClient.GetHistoricalDataAsync(strClientID, bMultiPen, pRequestUserState);
                        }
                    }
                    catch (EndpointNotFoundException)
                    {
                        Trace.WriteLine("GetHistoricalData( ): Comms error cannot disconnect from wcf service");
                    }
                    catch (Exception e)
                    {
                        OnException(this, new DisplayManagerEventArgs(e));
                    }
                }
                else
                {
                    Trace.WriteLine("GetHistoricalData( ): Application is not running,can not get historical data");
                }

            }
        }
        /// <summary>
        /// Completion of GetHistoricalDataAsync. A cancel only writes a status-bar note and raises
        /// no event. On success the JSON is parsed, and each pen's items go to the display's
        /// HistoricalConnections subscriber for each comma-separated pen ID. Pens with no items are
        /// skipped, not sent as bad quality. The finish event follows both error and success.
        /// </summary>
        private void GetHistoricalDataCompleted(object sender, GetHistoricalDataCompletedEventArgs e)
        {
            HistoricalStatusEvent pHisStatus = new HistoricalStatusEvent();
            RequestUserState pRequestUserState = e.UserState as RequestUserState;
            // UserState is the RequestUserState built in GetHistoricalData; its ClientID becomes
            // the key reported to listeners.
            pHisStatus.UserStatusKey = pRequestUserState.ClientID;
            if (e.Cancelled)
            {
                Trace.WriteLine("GetHistoricalData( ): The call to GetHistoricalData( ) was cancelled.");
                Current.StatusBar.WriteInfoMessage("Get data Cancelled");
            }
            else
            {
                if (e.Error != null)
                {
                    Current.StatusBar.WriteErrorMessage("Access FTObraTra Historian Service time out or Service not found when get historical data", null);
                    Trace.WriteLine("HistoricalRequest( ): The call to HistoricalRequest( ) returned an error. Exception: " + e.Error.Message);
                    pHisStatus.Error = true;
                }
                else
                {
                    pHisStatus.Error = false;
                    pHisStatus.Result = e.Result;
                    // A success code with null data leaves RequestFinishStatus unset and notifies
                    // no one, but the event is still raised.
                    if (e.Result == HistorianServiceResultCode.Success && e.strDatasets != null)
                    {
                        Dictionary<string, IHisTagValueUpdateSubscriber> subscribers = null;
                        subscribers = pRequestUserState.Display.HistoricalConnections;
                        ReadDataResponse readData = new ReadDataResponse();
                        List<PenDataList> listPenData = new List<PenDataList>();
                        try
                        {
                            readData = Serializer.Deserialize<ReadDataResponse>(e.strDatasets);
                            // MoreData is copied as soon as the reply parses, before any pen is
                            // checked, so it is reported even if every pen is then skipped.
                            pHisStatus.RequestFinishStatus = readData.MoreData;
                            listPenData = readData.Pens;
                        }
                        catch (Exception err)
                        {
                            Trace.WriteLine("GetHistoricalData(): Deserialize JSON string with a Exception" + err.ToString());
                        }
                        foreach (PenDataList penData in listPenData)
                        {
                            // Check that the server returned what appears to be valid data.
                            if (string.IsNullOrEmpty(penData.PenID) ||
                                   string.IsNullOrEmpty(readData.RequestID) ||
                                    string.IsNullOrEmpty(penData.ServerName) ||
                                     string.IsNullOrEmpty(penData.TagGroup))
                            {
                                Trace.WriteLine("GetHistoricalData( ): Invalid Data Points in Response Data");
                                continue;
                            }
                            string penIDs = penData.PenID;
                            string[] penIDsArray =  penIDs.Split(new char[] { ',' });
                            try
                            {
                                // A pen with items goes to every matching subscriber. If one
                                // subscriber throws, the remaining IDs of that pen are skipped and
                                // the next pen is tried.
                                if ((penData.Items.Count > 0) && (!string.IsNullOrEmpty(penIDs)))
                                {
                                    foreach (string penID in penIDsArray)
                                    {
                                        IHisTagValueUpdateSubscriber subscriber;
                                        if (subscribers.TryGetValue(penID, out subscriber))
                                        {
                                            subscriber.OnValueChanged(penData.Items);
                                        }
                                        else
                                        {
                                            Trace.WriteLine("GetHistoricalData( ): Subscription not found in FTHHistoricalConnections");
                                            continue;
                                        }
                                    }
                                }
                            }
                            catch (Exception err)
                            {
                                Trace.WriteLine("GetHistoricalData( ): with a Exception" + err.ToString());
                                continue;
                            }
                        }
                    }
                }

                if (evtGetHistoricaDataFinish != null)
                {
                    evtGetHistoricaDataFinish(this, pHisStatus);
                }
            }
        }
        /// <summary>
        /// Tells the historian that the client ID is finished. It is sent whether or not the
        /// application is marked running. The constructor attaches no completed handler for this
        /// call.
        /// </summary>
        public void UnInitializeHistorianRequest(string strClientID)
        {
            lock (m_objUnInitializationLock)
            {
                try
                {
                    using (new OperationContextScope(m_hisClient.InnerChannel))
                    {
                        if (!string.IsNullOrEmpty(SessionID))
                        {
                            if (m_soapHeader == null)
                            {
                                m_soapHeader = ObraTraHelperClient.GetHeader(SessionID);
                            }
                            if (m_soapHeader != null)
                            {
                                OperationContext.Current.OutgoingMessageHeaders.Add(m_soapHeader);
                            }
                        }
                        m_hisClient.UnInitializeRequestAsync(strClientID);
                    }
                }
                catch (EndpointNotFoundException)
                {
                    Trace.WriteLine("UnInitializeRequestAsync( ): Comms error cannot disconnect from wcf service");
                }
                catch (Exception e)
                {
                    OnException(this, new DisplayManagerEventArgs(e));
                }
            }
        }


        /// <summary>
        /// Asks the admin service which view application is running, sending a fresh empty
        /// ClientIdentifier and the display as user state. A failure to send is only logged, so no
        /// finish event follows it.
        /// </summary>
        public void GetRunningViewApplication(Display CurrentDisplay)
        {
            try
            {
                using (new OperationContextScope(m_admClient.InnerChannel))
                {
                    if (!string.IsNullOrEmpty(SessionID))
                    {
                        if (m_soapHeader == null)
                        {
                            m_soapHeader = ObraTraHelperClient.GetHeader(SessionID);
                        }
                        if (m_soapHeader != null)
                        {
                            OperationContext.Current.OutgoingMessageHeaders.Add(m_soapHeader);
                        }
                    }
                    // The display is only carried as user state and handed back in the finish
                    // event.
                    Display userstatus = CurrentDisplay;
                    ClientIdentifier pClientIdentfier = new ClientIdentifier();
                    m_admClient.GetRunningViewApplicationAsync(pClientIdentfier, userstatus);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("GetRunningViewApplication( ): Comms error cannot disconnect from wcf service, exception message: " + e.ToString());
            }
        }
        /// <summary>
        /// Completion of GetRunningViewApplicationAsync. It sets the running flag and the
        /// application URL that gate the historian calls. An error leaves both as they were.
        /// Success with an empty URL clears the flag, success with a URL sets the flag and stores
        /// the URL, and any other result code changes neither. A cancel returns with no event.
        /// </summary>
        void GetRunningViewApplicationCompleted(object stateObj, ObraTra.Client.Util.VPAdminWebService.GetRunningViewApplicationCompletedEventArgs ea)
        {
            HistoricalStatusEvent pHisStatus = new HistoricalStatusEvent();
            if (ea.Error != null)
            {
                Current.StatusBar.WriteErrorMessage("Access FTObraTra Admin Service time out or Service not found when get running application", null);
                Trace.WriteLine("GetRunningViewApplication( ): The call to GetRunningViewApplication( ) returned an error. Exception: " + ea.Error.Message);
                pHisStatus.Error = true;
            }
            else
            {
                pHisStatus.Error = false;
                pHisStatus.AdmResult = ea.Result;
            }
            if (ea.Cancelled)
            {
                Trace.WriteLine("GetRunningViewApplication( ): The call to GetRunningViewApplication( ) was cancelled.");
                return;
            }
            if (ea.Error == null)
            {
                if (ea.Result == ObraTra.Client.Util.VPAdminWebService.ConfigServiceStatusCode.Success)
                {
                    if (string.IsNullOrEmpty(ea.strRNAApplicationURL))
                    {
                        m_bIsCurrentAppRunning = false;
                    }
                    else
                    {
                        m_bIsCurrentAppRunning = true;
                        m_strCurrentApplicatin = ea.strRNAApplicationURL;
                    }
                }
            }
            pHisStatus.UserStatusDisplay = ea.UserState as Display;
            if (evGetRunningViewApplicationFinish != null)
            {
                evGetRunningViewApplicationFinish(this, pHisStatus);
            }


        }
        /// <summary>
        /// The constructor subscribes LicenseResult. The event is raised on the UI thread through
        /// DisplayRoot's dispatcher.
        /// </summary>
        public event EventHandler<TryGetClientLicenseEventArgs> OnTryGetLicenseCompleted;
        /// <summary>
        /// The constructor subscribes LicenseException. TryGetClientLicense and its callback raise
        /// the event through the dispatcher.
        /// </summary>
        public event LicensingExceptionEventHandler OnGetLicenseException;

        /// <summary>
        /// Set once by the constructor from the page address. BaseURL becomes everything up to and
        /// including the slash that starts VPBASE_OBRATRA_ASPX_MATCH; index + 1 keeps that slash.
        /// Example: ".../vp/obratra.aspx?x=1" gives ".../vp/". An address without the match shows a
        /// browser alert and leaves BaseURL unset.
        /// </summary>
        private static Uri DocumentUri
        {
            set
            {
                // The match text ends with "?", so the address must carry a query string for the
                // match to be found. The comparison ignores case.
                string strURL = value.AbsoluteUri;
                int index = strURL.IndexOf(VPBASE_OBRATRA_ASPX_MATCH, StringComparison.InvariantCultureIgnoreCase);
                if (0 > index)
                {
                    HtmlPage.Window.Alert("Invalid URL!!!");
                }
                else
                {
                    g_BaseURL = strURL.Substring(0, index + 1);
                }
            }
        }

        /// <summary>
        /// Null until DocumentUri has been set from a matching address.
        /// </summary>
        public static string BaseURL
        {
            get { return g_BaseURL; }
        }

        /// <summary>
        /// The page's cookies, shared by every request and SOAP client of the page.
        /// </summary>
        public static CookieContainer Cookies
        {
            get { return ObraTraHelperClient.Cookies; }
        }

        /// <summary>
        /// Scale applied to the displays. ResetScale sets it back to 1 whenever the info panel
        /// replaces them, and does nothing while it is null.
        /// </summary>
        public ScaleTransform CtrlScale
        {
            get;
            set;
        }

        /// <summary>
        /// Panel that receives each display's content in AddDisplay. Its dispatcher is used to
        /// reach the UI thread. It is collapsed whenever the info panel is shown.
        /// </summary>
        public Panel DisplayRoot
        {
            get;
            set;
        }

        /// <summary>
        /// HideDisplayRoot searches this panel for Popup children to close.
        /// </summary>
        public Panel DisplayArea
        {
            get;
            set;
        }

        public ObraTra.Client.Toolkit.Controls.StatusBar StatusBar
        {
            get;
            set;
        }

       
        /// <summary>
        /// Height left for the displays: the host content height minus the banner and, when the
        /// page has a GridSplitter, the splitter and status-bar heights, never below 0. Example:
        /// content 800, banner 60, splitter 5 and status bar 25 give 800 − 90 = 710.
        /// </summary>
        public double DisplayAreaHeight()
        {
            double height = BannerHeight;

            FrameworkElement mainPage = Application.Current.RootVisual as FrameworkElement;
            if (null != mainPage)
            {
                // Both are looked up by name in the root visual. Without a GridSplitter, only the
                // banner is subtracted.
                FrameworkElement gridSplitter = mainPage.FindName("GridSplitter") as FrameworkElement;
                FrameworkElement statusBar = mainPage.FindName("StatusBar") as FrameworkElement;
                if(null != gridSplitter)
                {
                    height += gridSplitter.ActualHeight + statusBar.ActualHeight;
                }
            }

            return Math.Max(0, Application.Current.Host.Content.ActualHeight - height);
        }

        /// <summary>
        /// Client ID sent with licence requests and session-timeout resets.
        /// </summary>
        public string ObraTraClientID
        {
            get;
            set;
        }

        public static string PreviousDisplayName
        {
            get;
            set;
        }

        public static string PreviousDisplayPara
        {
            get;
            set;
        }

        public static string ScaleToScreen
        {
            get;
            set;
        }

        public static string RetainAspectRatio
        {
            get;
            set;
        }
        /// <summary>
        /// ActualHeight of the root visual's "_vpBanner" user control, or 0 when there is no root
        /// or no banner. It is read afresh on each access.
        /// </summary>
        public static double BannerHeight
        {
            get
            {
                double dHeight = 0;
                FrameworkElement mainPage = Application.Current.RootVisual as FrameworkElement;
                if (null != mainPage)
                {
                    UserControl myBanner = mainPage.FindName("_vpBanner") as UserControl;
                    if (null != myBanner)
                    {
                        dHeight = myBanner.ActualHeight;
                    }
                }
                return dHeight;
            }
        }

        /// <summary>
        /// Source of the cached SOAP header. The header is only built while this is non-empty, and
        /// once built it is reused.
        /// </summary>
        public string SessionID
        {
            get;
            set;
        }
        public bool IsObraTraServerAPanelView
        {
            get;
            set;
        }
        /// <summary>
        /// When any docked display exists, this is the first non-popup undocked display from the
        /// front of the list, which may be null. Otherwise it is simply the first display in the
        /// list, or null when the list is empty.
        /// </summary>
        public Display CurrentDisplay
        {
            get
            {
                if (HasDockDisplays(false))
                {
                    return GetDockDisplay(Docking.None, false);
                }
                else
                {
                    if (0 == m_displays.Count)
                        return null;
                    return m_displays[0];
                }
            }
        }

        public InfoPanel InfoPanel
        {
            get;
            set;
        }
        /// <summary>
        /// Casts the application object to IDisplayManagerHost; the access fails when the
        /// application does not implement it.
        /// </summary>
        public static DisplayManager Current
        {
            get { return (Application.Current as IDisplayManagerHost).DisplayManager; }
        }
        /// <summary>
        /// Null until CreateStringManager runs. AddDisplay, RemoveDisplay and the live-data tick
        /// need it to exist.
        /// </summary>
        public StringManager StringManager
        {
            get
            {
                return m_stringManager;
            }
        }
        /// <summary>
        /// Scheme and server part of the page address, without a trailing slash; the endpoint
        /// formats add "/" before the virtual directory.
        /// </summary>
        public string ObraTraServerComputersHostName
        {
            get { return m_host; }
        }
        public string UriScheme
        {
            get { return m_uriScheme; }
        }
        /// <summary>
        /// Ends with "/" when it is not empty; the constructor builds it.
        /// </summary>
        public string ObraTraVirtualDirectoryName
        {
            get { return m_vDir; }
        }
        public int? GetCurrentStatusPingRate
        {
            get;
            set;
        }

        /// <summary>
        /// Live-data polling timer. TimerCallbackHandler stops it at the start of each tick, and
        /// StartTimer restarts it with the current interval.
        /// </summary>
        private DispatcherTimer m_timer = new DispatcherTimer();
        /// <summary>
        /// Runs only while write completions are pending. Each tick makes one status request, and
        /// the reply handler restarts the timer.
        /// </summary>
        private DispatcherTimer m_getWriteCompletionStatusTimer = new DispatcherTimer();
        /// <summary>
        /// Milliseconds between polls for all three polling timers. It is 250 unless the
        /// constructor gets a non-zero value or TimerInterval changes it.
        /// </summary>
        private int m_timerInterval = 250;
        /// <summary>
        /// Countdown of live-data ticks during which ChangeTimerInterval ignores server-sent rates.
        /// Each tick lowers it by one until it reaches 0.
        /// </summary>
        private int m_numberOfFastLiveDataCalls = 30;
        private StringManager m_stringManager;
        /// <summary>
        /// One header shared by the live-data, historian and admin clients.
        /// </summary>
        private MessageHeader m_soapHeader;
        /// <summary>
        /// Set for each display polled in TimerCallbackHandler and read in
        /// LiveDataGetDataExCallbackHandler, which sees the value left by the last display polled.
        /// </summary>
        bool m_getProperties;
        /// <summary>
        /// Lazily yields the non-blank displays in list order without taking the lock, so the list
        /// must not change while a caller enumerates it.
        /// </summary>
        internal IEnumerable<Display> AllDisplays()
        {
            foreach (Display display in m_displays)
            {
                if (display.IsBlank)
                    continue;
                yield return display;
            }
        }

        /// <summary>
        /// All open displays in order of addition. Most methods that change the list take
        /// lock(m_displays), and the same lock guards the pending-write table and the starting and
        /// stopping of the timers.
        /// </summary>
        List<Display> m_displays = new List<Display>();
        /// <summary>
        /// Display chosen for each managed thread ID through SetCurrentThreadDisplay.
        /// CurrentThreadDisplay throws KeyNotFoundException for a thread that never set one.
        /// </summary>
        Dictionary<int, Display> m_ThreadDisplays;
        string m_host;
        string m_vDir;
        string m_uriScheme; //http or https
        /// <summary>
        /// Stored as 0 or 1 so that Interlocked can update it.
        /// </summary>
        int m_nAllowClientIDToBeReused;
        /// <summary>
        /// Seconds. UpdateOperationTimeout applies it to the live-data channel and the string
        /// manager.
        /// </summary>
        int m_nWebRequestCommandTimeout = 5; // second

        /// <summary>
        /// True until the first live-data tick completes without an exception. Until then every
        /// display is polled, even one with no connections yet.
        /// </summary>
        bool m_FirstLDPCall = true;

        public Display CurrentThreadDisplay
        {
            get { return m_ThreadDisplays[Thread.CurrentThread.ManagedThreadId]; }
        }
        /// <summary>
        /// Overwrites any earlier choice for the calling thread.
        /// </summary>
        public void SetCurrentThreadDisplay(Display display)
        {
            lock (m_ThreadDisplays)
            {
                m_ThreadDisplays[Thread.CurrentThread.ManagedThreadId] = display;
            }
        }

        /// <summary>
        /// Sums the heights of the displays docked top or bottom, plus one per display. Example:
        /// docks of 100 and 40 give 101 + 41 = 142.
        /// </summary>
        public double GetDockHeight()
        {
            double dHeight = 0;
            foreach (Display display in m_displays)
            {
                if (Docking.Bottom != display.Docking && Docking.Top != display.Docking)
                    continue;
                //for border(1)
                dHeight = dHeight + display.Height + 1;
            }
            return dHeight;
        }
        /// <summary>
        /// The same sum for left and right docks, using widths. Example: one dock of 200 gives 201.
        /// </summary>
        public double GetDockWidth()
        {
            double dWidth = 0;
            foreach (Display display in m_displays)
            {
                if (Docking.Left != display.Docking && Docking.Right != display.Docking)
                    continue;
                dWidth = dWidth + display.Width + 1;
            }
            return dWidth;
        }

        /// <summary>
        /// Asks the web handler for a client licence, with the session and client IDs in the query
        /// string. The answer arrives in GetClientLicenseCallback off the UI thread, which is why
        /// the results go through the dispatcher. A failure to start the request is posted as
        /// OnGetLicenseException.
        /// </summary>
        public void TryGetClientLicense()
        {
            Uri uri;
            HttpWebRequest webRequest;
            object[] errParams;
            try
            {
                uri = new Uri(string.Format(CultureInfo.InvariantCulture, "{0}/{1}VPWebHandler.ashx?op=getclientlicense&isReadOnlyActivation=true&SessionID={2}&ClientID={3}", m_host, m_vDir, SessionID, ObraTraClientID));
                webRequest = WebRequest.Create(uri) as HttpWebRequest;
                // The shared cookies go with the request along with the IDs in the query.
                webRequest.CookieContainer = Cookies;

                // The request itself is the async state, so the callback can end it and read its
                // address.
                webRequest.BeginGetResponse(new AsyncCallback(GetClientLicenseCallback), webRequest);
            }
            catch (System.Exception exc)
            {
                if (null != OnGetLicenseException)
                {
                    errParams = new object[2] { this, new DisplayManagerException(exc) };
                    Current.DisplayRoot.Dispatcher.BeginInvoke(OnGetLicenseException, errParams);
                }
            }
        }
        /// <summary>
        /// Reads the handler's reply. A 200 body that parses as an integer is the licensing status
        /// code. A body starting "ME:" shows the error screen and raises nothing. A body containing
        /// the ErrorMsg span shows the error screen and still raises the result, with status 0. Any
        /// other body, or any other status code, becomes -1. The result is posted to the UI thread
        /// as OnTryGetLicenseCompleted.
        /// </summary>
        private void GetClientLicenseCallback(IAsyncResult asyncResult)
        {
            int licenseResult = 0; //0 - success
            HttpWebRequest webRequest;
            Encoding enc;
            string wsResponse;
            DisplayManagerException exc;
            object[] eventParams;
            try
            {
                webRequest = asyncResult.AsyncState as HttpWebRequest;
                using (HttpWebResponse response = webRequest.EndGetResponse(asyncResult) as HttpWebResponse)
                {
                    // Only the body of a 200 reply is read.
                    if (200 == (int)response.StatusCode)
                    {
                        using (Stream input = response.GetResponseStream())
                        {
                            enc = Encoding.GetEncoding("utf-8");
                            using (StreamReader reader = new StreamReader(input, enc))
                            {
                                wsResponse = reader.ReadToEnd();
                                // TryParse writes 0 to licenseResult when it fails, so the
                                // branches below start from 0.
                                if (!int.TryParse(wsResponse.ToLower(CultureInfo.CurrentCulture), out licenseResult))
                                {
                                    if (wsResponse.StartsWith("ME:"))
                                    {
                                        ShowErrorScreen(wsResponse, webRequest.RequestUri);
                                        return;
                                    }
                                    else if (-1 != wsResponse.IndexOf("<span id=\"ErrorMsg\"", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // With a request URI and a body holding the ErrorMsg span,
                                        // ShowErrorScreen navigates the browser to the request
                                        // address.
                                        Current.ShowErrorScreen(wsResponse, webRequest.RequestUri);
                                    }
                                    else
                                    {
                                        licenseResult = -1; //could not connect to VPWebHandler
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        licenseResult = -1; //could not connect to VPWebHandler
                    }
                }

                if (null != OnTryGetLicenseCompleted)
                {
                    eventParams = new object[2] { this, new TryGetClientLicenseEventArgs(licenseResult) };
                    Current.DisplayRoot.Dispatcher.BeginInvoke(OnTryGetLicenseCompleted, eventParams);
                }
            }
            catch (WebException we)
            {
                // Reported as too many connections. The browser's stack gave every failure but a
                // cancel as UnknownError; .NET names the cause (ProtocolError, ConnectFailure...).
                if (WebExceptionStatus.RequestCanceled != we.Status)
                {
                    // A cancelled request raises nothing. Every other web failure shows the same
                    // too-many-connections text with extended information turned off, so
                    // LicenseException shows that text rather than an inner message.
                    if (null != OnGetLicenseException)
                    {
                        exc = new DisplayManagerException(Resource.TooManyConnectionsToServer);
                        exc.DisplayExtendedInformation = false;
                        eventParams = new object[2] { this, exc };
                        Current.DisplayRoot.Dispatcher.BeginInvoke(OnGetLicenseException, eventParams);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any other failure becomes the inner exception, so LicenseException shows the
                // inner exception's message.
                if (null != OnGetLicenseException)
                {
                    eventParams = new object[2] { this, new DisplayManagerException(ex) };
                    Current.DisplayRoot.Dispatcher.BeginInvoke(OnGetLicenseException, eventParams);
                }
            }
        }

        private void ReturnClientLicenseCallback(IAsyncResult asyncResult)
        {
        }
        /// <summary>
        /// Sends the licence back; the result is that of the request (null when it could not be sent).
        /// </summary>
        public IAsyncResult TryReturnClientLicense(bool clientOnly)
        {
            try
            {
                Uri uri = null;
                // With clientOnly false, the ClientID parameter is sent empty.
                if (clientOnly)
                {
                    uri = new Uri(string.Format(CultureInfo.InvariantCulture, "{0}/{1}VPWebHandler.ashx?op=returnclientlicense&isReadOnlyActivation=true&SessionID={2}&ClientID={3}", 
                        m_host, m_vDir, SessionID, ObraTraClientID));
                }
                else
                {
                    uri = new Uri(string.Format(CultureInfo.InvariantCulture, "{0}/{1}VPWebHandler.ashx?op=returnclientlicense&isReadOnlyActivation=true&SessionID={2}&ClientID={3}", 
                        m_host, m_vDir, SessionID, String.Empty));
                }
          
                HttpWebRequest webRequest = WebRequest.Create(uri) as HttpWebRequest;
                webRequest.CookieContainer = Cookies;

                return webRequest.BeginGetResponse(new AsyncCallback(ReturnClientLicenseCallback), webRequest);
            }
            catch (System.Exception e)
            {
                Trace.WriteLine("Unable to return license. Exception thrown:"+e.Message);
                return null;
            }
        }

        /// <summary>
        /// Hides the displays behind the info panel's cookies message. Unlike ShowNotFound, it does
        /// not switch to the UI thread itself, so it must be called there.
        /// </summary>
        public void CookiesAreDisabled()
        {
            DisplayRoot.Visibility = Visibility.Collapsed;
            ResetScale();
            InfoPanel.Visibility = Visibility.Visible;
            InfoPanel.ShowCookiesAreDisabled();
        }
        /// <summary>
        /// The display named in the page address is missing: the info panel takes its place.
        /// </summary>
        public void ShowNotFound(string areaName, string displayName)
        {
            // Called off the UI thread, it re-posts itself with the same arguments and returns.
            if (!DisplayRoot.Dispatcher.CheckAccess())
            {
                DisplayRoot.Dispatcher.BeginInvoke(new Action<string, string>(ShowNotFound), areaName, displayName);
                return;
            }
            DisplayRoot.Visibility = Visibility.Collapsed;
            ResetScale();
            InfoPanel.Visibility = Visibility.Visible;
            InfoPanel.ShowNotFound(areaName, displayName);
        }

        /// <summary>
        /// The user may not view the display named in the page address: the info panel takes its
        /// place.
        /// </summary>
        public void ShowForbidden(string displayName, string areaName)
        {
            // Same UI-thread hop as ShowNotFound; the arguments keep their order, display name
            // first.
            if (!DisplayRoot.Dispatcher.CheckAccess())
            {
                DisplayRoot.Dispatcher.BeginInvoke(new Action<string, string>(ShowForbidden), displayName, areaName);
                return;
            }
            DisplayRoot.Visibility = Visibility.Collapsed;
            ResetScale();
            InfoPanel.Visibility = Visibility.Visible;
            InfoPanel.ShowForbidden(displayName, areaName);
        }

        /// <summary>
        /// The answer to a licence request (raised on the UI thread). Without a licence the displays
        /// stop and the info panel tells why; a login request means the session has expired.
        /// </summary>
        private void LicenseResult(object sender, TryGetClientLicenseEventArgs e)
        {
            // The integer from TryGetClientLicenseEventArgs is cast to LicensingStatusCode. The -1
            // set for an unreachable handler falls to the last branch, where the info panel shows
            // the no-licence message.
            LicensingStatusCode statusCode = (LicensingStatusCode)e.StatusCode;
            if (LicensingStatusCode.Success == statusCode || LicensingStatusCode.LicenseAlreadyAssignedForThisSessionAndClientID == statusCode)
            {
                return;
            }
            if (LicensingStatusCode.LoginRequired == statusCode)
            {
                SessionHasExpired();
                return;
            }
            StopAllPollingLoops();
            // The root is collapsed before HideDisplayRoot is called, because HideDisplayRoot only
            // closes popups while the root is collapsed.
            DisplayRoot.Visibility = Visibility.Collapsed;
            HideDisplayRoot();
            ResetScale();
            InfoPanel.Visibility = Visibility.Visible;
            if (LicensingStatusCode.ApplicationNotRunning == statusCode)
            {
                InfoPanel.ShowApplicationNotFound();
            }
            else
            {
                // The flag tells the info panel whether every licence is in use or some other
                // licensing failure occurred.
                InfoPanel.ShowNoLicense(LicensingStatusCode.LicenseAllInUse == statusCode);
            }
        }

        /// <summary>
        /// A licence request that failed (raised on the UI thread): no licence, so the displays stop
        /// and the error screen shows the reason.
        /// </summary>
        private void LicenseException(DisplayManager sender, Exception ex)
        {
            // Uses the inner message only for a DisplayManagerException that allows extended
            // information and has an inner exception; otherwise the exception's own message is
            // shown.
            DisplayManagerException displayManagerException = ex as DisplayManagerException;
            string message = ex.Message;
            if (null != displayManagerException && displayManagerException.DisplayExtendedInformation && null != ex.InnerException)
            {
                message = ex.InnerException.Message;
            }
            StopAllPollingLoops();
            // Called before HideDisplayRoot: on the UI thread ShowErrorScreen collapses the root,
            // and HideDisplayRoot only acts on a collapsed root.
            ShowErrorScreen(message, Resource.UnableToGetLicenseHeading, null);
            HideDisplayRoot();
        }

        /// <summary>
        /// Stops every polling loop and licence updates, collapses the root, closes its popups and
        /// shows the session-expired message. The root must be collapsed before HideDisplayRoot
        /// runs.
        /// </summary>
        public void SessionHasExpired()
        {
            //security violation so stop polling, we've also possibly made a connection
            // So we should close it down here.
            StopAllPollingLoops();
            DisplayRoot.Visibility = Visibility.Collapsed;

            HideDisplayRoot();

            ResetScale();
            InfoPanel.Visibility = Visibility.Visible;
            InfoPanel.ShowSessionHasExpired();
        }

        /// <summary>
        /// Attaches the display's content to DisplayRoot, then adds the display to the list and to
        /// the string manager under the lock, and finally queues its startup command.
        /// CreateStringManager must have run first.
        /// </summary>
        public void AddDisplay(Display newDisplay)
        {
            // Content of a Docking.None display goes in with AddContent; content of any other
            // docking goes in with AddDockContent.
            if (Docking.None == newDisplay.Docking)
            {
                newDisplay.AddContent(DisplayRoot);
            }
            else
            {
                newDisplay.AddDockContent(DisplayRoot);
            }

            lock (m_displays)
            {
                m_displays.Add(newDisplay);
                m_stringManager.AddDisplay(CurrentLanguageID, newDisplay);
            }
            // Runs after the lock is released; the command is only queued here.
            RunDisplayCommand(newDisplay, true);
        }

        /// <summary>
        /// Runs a display's own startup or shutdown command, once the command batch that shows or
        /// removes the display is done.
        /// </summary>
        private void RunDisplayCommand(Display display, bool startup)
        {
            if (null == display.DisplaySettings)
            {
                return;
            }
            string command = startup ? display.DisplaySettings.StartupCommand : display.DisplaySettings.ShutdownCommand;
            if (!String.IsNullOrEmpty(command))
            {
                DisplayRoot.Dispatcher.BeginInvoke(new Action<string, object>(CommandProcessor.ExecuteCmd), command, display);
            }
        }
        /// <summary>
        /// Hands the display to the string manager for parameter parsing in the fixed locale.
        /// </summary>
        public void ParseParameterContent(Display newDisplay)
        {
            m_stringManager.ParseParameter(CurrentLanguageID, newDisplay);
        }

        public bool HasDisplay(Display display)
        {
            lock (m_displays)
            {
                return m_displays.Contains(display);
            }
        }

        /// <summary>
        /// True when any display is docked. With onlyNotBlanks, blank docked displays don't count.
        /// The list is read without the lock.
        /// </summary>
        public bool HasDockDisplays(bool onlyNotBlanks)
        {
            for (int i = 0; i < m_displays.Count; ++i)
            {
                if (Docking.None == m_displays[i].Docking)
                    continue;
                if (onlyNotBlanks && m_displays[i].IsBlank)
                    continue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts the displays with exactly this docking. Docking.None counts the undocked ones,
        /// popups included.
        /// </summary>
        public int GetDockDisplayCount(Docking docking)
        {
            int count = 0;
            for (int i = 0; i < m_displays.Count; ++i)
            {
                if (docking != m_displays[i].Docking)
                    continue;
                count++;
            }
            return count;
        }

        /// <summary>
        /// With noDocksOnly, only undocked displays are handled: popups are removed and disposed,
        /// and other undocked displays go to CommandProcessor.RemoveDockDisplay. Docked displays
        /// stay. Otherwise the string manager drops every display, non-blank docked displays go
        /// through RemoveDockDisplay, and then every display still listed is disposed and the list
        /// is cleared.
        /// </summary>
        public void RemoveAllDisplays(bool noDocksOnly)
        {
            lock (m_displays)
            {
                if (noDocksOnly)
                {
                    // The list is walked backward, so RemoveAt does not shift entries that are
                    // still to be visited.
                    for (int i = m_displays.Count - 1; i >= 0; i--)
                    {
                        Display display = m_displays[i];
                        if (Docking.None != display.Docking)
                            continue;

                        m_stringManager.RemoveDisplay(CurrentLanguageID, display);

                        //
                        // Popup display should be removed from DisplayManager's list of all displays.
                        // Regular display should be moved to "detatched" state and be added to
                        // DisplayManager's list of detatched displays. This is the same implementation
                        // that is used by DetachDisplayCommandmethod.
                        //
                        if (display.IsPopup)
                        {
                            m_displays.RemoveAt(i);
                            // The display leaves the list before it is disposed.
                            display.Dispose();
                        }
                        else
                        {
                            CommandProcessor.RemoveDockDisplay(display);
                        }
                    }
                    return;
                }

                // In this branch the string manager forgets all displays in one call rather than
                // one by one.
                m_stringManager.RemoveAllDisplays(CurrentLanguageID);
                List<Display> dockDisplays = new List<Display>();
                foreach (Display display in m_displays)
                {
                    if (Docking.None == display.Docking)
                        continue;
                    if (display.IsBlank)
                        continue;
                    dockDisplays.Add(display);
                }

                // The docked displays were collected into a separate list first, so this loop does
                // not enumerate m_displays while RemoveDockDisplay runs.
                foreach (Display display in dockDisplays)
                {
                    CommandProcessor.RemoveDockDisplay(display);
                }
                dockDisplays.Clear();

                foreach (Display display in m_displays)
                {
                    display.Dispose();
                }
                m_displays.Clear();
            }
        }

        /// <summary>
        /// Removes and disposes the display under the lock. The shutdown command is queued
        /// afterwards, with the disposed display as its argument.
        /// </summary>
        public void RemoveDisplay(Display display)
        {
            lock (m_displays)
            {
                m_displays.Remove(display);
                m_stringManager.RemoveDisplay(CurrentLanguageID, display);
                display.Dispose();
            }
            RunDisplayCommand(display, false);
        }

        /// <summary>
        /// Climbs the Parent chain from the given element until it meets a Canvas that is some
        /// display's ContainerPanel. The type test is exact, so a Canvas subclass never matches. A
        /// non-FrameworkElement or the top of the tree ends the walk with null.
        /// </summary>
        public Display GetDisplayByChild(object child)
        {
            object current = child;
            while (current != null && current is FrameworkElement)
            {
                if (current.GetType() == typeof(Canvas))
                    lock (m_displays)
                    {

                        foreach (Display display in m_displays)
                        {
                            if (current == display.ContainerPanel)
                            {
                                return display;
                            }
                        }
                    }
                current = (current as FrameworkElement).Parent;
            }
            return null;
        }
        public Display GetDisplayByAreaAndName(string displayName, string areaName)
        {
            Display foundDisplay = null;
            // Both arguments are URL-decoded and trimmed before the case-insensitive compare.
            // Example: "Main%20Page " becomes "Main Page". The first match wins, and null means
            // none was found.
            string urlDecodedDisplayName = HttpUtility.UrlDecode(displayName).Trim();
            string urlDecodedAreaName = HttpUtility.UrlDecode(areaName).Trim();
            foreach (Display display in m_displays)
            {
                try
                {
                    if (0 == string.Compare(display.DisplayName, urlDecodedDisplayName, StringComparison.OrdinalIgnoreCase) &&
                        0 == string.Compare(display.AreaName, urlDecodedAreaName, StringComparison.OrdinalIgnoreCase))
                    {
                        foundDisplay = display;
                        break;
                    }
                }
                catch (UriFormatException)
                {
                }
            }
            return foundDisplay;
        }
        /// <summary>
        /// Exact, case-sensitive match on DisplaySettings.Id. A null or empty ID throws before the
        /// lock is taken.
        /// </summary>
        public Display GetDisplayByID(string displayID)
        {
            if (string.IsNullOrEmpty(displayID))
            {
                throw new ArgumentNullException("'displayID' is 'null' or empty.");
            }

            lock (m_displays)
            {
                foreach (Display display in m_displays)
                {
                    if (string.CompareOrdinal(display.DisplaySettings.Id, displayID) == 0)
                    {
                        return display;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds the first display with the given docking, searching from the front or, with
        /// mostInternal, from the back. For Docking.None popups are passed over; for any other
        /// docking the first match is returned. Returns null when nothing matches.
        /// </summary>
        public Display GetDockDisplay(Docking docking, bool mostInternal)
        {
            for (int i = 0; i < m_displays.Count; ++i)
            {
                // Example: with three displays and mostInternal true, the indexes visited are 2,
                // 1, 0.
                int index = mostInternal ? m_displays.Count - 1 - i : i;
                if (docking != m_displays[index].Docking)
                    continue;

                if (!m_displays[index].IsPopup || Docking.None != docking)
                    return m_displays[index];
            }
            return null;
        }
        /// <summary>
        /// Passes the same deltas to every docked display.
        /// </summary>
        public void ResizeDocks(double dX, double dY)
        {
            foreach (Display display in m_displays)
            {
                //don't resize center cells
                if (Docking.None == display.Docking)
                    continue;
                display.Resize(dX, dY);
            }
        }

        /// <summary>
        /// Always the US-English ID, so strings are never requested in another language.
        /// </summary>
        public long CurrentLanguageID
        {
            get { return US_EN_LOCALE_ID; }
        }
        #region Method Error Pages
        /// <summary>
        /// Uses the default caption for a connection failure.
        /// </summary>
        public void ShowErrorScreen(string errMsg, Uri uri)
        {
            ShowErrorScreen(errMsg, "Unable to connect to the Web application", uri);
        }

        /// <summary>
        /// An empty message does nothing. Off the UI thread the method re-posts itself. On the UI
        /// thread, a message holding the ErrorMsg span navigates the browser to the URI; otherwise
        /// a leading "ME:" is cut off and the info panel shows the text. Example: "ME:Denied" shows
        /// "Denied".
        /// </summary>
        public void ShowErrorScreen(string errMsg, string caption, Uri uri)
        {
            if (string.IsNullOrEmpty(errMsg))
                return;

            if (DisplayRoot.Dispatcher.CheckAccess())
            {
                // Navigation needs both the span and a URI; without a URI, the span text is shown
                // on the info panel.
                if (null != uri && -1 != errMsg.IndexOf("<span id=\"ErrorMsg\"", StringComparison.OrdinalIgnoreCase))
                {
                    HtmlPage.Window.Navigate(uri);
                }
                else
                {
                    if (errMsg.StartsWith("ME:"))
                    {
                        errMsg = errMsg.Substring(3);
                    }
                    InfoPanel.Visibility = Visibility.Visible;
                    DisplayRoot.Visibility = Visibility.Collapsed;
                    ResetScale();
                    InfoPanel.ShowErrorMessage(errMsg, caption);
                }
            }
            else
            {
                Current.DisplayRoot.Dispatcher.BeginInvoke(new Action<string, string, Uri>(this.ShowErrorScreen), errMsg, caption, uri);
            }
        }
        #endregion

        /// <summary>
        /// Starts the auto refresh timer.
        /// </summary>
        public void StartAutoRefreshTimer()
        {
            lock (m_displays)
            {
                // Starts only if the constructor got an auto-refresh interval, the timer is not
                // already running, and polling is still active.
                if ((null != m_autoRefreshTimer) && (false == m_autoRefreshTimer.IsEnabled) && m_bPollingLoopsActive)
                {
                    m_autoRefreshTimer.Start();
                }
            }
        }
        /// <summary>
        /// Stops the auto refresh timer.
        /// </summary>
        public void StopAutoRefreshTimer()
        {
            lock (m_displays)
            {
                if ((null != m_autoRefreshTimer) && m_autoRefreshTimer.IsEnabled)
                {
                    m_autoRefreshTimer.Stop();
                }
            }
        }
        /// <summary>Reloads the currently loaded display(s).</summary>
        public void ReloadCurrentDisplay()
        {
            bool bStopped = false;
            lock (m_displays)
            {
                if (m_bPollingLoopsActive)
                {
                    StopAllPollingLoops();
                    bStopped = true;
                }
            }

            if (bStopped)
            {
                ReloadCurrentDisplayInternal();
            }
        }

        /// <summary>
        /// Validates every item before sending anything. A null collection, item or
        /// ObjectReference, or an empty IID, throws; an empty collection returns quietly. It then
        /// resets the session inactivity timeout and sends the writes with the display path and ID.
        /// A WriteValuesClientData goes along as user state so the completed handler can match each
        /// result to its object by index.
        /// </summary>
        public void WriteValues(Display display, ObservableCollection<WRI> writeValueRequestInformationList)
        {
            if (display == null || writeValueRequestInformationList == null)
            {
                throw new ArgumentNullException("Either 'display' or 'writeValueRequestInformationList' is null.");
            }
            if (writeValueRequestInformationList.Count == 0)
            {
                return;
            }
            for (int i = 0; i < writeValueRequestInformationList.Count; ++i)
            {
                if (writeValueRequestInformationList[i] == null)
                {
                    throw new ArgumentNullException("'writeValueRequestInformationList[" + i + "]' is null.");
                }
                if (writeValueRequestInformationList[i].ObjectReference == null ||
                    String.IsNullOrEmpty(writeValueRequestInformationList[i].ObjectReference.IID))
                {
                    throw new ArgumentNullException("'writeValueRequestInformationList[" + i + "].ObjectReference' or its 'IID' field is null.");
                }
            }
            ResetSessionInactivityTimeout();
            using (new OperationContextScope(m_ldClient.InnerChannel))
            {
                if (!string.IsNullOrEmpty(SessionID))
                {
                    if (m_soapHeader == null)
                    {
                        m_soapHeader = ObraTraHelperClient.GetHeader(SessionID);
                    }
                    if (m_soapHeader != null)
                    {
                        OperationContext.Current.OutgoingMessageHeaders.Add(m_soapHeader);
                    }
                }
                // The path is area + "/" + display, with no leading slash and no application
                // prefix, unlike the historian path. Example: area "Plant" and display "Main" give
                // "Plant/Main".
                String strStringDisPlayName = display.AreaName;//get areaname and displayname 
                if (!strStringDisPlayName.EndsWith("/"))
                {
                    strStringDisPlayName += "/";
                }
                strStringDisPlayName += display.DisplayName;
                WriteValuesClientData writeValuesClientData = CreateWriteValueClientData(display, writeValueRequestInformationList);
                m_ldClient.WriteValuesAsync(strStringDisPlayName, display.DisplaySettings.Id, display.DisplayParameters, writeValueRequestInformationList, writeValuesClientData);
            }
        }

        /// <summary>
        /// Builds all state from the page address: host, virtual directory and scheme, then the
        /// live-data, historian and admin clients with their bindings, cookies and completed
        /// handlers, then the timers' intervals and Tick handlers. None of the timers is started
        /// here. A timerInterval of 0 keeps the default 250 ms. The auto-refresh timer exists only
        /// when autoRefreshInterval has a value.
        /// </summary>
        public DisplayManager(int timerInterval, int? autoRefreshInterval)
        {
            if (0 != timerInterval)
            {
                m_timerInterval = timerInterval;
            }
            m_ThreadDisplays = new Dictionary<int, Display>();
            // Sets BaseURL through the static setter.
            DocumentUri = HtmlPage.Document.DocumentUri;
            // m_vDir is every path segment except the last, each ending in "/". Example:
            // "/vp/obratra.aspx" gives "/vp/". It starts with "/", so endpoints combine as host
            // + "/" + "/vp/".
            m_host = HtmlPage.Document.DocumentUri.GetComponents(UriComponents.SchemeAndServer, UriFormat.Unescaped);
            // Example: "/vp/obratra.aspx" splits into "", "vp" and "obratra.aspx"; the loop below
            // drops the last part.
            string[] pathSegments = HtmlPage.Document.DocumentUri.GetComponents(UriComponents.Path, UriFormat.Unescaped).Split(new char[] { '/' });
            m_vDir = String.Empty;
            for (int i = 0; i < pathSegments.Length - 1; i++)
            {
                m_vDir = m_vDir + pathSegments[i] + "/";
            }
            // Only the scheme, passed to each GetBasicHttpBinding call.
            m_uriScheme = HtmlPage.Document.DocumentUri.GetComponents(UriComponents.Scheme, UriFormat.Unescaped);

            // All three services live under the same virtual directory, each at its own folder's
            // Service.asmx.
            EndpointAddress ldEndPoint = new EndpointAddress(string.Format(CultureInfo.InvariantCulture,
                "{0}/{1}LDServer/Service.asmx", m_host, m_vDir));
            BasicHttpBinding ldBinding = ObraTraHelperClient.GetBasicHttpBinding(m_uriScheme);
            // Replies may be up to Int32.MaxValue bytes. The live-data client gets shorter
            // timeouts (5 s to open and receive, 10 s to send) than the historian and admin
            // clients (15 s each).
            ldBinding.MaxReceivedMessageSize = Int32.MaxValue;
            ldBinding.MaxBufferSize = Int32.MaxValue;
            ldBinding.OpenTimeout = TimeSpan.FromSeconds(5);
            ldBinding.SendTimeout = TimeSpan.FromSeconds(10);
            ldBinding.ReceiveTimeout = TimeSpan.FromSeconds(5);
            m_ldClient = new RocketLiveDataServiceSoapClient(ldBinding, ldEndPoint);
            // Every client shares the page's cookie container, so the same cookies go with each
            // call.
            m_ldClient.CookieContainer = Cookies;
            m_ldClient.GetDataExCompleted += new EventHandler<GetDataExCompletedEventArgs>(LiveDataGetDataExCallbackHandler);
            m_ldClient.WriteValuesCompleted += new EventHandler<WriteValuesCompletedEventArgs>(LiveDataWriteValuesCallbackHandler);
            m_ldClient.GetWriteCompletionStatusCompleted += new EventHandler<GetWriteCompletionStatusCompletedEventArgs>(GetWriteCompletionStatusCallbackHandler);

            EndpointAddress hisEndPoint = new EndpointAddress(string.Format(CultureInfo.InvariantCulture,
                "{0}/{1}HistorianServer/Service.asmx", m_host, m_vDir));
            BasicHttpBinding hisBinding = ObraTraHelperClient.GetBasicHttpBinding(m_uriScheme);
            hisBinding.MaxReceivedMessageSize = Int32.MaxValue;
            hisBinding.MaxBufferSize = Int32.MaxValue;
            hisBinding.OpenTimeout = TimeSpan.FromSeconds(15);
            hisBinding.SendTimeout = TimeSpan.FromSeconds(15);
            hisBinding.ReceiveTimeout = TimeSpan.FromSeconds(15);
            m_hisClient = new HistorianWebServiceSoapClient(hisBinding, hisEndPoint);
            m_hisClient.CookieContainer = Cookies;
            m_hisClient.GetRealTimeDataCompleted += new EventHandler<GetRealTimeDataCompletedEventArgs>(GetFTHRealTimeDataCallbackHandler);
            m_hisClient.HistoricalRequestCompleted += new EventHandler<HistoricalRequestCompletedEventArgs>(HistoricalRequestCompleted);
            m_hisClient.GetHistoricalDataCompleted += new EventHandler<GetHistoricalDataCompletedEventArgs>(GetHistoricalDataCompleted);
            m_hisClient.GetTotalHistoricalTimeSpanCompleted += new EventHandler<GetTotalHistoricalTimeSpanCompletedEventArgs>(GetTotalHistoricalTimespanCompleted);

            EndpointAddress admEndPoint = new EndpointAddress(string.Format(CultureInfo.InvariantCulture,
                "{0}/{1}VPAdminServer/Service.asmx", m_host, m_vDir));
            BasicHttpBinding admBinding = ObraTraHelperClient.GetBasicHttpBinding(m_uriScheme);
            admBinding.MaxReceivedMessageSize = Int32.MaxValue;
            admBinding.MaxBufferSize = Int32.MaxValue;
            admBinding.OpenTimeout = TimeSpan.FromSeconds(15);
            admBinding.SendTimeout = TimeSpan.FromSeconds(15);
            admBinding.ReceiveTimeout = TimeSpan.FromSeconds(15);
            m_admClient = new ObraTraAdminWebServiceSoapClient(admBinding, admEndPoint);
            m_admClient.CookieContainer = Cookies;
            m_admClient.GetRunningViewApplicationCompleted += new EventHandler<ObraTra.Client.Util.VPAdminWebService.GetRunningViewApplicationCompletedEventArgs>(GetRunningViewApplicationCompleted);

            // The three polling timers start with the same interval; their Start methods reread
            // m_timerInterval later.
            m_FTHRealTimetimer.Interval = TimeSpan.FromMilliseconds(m_timerInterval);
            m_FTHRealTimetimer.Tick += new EventHandler(TimerFTHRealTimeCallbackHandler);
            m_timer.Interval = TimeSpan.FromMilliseconds(m_timerInterval);
            m_timer.Tick += new EventHandler(TimerCallbackHandler);
            m_getWriteCompletionStatusTimer.Interval = TimeSpan.FromMilliseconds(m_timerInterval);
            m_getWriteCompletionStatusTimer.Tick += new EventHandler(GetWriteCompletionStatusTimerCallbackHandler);
            // This instance handles its own licence events, which arrive on the UI thread.
            OnTryGetLicenseCompleted += LicenseResult;
            OnGetLicenseException += LicenseException;
            // The interval is in seconds, unlike the milliseconds of the polling timers.
            if (autoRefreshInterval.HasValue)
            {
                m_autoRefreshTimer = new DispatcherTimer();
                m_autoRefreshTimer.Interval = TimeSpan.FromSeconds(autoRefreshInterval.Value);
                m_autoRefreshTimer.Tick += new EventHandler(AutoRefreshTimerCallbackHandler);
            }
        }

        /// <summary>
        /// Must run before AddDisplay, RemoveDisplay or the live-data tick. The operation timeout
        /// starts at 10; UpdateOperationTimeout later replaces it with WebRequestCommandTimeout.
        /// </summary>
        public void CreateStringManager()
        {
            m_stringManager = new StringManager(this);
            if (m_stringManager != null)
            {
                m_stringManager.SetOperationTimeout(10);
            }
        }

        /// <summary>
        /// Rereads m_timerInterval, so a new TimerInterval applies from the next start.
        /// </summary>
        public void StartTimer()
        {
              m_timer.Interval = TimeSpan.FromMilliseconds(m_timerInterval);
               m_timer.Start();
        }
		
        public void StopTimer()
        {          
            m_timer.Stop();
        }

        /// <summary>
        /// An already running timer is left as it is, so repeated calls do not reset the wait.
        /// </summary>
        public void StartGetWriteCompletionStatusTimer()
        {
            lock (m_displays)
            {
                if (m_getWriteCompletionStatusTimer.IsEnabled)
                {
                    return;
                }
                m_getWriteCompletionStatusTimer.Interval = TimeSpan.FromMilliseconds(m_timerInterval);
                m_getWriteCompletionStatusTimer.Start();
            }
        }

        public void StopGetWriteCompletionStatusTimer()
        {
            lock (m_displays)
            {
                m_getWriteCompletionStatusTimer.Stop();
            }
        }

        /// <summary>
        /// Clears the polling flag and stops the live-data, historian and auto-refresh timers and
        /// LicenseUpdateManager. The write-status timer is not stopped here.
        /// </summary>
        public void StopAllPollingLoops()
        {
            lock (m_displays)
            {
                m_bPollingLoopsActive = false;
                StopTimer();
                StopHistorianTimer();
                StopAutoRefreshTimer();
                LicenseUpdateManager.Stop();
            }

        }
		
        /// <summary>
        /// Server-sent rates are ignored while fast calls remain. Example: with the default 30, the
        /// first 30 ticks keep the client interval; after that the server value is applied through
        /// TimerInterval.
        /// </summary>
        public void ChangeTimerInterval(int nServerTimerInterval)
        {
            //when number of fast tries remain, don't change timer interval
            if (m_numberOfFastLiveDataCalls > 0)
            {
                return;
            }
            this.TimerInterval = nServerTimerInterval;
        }

        /// <summary>
        /// Resets the operation timeout on the webservice proxy
        /// </summary>
        /// <param name="bInitial">If true, the old (saved) timeout is only reset if the new value is greater</param>
        public void UpdateOperationTimeout(bool bInitial)
        {
            TimeSpan timeout = TimeSpan.FromSeconds(WebRequestCommandTimeout);

            if (m_ldClient != null &&
                ((bInitial && (timeout > m_ldClient.InnerChannel.OperationTimeout)) ||
                 (!bInitial && (timeout != m_ldClient.InnerChannel.OperationTimeout))))
            {
                m_ldClient.InnerChannel.OperationTimeout = timeout;
            }
            if (m_stringManager != null)
            {
                m_stringManager.SetOperationTimeout(WebRequestCommandTimeout);
            }

        }
        /// <summary>
        /// Write-only. The value is stored atomically and the string manager is told about the new
        /// rate. The timers pick it up only when they are next started.
        /// </summary>
        public int TimerInterval
        {
            set
            {
                Interlocked.Exchange(ref m_timerInterval, value);
                try
                {
                    this.StringManager.NotifyClientPollingRateChanged(m_timerInterval);
                }
                finally { }

            }
        }

        /// <summary>
        /// Write-only; TimerCallbackHandler counts it down.
        /// </summary>
        public int NumberOfFastLiveDataCalls
        {
            set { Interlocked.Exchange(ref m_numberOfFastLiveDataCalls, value); }
        }

        public bool AllowClientIDToBeReused
        {
            get
            {
                // The comparand is one more than the value just read, so normally no exchange
                // happens and the stored value is returned atomically. Any non-zero value reads as
                // true.
                return !(Interlocked.CompareExchange(ref m_nAllowClientIDToBeReused,
                    m_nAllowClientIDToBeReused, m_nAllowClientIDToBeReused + 1) == 0);
            }
            set
            {
                Interlocked.Exchange(ref m_nAllowClientIDToBeReused, value ? 1 : 0);
            }
        }

        /// <summary>
        /// Seconds. A change has no effect until UpdateOperationTimeout runs.
        /// </summary>
        public int WebRequestCommandTimeout
        {
            get { return m_nWebRequestCommandTimeout; }
            set { m_nWebRequestCommandTimeout = value; }

        }
        /// <summary>
        /// Persisted settings: Silverlight kept them in the site's isolated storage settings; here
        /// each key is a file in the user's isolated storage.
        /// </summary>
        public static string GetProperty(string key)
        {
            // Returns the whole text of the file named by the key, or null when no such file
            // exists. The user store for this assembly is opened and disposed on every call.
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                if (!store.FileExists(key))
                {
                    return null;
                }
                using (StreamReader reader = new StreamReader(store.OpenFile(key, FileMode.Open)))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// CreateFile replaces any earlier file of that name, so the new value overwrites the old
        /// one.
        /// </summary>
        public static void SetProperty(string key, string value)
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForAssembly())
            using (StreamWriter writer = new StreamWriter(store.CreateFile(key)))
            {
                writer.Write(value);
            }
        }
        /// <summary>
        /// Null when the constructor got no auto-refresh interval; each use checks for that.
        /// </summary>
        private DispatcherTimer m_autoRefreshTimer = null;

        //wcf client, only one for serial over the top of polling
        RocketLiveDataServiceSoapClient m_ldClient;
        /// <summary>
        /// Created on first use by GetPingService and reused after that.
        /// </summary>
        ObraTraAdminPingWebServiceSoapClient m_pingService;
        /// <summary>
        /// Created on first use by GetCommandService and reused after that.
        /// </summary>
        ObraTraStringServiceSoapClient m_commandService;
        static string g_BaseURL;

        /// <summary>
        /// Matched case-insensitively by the DocumentUri setter.
        /// </summary>
        const string VPBASE_OBRATRA_ASPX_MATCH = "/obratra.aspx?";

        /// <summary>
        /// Starts true. StopAllPollingLoops sets it false, and within this class only the public
        /// setter sets it true again.
        /// </summary>
        bool m_bPollingLoopsActive = true;


        #region Polling

        /// <summary>
        /// True when the caller is on DisplayRoot's dispatcher thread.
        /// </summary>
        public static bool IsUIThread
        {
            get
            {
                return Current.DisplayRoot.Dispatcher.CheckAccess();
            }
        }

        /// <summary>
        /// Brings a popup to the front by removing its panel and adding it back last in
        /// DisplayRoot.Children, since later children are drawn above earlier ones. Null, non-popup
        /// displays and a popup that is already last are left alone.
        /// </summary>
        public void PopupOnTop(Display popup)
        {
            if (popup == null || !popup.IsPopup)
                return;

            //if it's already the top display, return
            if (popup.ContainerPanel == DisplayRoot.Children[DisplayRoot.Children.Count - 1])
                return;

            DisplayRoot.Children.Remove(popup.ContainerPanel);
            DisplayRoot.Children.Add(popup.ContainerPanel);
        }

        /// <summary>
        /// Groups the reply's items by object IID. Each object reference of an item becomes its own
        /// data item carrying the item's value, quality, time and property bag; the bag is copied
        /// once per item and shared. allGoodQuality turns false at the first item whose quality is
        /// not Good and stays false.
        /// </summary>
        void PopulateItemNameTable(LiveDataEx liveDataUpdate, DateTime liveDataBaseTime,
            ref bool allGoodQuality,
            ref Dictionary<string, ItemNameValue> itemNameTable)
        {
            foreach (LDIEx itm in liveDataUpdate.Itms)
            {
                // Each item's time is the reply's base time plus its TS in milliseconds. Example:
                // base 10:00:00.000 with TS 250 gives 10:00:00.250.
                DateTime liveTime = liveDataBaseTime.AddMilliseconds(itm.TS);
                if (allGoodQuality)
                {
                    if (itm.Q != (int)OpcQuality.Good)
                    {
                        allGoodQuality = false;
                    }
                }

                int idxPBag = 0;
                VPDataItemPropertyItem[] pBag = null;
                if (null != itm.PBag)
                {
                    // The array is sized from the bag count and filled in bag order.
                    pBag = new VPDataItemPropertyItem[itm.PBag.Count];
                    foreach (PI prop in itm.PBag)
                    {
                        VPDataItemPropertyItem propItem = new VPDataItemPropertyItem();
                        propItem.Value = prop.V;
                        propItem.PropertyName = prop.PN;
                        pBag[idxPBag++] = propItem;
                    }
                }

                // An item with several references feeds several IIDs.
                foreach (OR objRef in itm.O)
                {
                    ObraTraDataItem vpDataItem = new ObraTraDataItem();
                    vpDataItem.ItemName = objRef.IID;
                    vpDataItem.PropertyName = objRef.PID;
                    vpDataItem.Quality = itm.Q;
                    vpDataItem.Value = itm.V;
                    vpDataItem.TS = liveTime;
                    vpDataItem.PropertyBag = pBag;

                    ItemNameValue listItems;

                    // The first item seen for an IID is kept as LiveDataItem; later items for the
                    // same IID only add data items to its list.
                    if (!itemNameTable.TryGetValue(objRef.IID, out listItems))
                    {
                        listItems = new ItemNameValue();
                        listItems.LiveDataItem = itm;
                        listItems.ListOfObraTraDataItems = new List<ObraTraDataItem>();
                        itemNameTable[objRef.IID] = listItems;
                    }
                    listItems.ListOfObraTraDataItems.Add(vpDataItem);
                }
            }
        }

        /// <summary>
        /// Calls each IID's subscriber once, with all the data items collected for it.
        /// isApplyAnimations turns true after any subscriber returns normally. A throwing
        /// subscriber clears allGoodQuality and is reported through the info panel. An IID with no
        /// subscriber goes to TagSubscriber.AddTagSubscriber with its first live item.
        /// </summary>
        void NotifySubscribers(Dictionary<string, ItemNameValue> itemNameTable, Display display,
            ref bool isApplyAnimations, ref bool allGoodQuality)
        {
            foreach (string pIID in itemNameTable.Keys)
            {
                ItemNameValue listItems = itemNameTable[pIID];

                ITagValueUpdateSubscriber subscriber;
                // Be sure that we still have a valid subscriber because a control being updated
                // could potentially unsubscribe this subscriber before now.
                if (display.Connections.TryGetValue(pIID, out subscriber))
                {
                    // The user must return an empty collection if there are no items.
                    // I am assuming that the list itself is not null.
                    try
                    {
                        subscriber.OnValueChanged(listItems.ListOfObraTraDataItems);
                        isApplyAnimations = true;
                    }
                    catch (Exception e)
                    {
                        allGoodQuality = false;
                        this.InfoPanel.Dispatcher.BeginInvoke(new EventHandler<DisplayManagerEventArgs>(OnException), this,
                            new DisplayManagerEventArgs(
                                new DisplayManagerException("OnValueChanged handler with valid LiveData failed for the object \"" + pIID + "\":\r\n" + e.Message, e)));
                    }
                }
                else
                {
                    TagSubscriber.AddTagSubscriber(listItems.LiveDataItem, display);
                }
            }
        }
        /// <summary>
        /// Sends each connection a single item with Bad quality and a null value and property. The
        /// first subscriber that throws is reported and ends the loop, so later subscribers get
        /// nothing this time. allGoodQuality is always false afterwards.
        /// </summary>
        void NotifySubscribersOfBadQualityData(Display display, ref bool isApplyAnimations, ref bool allGoodQuality)
        {
            allGoodQuality = false;
            foreach (KeyValuePair<string, ITagValueUpdateSubscriber> pair in display.Connections)
            {
                try
                {
                    ObraTraDataItem vpDataItem = new ObraTraDataItem();
                    vpDataItem.ItemName = pair.Key;
                    vpDataItem.PropertyName = null;
                    vpDataItem.Quality = (int)OpcQuality.Bad;
                    vpDataItem.Value = null;
                    List<ObraTraDataItem> listObraTraDataItems = new List<ObraTraDataItem>();
                    listObraTraDataItems.Add(vpDataItem);
                    pair.Value.OnValueChanged(listObraTraDataItems);

                    // We call OnValueChanged so we have to animate.
                    isApplyAnimations = true;
                }
                catch (Exception e)
                {
                    allGoodQuality = false;
                    this.InfoPanel.Dispatcher.BeginInvoke(new EventHandler<DisplayManagerEventArgs>(OnException), this,
                        new DisplayManagerEventArgs(
                            new DisplayManagerException("OnValueChanged handler with no live data failed for object " + pair.Key, e)));
                    break;
                }
            }
        }
        /// <summary>
        /// The base time comes from the reply's TS string, parsed with the current culture, or is
        /// the local time when TS is missing. A reply with items fans them out per IID; a null
        /// reply, or one with no items, sends bad quality to every connection. Returns whether any
        /// subscriber was called successfully.
        /// </summary>
        bool UpdateConnections(LiveDataEx liveDataUpdate, Display display, ref bool allGoodQuality)
        {
            DateTime dataBaseTime;
            if ((null != liveDataUpdate) && (null != liveDataUpdate.TS))
            {
                dataBaseTime = DateTime.Parse(liveDataUpdate.TS);
            }
            else
            {
                dataBaseTime = DateTime.Now;
            }

            bool isApplyAnimations = false;

            if (null != liveDataUpdate && null != liveDataUpdate.Itms && liveDataUpdate.Itms.Count > 0)
            {
                Dictionary<string, ItemNameValue> itemNameTable = new Dictionary<string, ItemNameValue>();
                PopulateItemNameTable(liveDataUpdate, dataBaseTime, ref allGoodQuality, ref itemNameTable);
                NotifySubscribers(itemNameTable, display, ref isApplyAnimations, ref allGoodQuality);
            }
            else
            {
                NotifySubscribersOfBadQualityData(display, ref isApplyAnimations, ref allGoodQuality);
            }

            return isApplyAnimations;
        }
        /// <summary>
        /// Maps the server's severity text to a MessageType by exact, case-sensitive match; null or
        /// unknown text gives None.
        /// </summary>
        MessageType GetMessageType(string strSeverity)
        {
            MessageType eMsgType = MessageType.None;

            if (0 == string.CompareOrdinal(strSeverity, "Question"))
            {
                eMsgType = MessageType.Question;
            }
            else if (0 == string.CompareOrdinal(strSeverity, "Information"))
            {
                eMsgType = MessageType.Information;
            }
            else if (0 == string.CompareOrdinal(strSeverity, "Error"))
            {
                eMsgType = MessageType.Error;
            }
            else if (0 == string.CompareOrdinal(strSeverity, "Warning"))
            {
                eMsgType = MessageType.Warning;
            }
            else if (0 == string.CompareOrdinal(strSeverity, "ObraTra"))
            {
                eMsgType = MessageType.ObraTra;
            }
            else if (0 == string.CompareOrdinal(strSeverity, "Forbidden"))
            {
                eMsgType = MessageType.Forbidden;
            }
            return eMsgType;
        }
        /// <summary>
        /// Result of the WriteValues call itself. Only a result that HRESULT.FAILED reports as
        /// failed produces a status-bar line. The object's status subscriber, if it has one, hears
        /// about every result through OnWriteValuesComplete.
        /// </summary>
        void InformObjectAboutWriteValueCompletionStatus(Display display,
            string strObjectID, string strPropertyName, string strOperationInstanceID,
            OperationResult operationResult)
        {
            MessageType eMsgType;
            if (HRESULT.FAILED(operationResult.hr))
            {
                eMsgType = GetMessageType(operationResult.bstrSeverity);
                if (!String.IsNullOrEmpty(operationResult.bstrStatusMessage))
                {
                    this.StatusBar.AddStatusItem(
                        new Status(eMsgType,
                            strObjectID + ": Returned status: " + HRESULT.ToString(operationResult.hr) +
                            "  Reason: " + operationResult.bstrStatusMessage,
                            operationResult.bstrStatusMessageDetails));
                }
                else
                {
                    this.StatusBar.AddStatusItem(
                        new Status(eMsgType,
                            strObjectID + ": Returned status: " + HRESULT.ToString(operationResult.hr),
                            null));
                }
            }
            ITagStatusSubscriber subscriber;
            if (display.TagStatusSubscribers.TryGetValue(strObjectID, out subscriber))
            {
                try
                {
                    List<DataItemWriteValueCompletionStatus> listWriteValueCompletionStatus = new List<DataItemWriteValueCompletionStatus>();
                    DataItemWriteValueCompletionStatus writeValueCompletionStatus = new DataItemWriteValueCompletionStatus()
                    {
                        PropertyName = strPropertyName,
                        OperationInstanceID = strOperationInstanceID,
                        Status = operationResult.hr,
                        StatusMessage = operationResult.bstrStatusMessage,
                        StatusMessageDetails = operationResult.bstrStatusMessageDetails,
                        Severity = operationResult.bstrSeverity
                    };
                    listWriteValueCompletionStatus.Add(writeValueCompletionStatus);
                    subscriber.OnWriteValuesComplete(listWriteValueCompletionStatus);
                }
                catch (Exception e)
                {
                    this.InfoPanel.Dispatcher.BeginInvoke(new EventHandler<DisplayManagerEventArgs>(OnException), this,
                        new DisplayManagerEventArgs(
                            new DisplayManagerException("OnWriteValuesComplete handler threw an exception for object \"" + strObjectID + "\":\r\n" + e.Message, e)));
                }
            }
        }
        /// <summary>
        /// Final write status from the completion poll. An hr of exactly 0 reports success on the
        /// status bar; any other value reports the status with the server's severity. The
        /// subscriber then gets OnWriteComplete.
        /// </summary>
        void InformObjectAboutWriteCompletionStatus(Display display,
            string strObjectID, string strPropertyName, string strOperationInstanceID,
            OperationResult operationResult)
        {
            MessageType eMsgType = GetMessageType(operationResult.bstrSeverity);
            if (0 == operationResult.hr)
            {
                this.StatusBar.AddStatusItem(
                    new Status(MessageType.None, strObjectID + ": Value was written successfully.", null));
            }
            else
            {
                if (!String.IsNullOrEmpty(operationResult.bstrStatusMessage))
                {
                    this.StatusBar.AddStatusItem(new Status(
                        eMsgType,
                        strObjectID + ": Returned status: " + HRESULT.ToString(operationResult.hr) + "  Reason: " + operationResult.bstrStatusMessage,
                        operationResult.bstrStatusMessageDetails));
                }
                else
                {
                    this.StatusBar.AddStatusItem(new Status(
                        eMsgType,
                        strObjectID + ": Returned status: " + HRESULT.ToString(operationResult.hr),
                        null));
                }
            }
            ITagStatusSubscriber subscriber;
            if (display.TagStatusSubscribers.TryGetValue(strObjectID, out subscriber))
            {
                try
                {
                    List<DataItemWriteValueCompletionStatus> listWriteValueCompletionStatus = new List<DataItemWriteValueCompletionStatus>();
                    DataItemWriteValueCompletionStatus writeValueCompletionStatus = new DataItemWriteValueCompletionStatus()
                    {
                        PropertyName = strPropertyName,
                        OperationInstanceID = strOperationInstanceID,
                        Status = operationResult.hr,
                        StatusMessage = operationResult.bstrStatusMessage,
                        StatusMessageDetails = operationResult.bstrStatusMessageDetails,
                        Severity = operationResult.bstrSeverity
                    };
                    listWriteValueCompletionStatus.Add(writeValueCompletionStatus);
                    subscriber.OnWriteComplete(listWriteValueCompletionStatus);
                }
                catch (Exception e)
                {
                    this.InfoPanel.Dispatcher.BeginInvoke(new EventHandler<DisplayManagerEventArgs>(OnException), this,
                        new DisplayManagerEventArgs(
                            new DisplayManagerException("OnWriteComplete handler threw an exception for object \"" + strObjectID + "\":\r\n" + e.Message, e)));
                }
            }
        }
        /// <summary>
        /// Names for a status message. The pending entry saved for this operation wins; otherwise
        /// the server's own values are used, with its display ID in place of a name. Any name that
        /// is still empty becomes Resource.Undefined.
        /// </summary>
        void GetDisplayAndObjectReferenceNames(WriteValueStatus writeValueStatus,
            out string strDisplayName, out string strObjectName, out string strPropertyName)
        {
            lock (m_displays)
            {
                PendingWriteCompletionEntry pendingWriteCompletionEntry;
                // The saved entry holds the names the display used when the write was made.
                if (m_PendingWriteCompletions.TryGetValue(writeValueStatus.bstrOperationInstanceID, out pendingWriteCompletionEntry))
                {
                    strDisplayName = pendingWriteCompletionEntry.DisplayName;
                    strObjectName = pendingWriteCompletionEntry.ObjectReference.IID;
                    strPropertyName = pendingWriteCompletionEntry.ObjectReference.PID;
                }
                else
                {
                    strDisplayName = writeValueStatus.bstrDisplayID;
                    strObjectName = writeValueStatus.ObjectReference.IID;
                    strPropertyName = writeValueStatus.ObjectReference.PID;
                }
            }
            if (String.IsNullOrEmpty(strDisplayName))
            {
                strDisplayName = Resource.Undefined;
            }
            if (String.IsNullOrEmpty(strObjectName))
            {
                strObjectName = Resource.Undefined;
            }
            if (String.IsNullOrEmpty(strPropertyName))
            {
                strPropertyName = Resource.Undefined;
            }
        }

        /// <summary>
        /// Experimentally, this seems to help limit cache file creation in Silverlight so that the below bug in Silverlight
        ///     doesn't kick in, leading to the following error: 
        ///     "<comObject> COM failure" Hr=80004005
        /// Known internet bugs:
        /// 1. http://social.msdn.microsoft.com/Forums/cs-CZ/71132fc6-f5b8-4b1f-abd9-148062b00bcf/comobject-com-failure-hr80004005?forum=silverlight ("It seems like reached max IE Silverlight Isolated Storage Permission which is set to 1MB")
        /// 2. http://social.msdn.microsoft.com/forums/en-US/silverlight/thread/d87bfc7c-1073-41f5-8255-dc78a2eaa2e0
        ///     I saw this as something users can mitigate by setting the limit higher.
        /// 3. http://social.msdn.microsoft.com/forums/en-US/silverlight/thread/46affd3b-40b6-4cb9-bf38-39be3e8f5903
        ///     Gives specific 1MB to 5MB workaround
        /// </summary>
        [Obsolete("Verify that the Silverlight-temporary-file issue (XCP*.tmp files) is fixed in a new version of Silverlight (the current version is 4.0.50826.0")]
        void CleanupSilverlightTempFiles()
        {
            // Forces a full collection on each call; both reply handlers call this once per reply.
            GC.Collect();
        }
        /// <summary>
        /// Handles all LiveData updates from RNA.
        /// </summary>
        void LiveDataGetDataExCallbackHandler(object stateObj, GetDataExCompletedEventArgs ea)
        {
            try
            {
                if (ea.Result == null)
                {
                }
            }
            catch
            {
                try
                {
                    // The display from the user state gets a null update, which takes the
                    // bad-quality path. It is then marked Available, because TimerCallbackHandler
                    // only polls Available displays.
                    Display errDisplay = ea.UserState as Display;
                    bool errAllGoodQuality = false;
                    UpdateConnections(null, errDisplay, ref errAllGoodQuality);
                    errDisplay.State = DisplayState.Available;
                    return;
                }
                catch
                {
                }
            }

            if (ea.Cancelled)
            {
                Trace.WriteLine("LiveDataGetDataExCallbackHandler( ): The call to GetDataEx( ) was cancelled.");
                return;
            }

            if (ea.Error != null)
            {
                Trace.WriteLine("LiveDataGetDataExCallbackHandler( ): The call to GetDataEx( ) returned an error. Exception: " + ea.Error.Message);
                return;
            }


            IObraTra vp = Application.Current as IObraTra;
            if (vp != null && vp.ShuttingDown)
            {
                return;
            }

            LiveDataEx liveDataUpdate = ea.Result;
            Display display = ea.UserState as Display;
            StringBuilder err;

            // A non-zero St disables live data for this display, so TimerCallbackHandler skips it
            // from then on, and shows an error dialog with the code. The reply is still applied
            // below.
            if (liveDataUpdate.St != 0)
            {
                err = new StringBuilder();
                err.AppendFormat(string.Format("LiveDataGetDataExCallbackHandler: GetDataEx() returned an error 0x{0:x8}. Message: {1}", liveDataUpdate.St, liveDataUpdate.STxt));
                Trace.WriteLine(err.ToString());
                display.LiveDataDisabled = true;

                CommandQueue.ShowDialogMessage(string.Format(Resource.LiveDateErrMsg, liveDataUpdate.St), MessageType.Error);
            }
            bool allGoodQuality = true;

            if ((null == display) ||
                (null == display.ContainerPanel))
            {
                this.InfoPanel.Dispatcher.BeginInvoke(new EventHandler<DisplayManagerEventArgs>(OnException), this,
                    new DisplayManagerEventArgs(new DisplayManagerException("GetDataEx( ) LiveData callback returned empty display object")));
            }
            else if (false == display.ContainerPanel.Dispatcher.CheckAccess())
            {
                return;
            }
            // Computed against PreviousLiveData before the connections are updated;
            // PreviousLiveData is replaced only at the end.
            display.AnimateCoordinatorsNeedReplay = GetAnimateCoordinatorsNeedReplay(display, liveDataUpdate);
            Trace.WriteLine("GetAnimateCoordinatorsNeedReplay end. # of AC:" + display.AnimateCoordinatorsNeedReplay.Count);
            bool isApplyAnimations = UpdateConnections(liveDataUpdate, display, ref allGoodQuality);

            // Once a reply to a request with properties comes back with all items Good, this
            // display stops asking for properties.
            if (allGoodQuality && m_getProperties)
                display.IsAllDataQualityGoodWithProperties = true;

            UIElementCollection children;
            Panel side;

            // When any coordinator needs a replay, every group control one level inside each child
            // panel, or inside a popup's content panel, re-applies its wireframe with false.
            if (display.AnimateCoordinatorsNeedReplay.Count > 0)
            {
                children = display.ContainerPanel.Children;
                foreach (UIElement child in children)
                {
                    // A PopupDisplay child is searched through its content panel.
                    side = child as Panel;
                    if (null == side && child as PopupDisplay != null)
                        side = (child as PopupDisplay).GetContent() as Panel;
                    if (null != side)
                    {
                        foreach (UIElement grandchild in side.Children)
                        {
                            ICompoundControl group = grandchild as ICompoundControl;
                            if (group != null && group.IsGroup)
                            {
                                group.ApplyWireframe(false, display);
                            }
                        }
                    }
                }
            }


            // Every coordinator runs ApplyAnimations before any of them runs
            // ApplyNonTransformAnimation.
            if (isApplyAnimations)
            {
                foreach (AnimateCoordinator ac in display.AnimateCoordinatorsNeedReplay.Values)
                    ac.ApplyAnimations();
                foreach (AnimateCoordinator ac in display.AnimateCoordinatorsNeedReplay.Values)
                    ac.ApplyNonTransformAnimation();
            }

            // LastUpdated plus the display's UpdateRate decides when TimerCallbackHandler polls
            // this display again.
            display.LastUpdated = DateTime.Now;
            display.State = DisplayState.Available;
            display.PreviousLiveData = liveDataUpdate;

            CleanupSilverlightTempFiles();
        }

        /// <summary>
        /// Completion of WriteValuesAsync. Results line up with the request by index: result i
        /// belongs to ObjectReferences[i] and OperationInstanceIDs[i] of the client data. Each
        /// result is reported at once. A succeeded result is stored in m_PendingWriteCompletions
        /// under its operation ID, and the completion poll starts if anything is pending.
        /// </summary>
        void LiveDataWriteValuesCallbackHandler(object stateObj, WriteValuesCompletedEventArgs ea)
        {
            try
            {
                // Reading ea.Result throws when the call did not succeed; the catch logs that and
                // returns.
                if (ea.Result == null)
                {
                    Trace.WriteLine("LiveDataWriteValuesCallbackHandler( ) returned a 'null' result.");
                    return;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("LiveDataWriteValuesCallbackHandler( ): Exception while atempting to access 'ea.Result'. Details: " + e.ToString());
                return;
            }

            if (ea.Cancelled)
            {
                Trace.WriteLine("LiveDataWriteValuesCallbackHandler( ): The call to WriteValues( ) was cancelled.");
                return;
            }

            if (ea.Error != null)
            {
                Trace.WriteLine("LiveDataWriteValuesCallbackHandler( ): The call to WriteValues( ) returned an error. Exception: " + ea.Error.Message);
                return;
            }

            IObraTra vp = Application.Current as IObraTra;
            if (vp != null && vp.ShuttingDown)
            {
                return;
            }

            // UserState is the WriteValuesClientData built in WriteValues.
            WriteValuesClientData writeValuesClientData = ea.UserState as WriteValuesClientData;
            if (writeValuesClientData == null)
            {
                Trace.WriteLine("LiveDataWriteValuesCallbackHandler( ): 'writeValuesClientData' is null.");
                return;
            }

            ObservableCollection<OperationResult> writeValueResults = ea.Result;
            // idx also advances for null results, so later results keep their positions. Example:
            // results [ok, null, fail] map to entries 0, 1 and 2, and entry 1 is skipped.
            int idx = 0;
            if (writeValueResults != null)
            {
                foreach (OperationResult operationResult in writeValueResults)
                {
                    if (operationResult != null)
                    {
                        String strObjectID = writeValuesClientData.ObjectReferences[idx].IID;
                        String strPropertyName = writeValuesClientData.ObjectReferences[idx].PID;
                        String strOperationInstanceID = writeValuesClientData.OperationInstanceIDs[idx];

                        this.InformObjectAboutWriteValueCompletionStatus(
                            writeValuesClientData.Display, strObjectID, strPropertyName,
                            strOperationInstanceID, operationResult);
                        // Terminal (failed) statuses don't have to (and in fact cannot be)
                        // tracked anymore.
                        if (HRESULT.SUCCEEDED(operationResult.hr))
                        {
                            lock (m_displays)
                            {
                                m_PendingWriteCompletions[writeValuesClientData.OperationInstanceIDs[idx]] =
                                    new PendingWriteCompletionEntry()
                                    {
                                        DisplayID = writeValuesClientData.Display.DisplayInstanceId,
                                        DisplayName = writeValuesClientData.Display.DisplayName,
                                        ObjectReference = writeValuesClientData.ObjectReferences[idx]
                                    };
                            }
                        }
                    }
                    ++idx;
                }
                lock (m_displays)
                {
                    if (m_PendingWriteCompletions.Count > 0)
                    {
                        this.StartGetWriteCompletionStatusTimer();
                    }
                }
            }
        }
        /// <summary>Handles callback for GetWriteCompletionStatus.</summary>
        void GetWriteCompletionStatusCallbackHandler(object sender, GetWriteCompletionStatusCompletedEventArgs ea)
        {
            try
            {
                if (ea.Result == null)
                {
                    Trace.WriteLine("GetWriteCompletionStatusCallbackHandler( ) returned a 'null' result.");
                    this.StartGetWriteCompletionStatusTimer();
                    return;
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("GetWriteCompletionStatusCallbackHandler( ): Exception while atempting to access 'ea.Result'. Details: " + e.ToString());
                this.StartGetWriteCompletionStatusTimer();
                return;
            }
            if (ea.Cancelled)
            {
                Trace.WriteLine("GetWriteCompletionStatusCallbackHandler( ): The call to GetWriteCompletionStatus( ) was cancelled.");
                return;
            }
            if (ea.Error != null)
            {
                Trace.WriteLine("GetWriteCompletionStatusCallbackHandler( ): The call to GetWriteCompletionStatus( ) returned an error. Exception: " + ea.Error.Message);
                this.StartGetWriteCompletionStatusTimer();
                return;
            }

            try
            {
                foreach (WriteValueStatus writeValueStatus in ea.Result)
                {
                    if (writeValueStatus.writeValueResult.hr == 307201) // write status undetermined
                    {
                        string strDisplayName;
                        string strObjectName;
                        string strPropertyName;
                        GetDisplayAndObjectReferenceNames(writeValueStatus, out strDisplayName, out strObjectName, out strPropertyName);
                        StatusBar.WriteInfoMessage(
                            string.Format(Resource.WriteOperationCompletionStatusUndetermined, strDisplayName, strObjectName, strPropertyName));
                        bool isReadyForRemoval = false;

                        lock (m_displays)
                        {
                            isReadyForRemoval = m_PendingWriteCompletions.Remove(writeValueStatus.bstrOperationInstanceID);
                        }
                    }
                    else if (writeValueStatus.writeValueResult.hr == 307202) // write status outstanding
                    {
                        // Still waiting for the final status; keep the entry pending.
                    }
                    else
                    {
                        string strDisplayName;
                        string strObjectName;
                        string strPropertyName;
                        // Looked up by the display ID the server reports; null means the display
                        // is no longer in the list.
                        Display display = this.GetDisplayByID(writeValueStatus.bstrDisplayID);
                        if (display == null)
                        {
                            // the display has been closed, we can't use the stored object/tag combo
                            // We can't group these errors since we won't know which to display with.
                            GetDisplayAndObjectReferenceNames(writeValueStatus, out strDisplayName, out strObjectName, out strPropertyName);
                            if (!String.IsNullOrEmpty(writeValueStatus.writeValueResult.bstrStatusMessage))
                            {
                                MessageType msgType = GetMessageType(writeValueStatus.writeValueResult.bstrSeverity);
                                this.StatusBar.AddStatusItem(new Status(
                                        msgType,
                                        string.Format(Resource.WriteOperationCompletionStatusEx,
                                            strDisplayName, strObjectName, strPropertyName,
                                            HRESULT.ToString(writeValueStatus.writeValueResult.hr),
                                            writeValueStatus.writeValueResult.bstrStatusMessage),
                                        writeValueStatus.writeValueResult.bstrStatusMessageDetails
                                        ));
                            }
                            else
                            {
                                // Without a server message, the type comes from the HRESULT alone:
                                // succeeded gives Information and failed gives Error.
                                MessageType msgType = HRESULT.SUCCEEDED(writeValueStatus.writeValueResult.hr) ? MessageType.Information : MessageType.Error;
                                this.StatusBar.AddStatusItem(new Status(
                                        msgType,
                                        string.Format(Resource.WriteOperationCompletionStatus,
                                            strDisplayName, strObjectName, strPropertyName,
                                            HRESULT.ToString(writeValueStatus.writeValueResult.hr)
                                            ),
                                        null
                                        ));
                            }
                        }
                        else
                        {
                            this.InformObjectAboutWriteCompletionStatus(display, writeValueStatus.ObjectReference.IID,
                                    writeValueStatus.ObjectReference.PID,
                                    writeValueStatus.bstrOperationInstanceID,
                                    writeValueStatus.writeValueResult);
                        }

                        bool isReadyForRemoval = false;
                        lock (m_displays)
                        {
                            isReadyForRemoval = m_PendingWriteCompletions.Remove(writeValueStatus.bstrOperationInstanceID);
                        }
                    }
                }
            }
            finally
            {
                // Runs even if reporting throws. The next tick stops the timer again if no entries
                // remain.
                this.StartGetWriteCompletionStatusTimer();
            }
        }
        /// <summary>
        /// This method is intended to be used only by AEGenericDisplayCommand class to add pending completion entries for objects restored on display.
        /// </summary>
        public void AddPendingWriteCompletionEntries(List<string> strOperationInstanceIDs, List<PendingWriteCompletionEntry> pendingWriteCompletionEntries)
        {
            // Every list is checked before the table changes, so a bad entry leaves the table
            // untouched. The two lists pair up by index, and an ID that is already present is
            // overwritten.
            if ((strOperationInstanceIDs == null) || (strOperationInstanceIDs.Count == 0))
            {
                throw new ArgumentNullException("'strOperationInstanceIDs' is null or empty.");
            }
            if ((pendingWriteCompletionEntries == null) || (pendingWriteCompletionEntries.Count == 0))
            {
                throw new ArgumentNullException("'pendingWriteCompletionEntries' is null or empty.");
            }
            if (strOperationInstanceIDs.Count != pendingWriteCompletionEntries.Count)
            {
                throw new ArgumentException("strOperationInstanceIDs.Length != pendingWriteCompletionEntries.Length");
            }
            for (int i = 0; i < strOperationInstanceIDs.Count; ++i)
            {
                if (String.IsNullOrEmpty(strOperationInstanceIDs[i]))
                {
                    throw new ArgumentNullException("'strOperationInstanceIDs[" + i + "]' is null or empty.");
                }
                if (String.IsNullOrEmpty(pendingWriteCompletionEntries[i].DisplayID))
                {
                    throw new ArgumentNullException("'pendingWriteCompletionEntries[" + i + "].DisplayID' is null or empty.");
                }
                if (String.IsNullOrEmpty(pendingWriteCompletionEntries[i].DisplayName))
                {
                    throw new ArgumentNullException("'pendingWriteCompletionEntries[" + i + "].DisplayName' is null or empty.");
                }
                if (String.IsNullOrEmpty(pendingWriteCompletionEntries[i].ObjectReference.IID))
                {
                    throw new ArgumentNullException("'pendingWriteCompletionEntries[" + i + "].ObjectReference.IID' is null or empty.");
                }
            }
            lock (m_displays)
            {
                for (int i = 0; i < strOperationInstanceIDs.Count; ++i)
                {
                    m_PendingWriteCompletions[strOperationInstanceIDs[i]] = pendingWriteCompletionEntries[i];
                }
            }
        }
        /// <summary>
        /// Moves every pending entry out and clears the table; both lists stay null when nothing is
        /// pending. The Keys and Values of an unchanged Dictionary enumerate in matching order, so
        /// index i of each list belongs together.
        /// </summary>
        public void ExtractPendingWriteCompletionEntries(out List<string> operationInstanceIDs, out List<PendingWriteCompletionEntry> pendingWriteCompletions)
        {
            operationInstanceIDs = null;
            pendingWriteCompletions = null;
            lock (m_displays)
            {
                if ((m_PendingWriteCompletions != null) && (m_PendingWriteCompletions.Count > 0))
                {
                    operationInstanceIDs = new List<string>();
                    pendingWriteCompletions = new List<PendingWriteCompletionEntry>();

                    foreach (string strOperationInstanceID in m_PendingWriteCompletions.Keys)
                    {
                        operationInstanceIDs.Add(strOperationInstanceID);
                    }
                    foreach (PendingWriteCompletionEntry pendingWriteCompletionEntry in m_PendingWriteCompletions.Values)
                    {
                        pendingWriteCompletions.Add(pendingWriteCompletionEntry);
                    }
                    m_PendingWriteCompletions.Clear();
                }
            }
        }

        /// <summary>
        /// Called each time the info panel replaces the displays.
        /// </summary>
        public void ResetScale()
        {
            if (null != CtrlScale)
            {
                CtrlScale.ScaleX = 1;
                CtrlScale.ScaleY = 1;
            }
        }

        /// <summary>
        /// Closes every Popup placed directly in DisplayArea, last to first, but only when
        /// DisplayRoot is already collapsed. LicenseResult and SessionHasExpired collapse it just
        /// before calling.
        /// </summary>
        public void HideDisplayRoot()
        {
            if (DisplayRoot.Visibility == Visibility.Collapsed)
            {
                for (int i = DisplayArea.Children.Count - 1; i >= 0; i--)
                {
                    Popup display = DisplayArea.Children[i] as Popup;
                    if (null != display)
                    {
                        display.IsOpen = false;
                    }
                }
            }
        }

        /// <summary>
        /// Live-data tick. The timer is stopped at the start and restarted at the end, also after
        /// an exception or when nothing was due, but not once polling has stopped. A display is
        /// polled when its live data is enabled, it has connections (or this is the first pass), it
        /// is Available and its UpdateRate has passed. Separately, its strings are refreshed
        /// whenever its EVState is Available.
        /// </summary>
        private void TimerCallbackHandler(object sender, EventArgs ea)
        {
            StopTimer();

            lock (m_displays)
            {
                if (!m_bPollingLoopsActive)
                {
                    return;
                }

                try
                {
                    foreach (Display display in m_displays)
                    {
                        bool isDisplayVisible =
                            ((0 < display.Connections.Count) || m_FirstLDPCall);
                        bool isStateAvailable = (DisplayState.Available == display.State);
                        if (!display.LiveDataDisabled)
                        {
                            if (isDisplayVisible && isStateAvailable)
                            {
                                // Example: LastUpdated 10:00:00.000 with UpdateRate 1000 means no
                                // request before 10:00:01.000.
                                if (display.LastUpdated.AddMilliseconds(display.DisplaySettings.UpdateRate) < DateTime.Now)
                                {
                                    display.State = DisplayState.AwaitingUpdates;
                                    // StartTick is set at the first request and not reset here, so
                                    // the 30-second window counts from the display's first poll.
                                    if (display.StartTick == 0)
                                    {
                                        display.StartTick = DateTime.Now.Ticks;
                                    }
                                    // retry Get properties within Frames request timeout (30 seconds)
                                    if (((DateTime.Now.Ticks - display.StartTick) > GET_PROPERTIES_TIME_OUT))
                                        display.IsRetryGetPropertiesTimeout = true;

                                    // Request properties at most once a second until the timeout or good data arrives
                                    m_getProperties = true;
                                    // Properties are left out when the display has no tag
                                    // properties, the window has passed, good data has arrived, or
                                    // the last try was at most one second ago. Example: tries at
                                    // 0.0 s and 0.6 s send properties only with the first; the
                                    // next is allowed once more than 1 s has passed.
                                    if (!display.DisplaySettings.HasTagProperties ||
                                        display.IsRetryGetPropertiesTimeout ||
                                        display.IsAllDataQualityGoodWithProperties ||
                                        (DateTime.Now.Ticks - display.LastTryTick <= TICKS_FOR_A_SECOND))
                                        m_getProperties = false;
                                    else
                                        display.LastTryTick = DateTime.Now.Ticks;

                                    // One scope per display, so each GetDataEx message carries the
                                    // header.
                                    using (new OperationContextScope(m_ldClient.InnerChannel))
                                    {
                                        if (!string.IsNullOrEmpty(SessionID))
                                        {
                                            if (m_soapHeader == null)
                                            {
                                                m_soapHeader = ObraTraHelperClient.GetHeader(SessionID);
                                            }
                                            if (m_soapHeader != null)
                                            {
                                                OperationContext.Current.OutgoingMessageHeaders.Add(m_soapHeader);
                                            }
                                        }

                                        // Same area + "/" + name path as in WriteValues.
                                        string displayName = display.AreaName;
                                        if (!displayName.EndsWith("/"))
                                        {
                                            displayName += "/";
                                        }
                                        displayName += display.DisplayName;

                                        // Task 2141
                                        m_ldClient.GetDataExAsync(displayName, display.DisplaySettings.Id, display.DisplayParameters, m_getProperties, display);
                                    }
                                }
                            }

                            // The string refresh runs even when no live-data request was due on
                            // this tick, as long as live data is enabled.
                            if (display.EVState == EVDisplayState.Available)
                            {
                                display.EVState = EVDisplayState.AwaitingUpdates;

                                // Task 2147
                                m_stringManager.UpdateDisplay(CurrentLanguageID, display);
                            }
                        }
                    }

                    // Cleared only after a pass that threw nothing.
                    m_FirstLDPCall = false;
                }
                catch (Exception e)
                {
                    OnException(this, new DisplayManagerEventArgs(e));
                }
            }
            // Lowers the fast-call budget by one per tick until it reaches 0; after that,
            // ChangeTimerInterval may apply server rates.
            int nCount = m_numberOfFastLiveDataCalls;
            if (nCount > 0)
            {
                NumberOfFastLiveDataCalls = nCount - 1;
            }
            StartTimer();
        }

        /// <summary>
        /// Shared error sink: it hides the displays and shows the exception's message on the info
        /// panel. It must run on the UI thread, so the handlers that run elsewhere post it through
        /// a dispatcher.
        /// </summary>
        void OnException(object sender, DisplayManagerEventArgs e)
        {
            DisplayRoot.Visibility = Visibility.Collapsed;
            InfoPanel.Visibility = Visibility.Visible;
            InfoPanel.Message = e.Exception.Message;
        }

        /// <summary>Handles callback for ResetSessionInactivityTimeout.</summary>
        void ResetSessionInactivityTimeoutCallbackHandler(object sender, ResetSessionTimeoutCompletedEventArgs ea)
        {
            // The outcome is only traced; a failed reset changes nothing here.
            if (ea.Cancelled)
            {
                Trace.WriteLine("ResetSessionInactivityTimeoutCallbackHandler( ): The call to ResetSessionTimeout( ) was cancelled.");
                return;
            }

            if (ea.Error != null)
            {
                Trace.WriteLine("ResetSessionInactivityTimeoutCallbackHandler( ): The call to ResetSessionTimeout( ) returned an error. Exception: " + ea.Error.Message);
                return;
            }
            else if (ea.Result != Framework.ObraTraPingService.ConfigServiceStatusCode.Success)
            {
                Trace.WriteLine("ResetSessionInactivityTimeoutCallbackHandler( ): The call to ResetSessionTimeout( ) returned an error. ConfigServiceStatusCode: " + ea.Result);
                return;
            }
        }
        /// <summary>
        /// Reports the outcome of Execute on the status bar, then raises OnProcessExecuteCompleted
        /// in every case, including cancels and errors.
        /// </summary>
        private void ExecuteCallbackHandler(object sender, ExecuteCompletedEventArgs ea)
        {
            if (ea.Cancelled)
            {
                Trace.WriteLine("ExecuteCallbackHandler( ): The call to Execute( ) was cancelled.");
                StatusBar.WriteWarningMessage("The call to Execute was cancelled");
            }
            else if (ea.Error != null)
            {
                Trace.WriteLine("ExecuteCallbackHandler( ): The call to Execute( ) returned an error. Exception: " + ea.Error.Message);
                StatusBar.WriteErrorMessage("The call to Execute returned an error", ea.Error.Message);
            }
            else if (ea.Result != Framework.ObraTraStringService.SSSC.Success)
            {
                Trace.WriteLine("ExecuteCallbackHandler( ): The call to Execute( ) returned an error. Status Code: " + ea.Result);
                StatusBar.WriteErrorMessage("The call to Execute returned an error: " + ea.Result);
            }
            else
            {
                StatusBar.WriteInfoMessage("The call to Execute was successful");
            }
            if (OnProcessExecuteCompleted != null)
            {
                OnProcessExecuteCompleted();
            }
        }
        public event ProcessExecuteCompleted OnProcessExecuteCompleted;

        /// <summary>
        /// Write-status tick. It stops the timer, then sends every pending operation ID in one
        /// request. With nothing pending, the timer stays stopped until a new write result restarts
        /// it. If sending throws, the timer is restarted and the error is shown; otherwise the
        /// reply handler restarts it.
        /// </summary>
        void GetWriteCompletionStatusTimerCallbackHandler(object sender, EventArgs ea)
        {
            StopGetWriteCompletionStatusTimer();

            lock (m_displays)
            {
                try
                {
                    if (m_PendingWriteCompletions.Count == 0)
                    {
                        return;
                    }
                    // IDs are sent in the table's key order; replies are matched by operation ID,
                    // not by position.
                    ObraTra.Client.Util.LDWebService.ArrayOfString strArray = new ObraTra.Client.Util.LDWebService.ArrayOfString();
                    foreach (string strOperationInstanceID in m_PendingWriteCompletions.Keys)
                    {
                        strArray.Add(strOperationInstanceID);
                    }
                    using (new OperationContextScope(m_ldClient.InnerChannel))
                    {
                        if (!string.IsNullOrEmpty(SessionID))
                        {
                            if (m_soapHeader == null)
                            {
                                m_soapHeader = ObraTraHelperClient.GetHeader(SessionID);
                            }
                            if (m_soapHeader != null)
                            {
                                OperationContext.Current.OutgoingMessageHeaders.Add(m_soapHeader);
                            }
                        }
                        m_ldClient.GetWriteCompletionStatusAsync(strArray);
                    }
                }
                catch (Exception e)
                {
                    this.StartGetWriteCompletionStatusTimer();
                    OnException(this, new DisplayManagerEventArgs(e));
                }
            }
        }
        /// <summary>
        /// Reloads the page through ReloadCurrentDisplay, which does nothing once polling has
        /// stopped.
        /// </summary>
        private void AutoRefreshTimerCallbackHandler(object sender, EventArgs ea)
        {
            ReloadCurrentDisplay();
        }

        /// <summary>
        /// Creates the ping client on the first call under the lock, attaches its completed handler
        /// once, and returns the same client after that.
        /// </summary>
        ObraTraAdminPingWebServiceSoapClient GetPingService()
        {
            lock (m_displays)
            {
                if (null != m_pingService)
                {
                    // service proxy has already been created and is ready to use
                    return m_pingService;
                }
                //PingService can not support multi bindings.
                EndpointAddress endPoint = new EndpointAddress(string.Format(CultureInfo.InvariantCulture,
                    "{0}/{1}VPAdminPingServer/Service.asmx",
                    this.ObraTraServerComputersHostName,
                    this.ObraTraVirtualDirectoryName));

                BasicHttpBinding httpBinding = ObraTraHelperClient.GetBasicHttpBinding(UriScheme);

                httpBinding.MaxBufferSize = Int32.MaxValue;
                httpBinding.MaxReceivedMessageSize = Int32.MaxValue;

                // The very first call we make goes through here so we create it on-the-fly for now.
                m_pingService = new ObraTraAdminPingWebServiceSoapClient(httpBinding, endPoint);
                m_pingService.CookieContainer = Cookies;
                m_pingService.ResetSessionTimeoutCompleted += new EventHandler<ResetSessionTimeoutCompletedEventArgs>(ResetSessionInactivityTimeoutCallbackHandler);
                return m_pingService;
            }
        }

        /// <summary>
        /// Sends the session and client IDs; the reply goes to
        /// ResetSessionInactivityTimeoutCallbackHandler.
        /// </summary>
        public void ResetSessionInactivityTimeout()
        {
            ObraTraAdminPingWebServiceSoapClient svc = GetPingService();
            svc.ResetSessionTimeoutAsync(SessionID, ObraTraClientID);
        }

        /// <summary>
        /// The same lazy creation for the command client, with ExecuteCallbackHandler attached
        /// once.
        /// </summary>
        ObraTraStringServiceSoapClient GetCommandService()
        {
            lock (m_displays)
            {
                if (null != m_commandService)
                {
                    // service proxy has already been created and is ready to use
                    return m_commandService;
                }
                EndpointAddress endPoint = new EndpointAddress(string.Format(CultureInfo.InvariantCulture,
                    "{0}/{1}stringserver/service.asmx",
                    this.ObraTraServerComputersHostName,
                    this.ObraTraVirtualDirectoryName));
                // We need to use BasicHttp binding due to the limitations of
                // the callback to the RIA stuff.
                BasicHttpBinding httpBinding = ObraTraHelperClient.GetBasicHttpBinding(UriScheme);

                httpBinding.MaxBufferSize = Int32.MaxValue;
                httpBinding.MaxReceivedMessageSize = Int32.MaxValue;

                // The very first call we make goes through here so we create it on-the-fly for now.
                m_commandService = new ObraTraStringServiceSoapClient(httpBinding, endPoint);
                m_commandService.CookieContainer = Cookies;
                m_commandService.ExecuteCompleted += new EventHandler<ExecuteCompletedEventArgs>(ExecuteCallbackHandler);
                return m_commandService;
            }
        }

        /// <summary>
        /// Trims both arguments and URL-encodes them before sending; a blank command sends nothing.
        /// A null command or base path throws from Trim.
        /// </summary>
        public void Execute(string strCommand, string strBaseAreaPath)
        {
            strCommand = strCommand.Trim();
            if (String.IsNullOrEmpty(strCommand))
            {
                //Should we raise an event for the lack of a command?
                //That doesn't seem like a reasonable thing to do.
                return;
            }
            strBaseAreaPath = strBaseAreaPath.Trim();

            ObraTraStringServiceSoapClient service = GetCommandService();
            if (service == null)
            {
                throw new Exception(String.Format(CultureInfo.InvariantCulture,
                    "Execute('{0}', '{1}'): failed to get a proxy to the String Web Service.", strCommand, strBaseAreaPath));
            }
            service.ExecuteAsync(HttpUtility.UrlEncode(strCommand), HttpUtility.UrlEncode(strBaseAreaPath));
        }

        /// <summary>
        /// Returns a fresh GUID string on each call, usable as an operation instance ID.
        /// </summary>
        public static string GetOperationInstanceID()
        {
            return Guid.NewGuid().ToString();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Does its work only once. The live-data client is disposed, with any exception swallowed.
        /// The displays are disposed only when disposing is true. The string manager is disposed
        /// and then set to null.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed)
            {
                if (null != m_ldClient)
                {
                    try
                    {
                        (m_ldClient as IDisposable).Dispose();
                    }
                    catch (Exception)
                    {
                    }
                }
                if (disposing)
                {
                    if (null != m_displays)
                    {
                        foreach (Display display in m_displays)
                        {
                            display.Dispose();
                        }
                    }
                }
                if (null != m_stringManager)
                {
                    m_stringManager.Dispose();
                    m_stringManager = null;
                }
                m_isDisposed = true;
            }
        }
        private bool m_isDisposed;

        #endregion

        /// <summary>
        /// Copies each request's IID and PID into a new OR, and its operation ID into a parallel
        /// array, index for index. The WriteValues handler then maps results to these entries by
        /// position.
        /// </summary>
        WriteValuesClientData CreateWriteValueClientData(Display display,
            ObservableCollection<WRI> writeValueRequestInformationList)
        {
            WriteValuesClientData writeValuesClientData = new WriteValuesClientData();
            writeValuesClientData.Display = display;
            writeValuesClientData.ObjectReferences = new OR[writeValueRequestInformationList.Count];
            writeValuesClientData.OperationInstanceIDs = new string[writeValueRequestInformationList.Count];
            for (int i = 0; i < writeValueRequestInformationList.Count; ++i)
            {
                WRI writeValueRequestInformation = writeValueRequestInformationList[i];
                writeValuesClientData.ObjectReferences[i] = new OR()
                {
                    IID = writeValueRequestInformationList[i].ObjectReference.IID,
                    PID = writeValueRequestInformationList[i].ObjectReference.PID
                };
                writeValuesClientData.OperationInstanceIDs[i] = writeValueRequestInformation.OperationInstanceID;
            }
            return writeValuesClientData;
        }
        /// <summary>
        /// The collection is intended to contain pending 'write complettion' entries, keyed by 'OperationInstanceID'.<br />
        /// It must be mantained under lock (m_displays).
        /// </summary>
        Dictionary<string, PendingWriteCompletionEntry> m_PendingWriteCompletions = new Dictionary<string, PendingWriteCompletionEntry>();

        /// <summary>
        /// Reloads the page by evaluating a script that sets window.location.href to the page
        /// address. Backslashes and single quotes are escaped, so the address stays inside the
        /// quoted script string; a ' in the address becomes \'.
        /// </summary>
        void ReloadCurrentDisplayInternal()
        {
            Uri startUri = HtmlPage.Document.DocumentUri;
            if (null != startUri)
            {
                string strGoBackURLCommand = string.Format("window.location.href='{0}'", startUri.AbsoluteUri.Replace("\\", "\\\\").Replace("'", "\\'"));
                HtmlPage.Window.Eval(strGoBackURLCommand);
            }
        }


        /// <summary>
        /// This function is walking the ELEMENT-INSTANCE-TAG chain. It first finds what TAG in the returned liveData indicated a change. Based on the TAG
        /// names it then determines the ELEMENT and finally it finds the INSTANCE to which the ELEMENT belongs.
        /// This is an acceptable tradeoff to having the Server calculate this since it is done only on the LDP front and not repeated on the client
        /// which was a big performance issue. Also the Server chain walk was so much its more appropriate to walk the chain on the client. 
        /// </summary>
        /// <param name="display">current display === this.CurrentDisplay</param>
        /// <param name="currentLiveData">Deserialized Data from getDataLDP</param>
        /// <returns></returns>
        private Dictionary<FrameworkElement, AnimateCoordinator> GetAnimateCoordinatorsNeedReplay(Display display, LiveDataEx currentLiveData)
        {
            // With no previous data and no current items, the result is every coordinator on the
            // first update (LastUpdated still MinValue) and none after that. Current items missing
            // while previous data exists, a change in item count, or current items with no
            // previous data also give every coordinator.
            if (null == display.PreviousLiveData && (null == currentLiveData || null == currentLiveData.Itms))
            {
                if (DateTime.MinValue == display.LastUpdated)
                {
                    return display.AnimateCoordinators;
                }
                else
                {
                    return new Dictionary<FrameworkElement, AnimateCoordinator>(0);
                }
            }
            else if (null != display.PreviousLiveData && (null == currentLiveData || null == currentLiveData.Itms))
            {
                return display.AnimateCoordinators;
            }
            else if (null != display.PreviousLiveData && null != currentLiveData && null != display.PreviousLiveData.Itms && null != currentLiveData.Itms && display.PreviousLiveData.Itms.Count != currentLiveData.Itms.Count)
            {
                return display.AnimateCoordinators;
            }
            //after these statements there is no chance that PreviousLiveData is null and no difference in itms count between the two.
            else if (null == display.PreviousLiveData && null != currentLiveData && null != currentLiveData.Itms)
            {
                return display.AnimateCoordinators;
            }

            List<string> varTag = new List<string>();

            //at this point display.m_PreviousLiveData.Itms and currentLiveData.Itms must have the same itms count;
            //Find the tags that are in the new dataset that have changed their values or qualities.
            for (int i = 0; i < currentLiveData.Itms.Count; i++)
            {
                if (!Object.Equals(currentLiveData.Itms[i].V, display.PreviousLiveData.Itms[i].V)
                    || currentLiveData.Itms[i].Q != display.PreviousLiveData.Itms[i].Q)
                {
                    foreach (OR oRef in currentLiveData.Itms[i].O)
                    {
                        varTag.Add(oRef.IID);
                    }
                    continue;
                }
            }

            // Two steps through the maps: the changed tags give the groups that use them, and
            // those groups give every element they contain. Example: tag T1 in group G1, with G1
            // holding E1 and E2, marks both E1 and E2.
            List<ElementTagMap> pool = display.ElementTagMaps;

            List<string> varGroup = new List<string>();
            for (int j = 0; j < pool.Count; j++)
            {
                if (varTag.Contains(pool[j].TagName))
                {
                    if (!varGroup.Contains(pool[j].GroupName))
                        varGroup.Add(pool[j].GroupName);
                }
            }

            List<string> varElements = new List<string>();
            for (int k = 0; k < pool.Count; k++)
            {
                if (varGroup.Contains(pool[k].GroupName))
                {
                    if (!varElements.Contains(pool[k].ElementName))
                        varElements.Add(pool[k].ElementName);
                }
            }
            // Keeps the coordinators whose element Name is in that set.
            Dictionary<FrameworkElement, AnimateCoordinator> Qualify = new Dictionary<FrameworkElement, AnimateCoordinator>();
            foreach (KeyValuePair<FrameworkElement, AnimateCoordinator> oElement in display.AnimateCoordinators)
            {
                if (varElements.Contains(oElement.Key.Name))
                {
                    Qualify.Add(oElement.Key, oElement.Value);
                }
            }

            return Qualify;
        }
    }
}
