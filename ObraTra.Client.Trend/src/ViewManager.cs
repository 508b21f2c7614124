/*
 * Coordinates the panels of a trend chart: it turns each configured panel into a view, keeps one
 * shared time window, and runs a small run-state machine. Initialize must run first. It builds the
 * panel views, subscribes to data-manager and trend-control events, starts a dispatcher timer and
 * moves the machine to Active. Each timer tick updates pens or chart panels, throttled by status
 * and guarded by _rendering. The time-window properties store their value and then push it to
 * every chart panel before redrawing. Pause, Resume and the historical methods work together with
 * the data manager's pause buffers, the range slider and the history RequestManager.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Its own state lives in _state and is published through ServerStateChange. Every transition
    /// goes through the private state property, so that each change is logged and announced.
    /// </summary>
    public class ViewManager : IViewManager, IRuntimeStateMachine
    {
        /// <summary>
        /// This flag is static, so every ViewManager instance shares it. OnNewDataPoint sets it
        /// true only for the first point that instance receives, and the update passes clear it.
        /// </summary>
        static bool first = true;
        /// <summary>
        /// Sets how many TextBlock and Path markers each WidgetPool creates on the pen container
        /// during Initialize.
        /// </summary>
        const int _markerPoolSize = 20;
        ITrendControl _trendControl;
        PenLegend _penLegend;

        private double _zoomFactor = 1;
        public event TrendDelegates.RuntimeMachineStatusEventHandler ServerStateChange;
        List<PenView> _historicalDataPens = new List<PenView>();

        public void AddPenToLegend(PenView pen)
        {
            // These legend calls need Initialize to have created _penLegend first; before that,
            // _penLegend is null.
            _penLegend.AddPen(pen);
        }

        public void RemovePenFromLegend(PenView pen)
        {
            _penLegend.RemovePen(pen);
        }
        public void ShowLegendItem(PenView penView)
        {
            _penLegend.ShowLegendItem(penView);
        }

        public double ZoomFactor
        {
            get { return _zoomFactor; }
            set { _zoomFactor = value; }
        }
        public TimeSpan HistoricalDataBlockSize
        {
            get
            {
                // Starts at zero, so with no historical pens the block size is TimeSpan.Zero.
                // Otherwise it is the largest block size of any pen, for example 10 min when the
                // pens hold 5 min and 10 min.
                TimeSpan maxOldestDataPointTimeSpan = TimeSpan.FromSeconds(0);
                foreach (PenView pen in HistoricalDataPens)
                {
                    if (pen.HistoricalDataBlockSize > maxOldestDataPointTimeSpan)
                    {
                        maxOldestDataPointTimeSpan = pen.HistoricalDataBlockSize;
                    }
                }
                return maxOldestDataPointTimeSpan;
            }
        }
        /// <summary>
        /// Set by outside code. Pause and ResumeNeedLoadHistoricalData read it to decide whether
        /// any history request is made at all.
        /// </summary>
        public bool HasHistoricalDataPens
        {
            get;
            set;
        }
        public List<PenView> HistoricalDataPens
        {
            get { return _historicalDataPens; }
        }
        public DateTime OldestDataPoint
        {
            get
            {
                // Starts at DateTime.MaxValue and keeps the smallest pen value. With no historical
                // pens, MaxValue itself comes back, and callers must treat that as "no data".
                DateTime oldestDataPoint = DateTime.MaxValue;
                foreach (PenView pen in HistoricalDataPens)
                {
                    if (pen.OldestHistoricalDataPoint < oldestDataPoint)
                    {
                        oldestDataPoint = pen.OldestHistoricalDataPoint;
                    }
                }
                return oldestDataPoint;
            }
        }
        public DateTime LatestDataPoint
        {
            get
            {
                // This is the mirror of OldestDataPoint: it starts at DateTime.MinValue and keeps
                // the largest pen value. It returns MinValue when the list is empty.
                DateTime latestDataPoint = DateTime.MinValue;
                foreach (PenView pen in HistoricalDataPens)
                {
                    if (pen.LatestHistoricalDataPoint > latestDataPoint)
                    {
                        latestDataPoint = pen.LatestHistoricalDataPoint;
                    }
                }
                return latestDataPoint;
            }
        }
        RuntimeMachineStatus _state;
        RuntimeMachineStatus state
        {
            get { return _state; }
            // Logs the transition, then raises ServerStateChange before _state is assigned.
            // Handlers that read Status during the event therefore still see the old state; the
            // new one is only in NewState.
            set
            {
                Diag.LogStatus("ViewManager " + _state + " --> " + value);
                // Publish the state change.
                if (ServerStateChange != null)
                {
                    ServerStateChange(this,
                        new RuntimeMachineStateChangeInfo()
                        {
                            OldState = _state,
                            NewState = value
                        });
                }
                _state = value;
            }
        }
        IDataManager _dataManager;
        RequestManager _hisRequestManager;
        RangeSliderView _rangeSliderView;
        PenViews pens = new PenViews();
        List<TextBlock> XLegendText = new List<TextBlock>();
        List<TextBlock> YLegendText = new List<TextBlock>();
        List<PanelView> _panels = new List<PanelView>();
        List<ChartPanelView> _chartPanels = new List<ChartPanelView>();

        Line selectionLine = new Line();
        /// <summary>
        /// Passed as the scale argument to each chart panel's DrawXLegend in SetDurationAndStart.
        /// </summary>
        double scaleX = 60;

        /// <summary>
        /// Started in Initialize with a 10 ms interval. The callback does its own throttling
        /// against _pausedRefreshRate or _activeRefreshRate, so most ticks return without
        /// rendering.
        /// </summary>
        DispatcherTimer viewUpdateTimer = new DispatcherTimer();

        double _XMin;
        double _YMin;
        double _XMax = 100;
        double _YMax = 100;

        long _DefaultDurationSeconds = 30;

        /// <summary>
        /// The window anchor. With the default negative duration, StartTicks is the later
        /// (right-hand) edge and EndTicks is the earlier one.
        /// </summary>
        long _startTicks = DateTime.Now.Ticks;
        long _durationTicks;

        /// <summary>
        /// Milliseconds. Initialize copies it into _activeRefreshRate, so by default an active view
        /// re-renders at most every 20 s, while a paused one may re-render every 10 ms.
        /// </summary>
        double _refreshInterval = 20000;
        DateTime _lastUpdateTimerCallback = DateTime.Now;
        TimeSpan _pausedRefreshRate = TimeSpan.FromMilliseconds(10);
        TimeSpan _activeRefreshRate = TimeSpan.FromMilliseconds(100);

        bool _rendering = false;

        private Brush _legendBrush;
        private Brush _gridLineBrush = new SolidColorBrush(Colors.Gray);
        private double _legendOpacity = 0.6;

        PanelLayoutMode _panelLayoutMode = PanelLayoutMode.Default;
        public ViewManager()
        {
            // The default duration is negative, so the window reaches back in time from
            // StartTicks. With 30 s that is -300,000,000 ticks.
            _durationTicks = -TimeSpan.FromSeconds(DefaultDurationSeconds).Ticks;
        }

        #region IViewManager Members

        public Brush Fill
        {
            get;
            set;
        }

        public Brush Stroke
        {
            get;
            set;
        }

        public PenViews Pens
        {
            get
            {
                return pens;
            }
        }

        public List<PanelView> Panels
        {
            get { return _panels; }
        }

        public PanelView Panel(int index)
        {
            return _panels[index];
        }

        /// <summary>
        /// Sums the HeightPercent of every panel before the given index. Index 0 gives 0; with
        /// heights 30 and 50, index 2 gives 80. An index past Count + 1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public double TopOfPanel(int index)
        {
            double top = 0;
            for (int i = 0; i < index; i++)
            {
                top += _panels[i].HeightPercent;
            }
            return top;
        }

        public bool IsMaxZoom
        {
            // True only when every chart panel reports max zoom. With no chart panels the loop is
            // skipped and the result is true.
            get
            {
                foreach (ChartPanelView panel in _chartPanels)
                {
                    if (!panel.IsMaxZoom)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public bool IsMinZoom
        {
            // Same rule as IsMaxZoom: every chart panel must be at min zoom, and an empty list
            // yields true.
            get
            {
                foreach (ChartPanelView panel in _chartPanels)
                {
                    if (!panel.IsMinZoom)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Counts only chart panels that are both Selected and pinned; views that are not
        /// ChartPanelView are skipped by the as-cast.
        /// </summary>
        public int NumberOfPanelsPinnedToLastDataPoint
        {
            get
            {
                int count = 0;
                foreach (PanelView panelView in _panels)
                {
                    ChartPanelView chartPanelView = panelView as ChartPanelView;
                    if (chartPanelView != null && chartPanelView.Selected && chartPanelView.PintoLastDataPoint) count++;
                }
                return count;
            }
        }

        public int NumberOfSelectedPanels
        {
            get
            {
                int count = 0;
                foreach (PanelView panelView in _panels)
                {
                    ChartPanelView chartPanelView = panelView as ChartPanelView;
                    if (chartPanelView != null && chartPanelView.Selected) count++;
                }
                return count;
            }
        }

        public bool PinToLastDataPoint
        {
            // True when every selected chart panel is pinned. With no selected panels both counts
            // are 0, so it reads true. The setter, by contrast, applies to all chart panels,
            // selected or not.
            get { return NumberOfSelectedPanels == NumberOfPanelsPinnedToLastDataPoint; }

            set
            {
                foreach (ChartPanelView panelView in _chartPanels)
                {
                    panelView.PintoLastDataPoint = value;
                }
            }
        }

        public void Resize()
        {
            foreach (PanelView panelView in _panels)
            {
                if (panelView != null) panelView.Resize();
            }
        }
        #endregion

        public RequestManager HisRequestManager
        {
            get { return _hisRequestManager; }
            set { _hisRequestManager = value; }
        }

        public RangeSliderView RangeSliderView
        {
            get { return _rangeSliderView; }
            set { _rangeSliderView = value; }
        }

        public List<ChartPanelView> ChartPanels
        {
            get { return _chartPanels; }
        }

        public ITrendControl TrendControl
        {
            get { return _trendControl; }
        }

        #region History
        /// <summary>
        /// Requires the trend control to be a Trend, because it reaches into TrendBusyIndicator and
        /// MainRect directly. Busy raises the indicator to Z-index 100 and hides the main
        /// rectangle; free drops it to 0 and shows the rectangle again.
        /// </summary>
        private void SetBusyIndicator(bool busyorfree)
        {
            Trend trend = _trendControl as Trend;
            if (busyorfree)
            {
                trend.TrendBusyIndicator.IsBusy = true;
                trend.TrendBusyIndicator.SetValue(Canvas.ZIndexProperty, 100);
                trend.MainRect.Opacity = 0;
            }
            else
            {
                trend.TrendBusyIndicator.IsBusy = false;
                trend.TrendBusyIndicator.SetValue(Canvas.ZIndexProperty, 0);
                trend.MainRect.Opacity = 1;
            }
        }
        /// <summary>
        /// Called at the end of Resume. It only runs when historical pens exist and a range slider
        /// panel was created.
        /// </summary>
        private void ResumeNeedLoadHistoricalData()
        {
            if (HasHistoricalDataPens && _rangeSliderView != null)
            {
                // The request start depends on the dialog span. With UpperValue 5000 and
                // dCurrentDialogTimeSpan 1000 it starts at 4000; with a span of 0 it starts at
                // LowerValue. A request is sent only when the first buffered point is later than
                // the slider's LowerValue, meaning the slider reaches before the data held
                // locally.
                double absoluteFirstDataPoint = _dataManager.AbsoluteFirstDataPointRealBuffer.Time.Ticks;
                long localcacheStartTicks = 0;
                if (_rangeSliderView.dCurrentDialogTimeSpan > 0)
                {
                    localcacheStartTicks = (long)(_rangeSliderView.Slider.Slider.UpperValue - _rangeSliderView.dCurrentDialogTimeSpan);
                }
                else
                {
                    localcacheStartTicks = (long)_rangeSliderView.Slider.Slider.LowerValue;
                }
                if (absoluteFirstDataPoint > _rangeSliderView.Slider.Slider.LowerValue)
                {
                    SetBusyIndicator(true);
                    _hisRequestManager.HistoricalRequestType = HistoricalRequestType.InitHistoricalRequest;
                    _hisRequestManager.HistoricalRequest(localcacheStartTicks, (long)_rangeSliderView.Slider.Slider.UpperValue);
                }
            }
        }
        /// <summary>
        /// Shows the busy indicator and pauses the live view before requesting, so the screen stays
        /// on the pause buffers while history loads. The current cache is written to the local file
        /// before HistoricalRequest is issued.
        /// </summary>
        public void StartGetHistoricalData(long startTicks, long endTicks)
        {
            SetBusyIndicator(true);
            Pause();
            Trend trend = _trendControl as Trend;
            //try write local file first
            LocalCacheFileManage.WriteLocalCacheToFile(trend, this.RangeSliderView);
            _hisRequestManager.HistoricalRequest(startTicks, endTicks);
        }
        public void HistoricalUpdateViewAndBar(bool busyindicatorvalue)
        {
            SetBusyIndicator(busyindicatorvalue);
        }
        public bool GetBusyIndicatorStatus()
        {
            Trend trend = _trendControl as Trend;
            return trend.TrendBusyIndicator.IsBusy;
        }
        /// <summary>
        /// Uses the same _rendering guard and layout-mode branching as the timer callback, but with
        /// the ShowHistoricalData reason. It does not reset the timer throttle timestamp.
        /// </summary>
        public void HistoricalViewUpdate()
        {
            try
            {
                System.Threading.Thread.Sleep(1);
                if (!_rendering)
                {
                    _rendering = true;
                    if (_dataManager.IsActive && !FTApplication.Closing)
                    {
                        // A non-negative layout mode indexes _panels, so only pens drawn on that
                        // one panel are updated. Otherwise every chart panel runs its historical
                        // update.
                        if (_panelLayoutMode >= 0)
                        {
                            foreach (PenView pen in pens)
                            {
                                if (pen.PanelView == _panels[(int)_panelLayoutMode])
                                {
                                    pen.Update(ChartRedrawReason.ShowHistoricalData);
                                }
                            }
                        }
                        else
                        {
                            foreach (ChartPanelView panel in _chartPanels)
                            {
                                panel.UpdateForHistorical(ChartRedrawReason.ShowHistoricalData);
                            }
                        }
                        if (first) first = false;
                    }
                    _rendering = false;
                }
            }
            catch (Exception ex)
            {
                _rendering = false;
                Diag.LogException("Historical view update  ", ex);
            }
        }
        #endregion
        #region Local cache
        /// <summary>
        /// Refreshes the data manager's pause buffers, then flags each chart panel to repaint once
        /// on its next update.
        /// </summary>
        public void UpdatePauseBuffer()
        {
            _dataManager.UpdatePauseBuffers(true);
            foreach (ChartPanelView chartPanel in _chartPanels)
            {
                chartPanel.SetDirtyOneTime();
            }
        }

        /// <summary>
        /// Pauses through the local-cache variant so the history and poll steps of Pause are
        /// skipped. It moves the slider's upper edge to the newest buffered point. If the slider
        /// span differs from the cached span, Min and LowerValue are set to upper minus the cached
        /// span; for example, upper 9000 and span 3000 give 6000. ResumeLocalCache then returns to
        /// Active.
        /// </summary>
        public void ViewUpdateForLocalCache(TrendLocalCacheData _TrendLocalCacheData)
        {
            PauseLocalCache();
            _rangeSliderView.Slider.Slider.UpperValue = _dataManager.AbsoluteLastDataPoint.Time.Ticks;
            long currentsplitterspan = (long)(_rangeSliderView.Slider.Slider.UpperValue - _rangeSliderView.Slider.Slider.LowerValue);
            long Currentwindowspan = _TrendLocalCacheData.Timespan;
            long Currentwindowstarttime = (long)(_rangeSliderView.Slider.Slider.UpperValue - Currentwindowspan);
            if (currentsplitterspan != Currentwindowspan)
            {
                _rangeSliderView.Min = Currentwindowstarttime;
                _rangeSliderView.Slider.Slider.UpperValue = _dataManager.AbsoluteLastDataPoint.Time.Ticks;
                _rangeSliderView.Slider.Slider.LowerValue = Currentwindowstarttime;
            }
            ResumeLocalCache();
        }
        #endregion
        #region Pause with Current Window

        /// <summary>
        /// Resets to the control's initial display duration ending now. Chart panels and the slider
        /// are changed only when the current slider span differs from that duration; callouts are
        /// turned off in the same step. Resume runs in both cases, and any exception is logged
        /// rather than thrown.
        /// </summary>
        public void RestoreViewDefault()
        {
            _rangeSliderView.Slider.Slider.UpperValue = DateTime.Now.Ticks;
            long currentsplitterspan = (long)(_rangeSliderView.Slider.Slider.UpperValue - _rangeSliderView.Slider.Slider.LowerValue);
            TimeSpan span = TimeSpan.FromSeconds(_trendControl.InitDisplayDurationSeconds);
            long windowspan = span.Ticks;
            long windowstarttime = (long)(_rangeSliderView.Slider.Slider.UpperValue - windowspan);
            try
            {
                if (currentsplitterspan != windowspan)
                {
                    foreach (ChartPanelView panel in _chartPanels)
                    {
                        panel.SetDurationAndStart(windowstarttime, -windowspan);
                        panel.DataPointCalloutStyle = false;
                    }
                    _rangeSliderView.Min = windowstarttime;
                    _rangeSliderView.Slider.Slider.UpperValue = DateTime.Now.Ticks;
                    _rangeSliderView.Slider.Slider.LowerValue = windowstarttime;
                }
                Resume();
            }
            catch (Exception ex)
            {
                Diag.LogException("RestoreViewDefault meet a exception:", ex);
            }
        }
        #endregion
        /// <summary>
        /// Moves each chart panel's StartTicks, which is the later edge of the window, to the
        /// current time before its historical update. The slider then moves its maximum and upper
        /// value.
        /// </summary>
        public void ViewUpdateForHistoricalPoll()
        {
            try
            {
                foreach (ChartPanelView chartPanel in _chartPanels)
                {
                    chartPanel.StartTicks = DateTime.Now.Ticks;
                    chartPanel.UpdateForHistorical(ChartRedrawReason.ViewManagerUpdate);
                }
                _rangeSliderView.UpdateMaxandUpperVaule();
            }
            catch (Exception ex)
            {
                Diag.LogException("HistoricalPollViewUpdate meet a exception:", ex);
            }
        }
        public void UpdateLiveDataViewOneTime()
        {
            foreach (ChartPanelView chartPanel in _chartPanels)
            {
                chartPanel.SetDirtyOneTime();
            }
        }

        #region Initialize
        /// <summary>
        /// The order matters here: panels, brushes and subscriptions must exist before the timer
        /// and Start run. The first state change raises ServerStateChange before _trendControl is
        /// assigned.
        /// </summary>
        public void Initialize(ITrendControl trendControl, IDataManager dataManager, IList<Pen> pens,
            IList<PanelBase> panels)
        {
            _penLegend = new PenLegend();
            state = RuntimeMachineStatus.Initializing;

            WidgetPool<FrameworkElement, TextBlock>.Initialize(trendControl.PenContainer, _markerPoolSize);
            WidgetPool<FrameworkElement, Path>.Initialize(trendControl.PenContainer, _markerPoolSize);
            // Hands over the ViewManager's own DisplayHeight and DisplayWidth as they stand at
            // this point; they are plain auto-properties.
            dataManager.DisplayHeight = DisplayHeight;
            dataManager.DisplayWidth = DisplayWidth;
            if (trendControl.ChartView.LegendVisibility == Visibility.Visible)
                trendControl.AddPen(_penLegend);
            int totalChartPens = 0;
            foreach (PanelBase panelBase in panels)
            {
                ChartPanel chartPanel = panelBase as ChartPanel;
                if (chartPanel != null)
                {
                    totalChartPens += chartPanel.Pens.Count;
                }
            }
            _penLegend.PenCount = totalChartPens;
            // The legend is as tall as the visible item count allows, capped at the display height
            // minus 30. For example, 20 × 5 = 100 with a 110 display height gives 80.
            _penLegend.Height = Math.Min(_penLegend.PenButtonHeight * trendControl.ChartView.MaxVisibleLegendItems,
                trendControl.DisplayHeight - 30);

            // Must be assigned before LegendBrush is set below, because that setter reads
            // _trendControl.ChromeVisibility.
            _trendControl = trendControl;
            _dataManager = dataManager;

            LegendBrush = trendControl.LegendBrush;
            LegendOpacity = trendControl.LegendOpacity;
            GridlineBrush = trendControl.GridlineBrush;

            Fill = trendControl.Fill;

            // Only _panels is cleared here; _chartPanels and _rangeSliderView are added to or
            // replaced as panel types are met.
            _panels.Clear();
            if (panels != null && panels.Count > 0)
            {
                foreach (PanelBase panelBase in panels)
                {
                    panelBase.Initialize(this, trendControl);
                    if (panelBase is BlankPanel)
                    {
                        BlankPanelView blankPanelView = new BlankPanelView();
                        panelBase.DrawBackground(RedrawHint.EraseOnly);
                        blankPanelView.Initialize(this, dataManager, panelBase, trendControl);
                        _panels.Add(blankPanelView);
                    }
                    else if (panelBase is ChartPanel)
                    {
                        // Inside this branch, a panel that is also a DataPanel gets a
                        // DataPanelView; every other chart panel gets a ChartPanelView. Both are
                        // added to _panels and to _chartPanels.
                        PanelView panelView = panelBase is DataPanel ? new DataPanelView() : new ChartPanelView();
                        panelBase.DrawBackground(RedrawHint.EraseOnly);
                        panelView.Initialize(this, dataManager, panelBase, trendControl);
                        _panels.Add(panelView);
                        _chartPanels.Add(panelView as ChartPanelView);
                    }
                    else if (panelBase is RangeSliderPanel)
                    {
                        RangeSliderView panelrangeSliderView = new RangeSliderView();
                        panelBase.DrawBackground(RedrawHint.EraseOnly);
                        panelrangeSliderView.Initialize(this, dataManager, panelBase, trendControl);
                        _panels.Add(panelrangeSliderView);
                        // The last RangeSliderPanel in the list becomes the slider that the
                        // history and cache methods drive.
                        _rangeSliderView = panelrangeSliderView;

                    }
                    else if (panelBase is DiagnosticsPanel)
                    {
                        DiagnosticsPanelView diagnosticsPanelView = new DiagnosticsPanelView();
                        diagnosticsPanelView.Initialize(this, dataManager, panelBase, trendControl);
                        _panels.Add(diagnosticsPanelView);
                    }
                }
            }
            else
            {
                // With no panel configuration at all, a single default chart panel is built from
                // the trend control alone.
                ChartPanelView panelView = new ChartPanelView();
                panelView.Initialize(this, dataManager, trendControl);
                _panels.Add(panelView); _chartPanels.Add(panelView);
            }

            // Initialized is called only after every view exists, so views can rely on the full
            // panel list.
            foreach (PanelView panelView in _panels)
            {
                panelView.Initialized();
            }

            selectionLine.Stroke = new SolidColorBrush(Colors.Yellow);
            selectionLine.StrokeThickness = 2;
            selectionLine.StrokeDashArray.Add(1);
            selectionLine.StrokeDashArray.Add(3);
            selectionLine.Visibility = Visibility.Collapsed;

            dataManager.NewData += OnNewDataPoint;
            _dataManager.DataManagerActivity += _dataManagerDataManagerActivity;

            // Pins every chart panel to the last data point, so live data starts out following the
            // newest point.
            PinToLastDataPoint = true;

            trendControl.TrendControlStatusChangeEvent += trendControl_TrendControlUIEvent;
            // The machine passes through Created and Idle here; Start, called at the end, moves it
            // on to Starting and then Active.
            state = RuntimeMachineStatus.Created;

            Resize();
            state = RuntimeMachineStatus.Idle;
            // Starts at the short paused interval and replaces the active throttle with
            // _refreshInterval (20000 ms by default).
            viewUpdateTimer.Interval = _pausedRefreshRate;
            _activeRefreshRate = TimeSpan.FromMilliseconds(_refreshInterval);
            viewUpdateTimer.Tick += ViewUpdateTimerCallback;
            // Stops the timer when the application exits, so no tick runs against views that are
            // closing.
            Application.Current.Exit += delegate
            {
                if (viewUpdateTimer != null) { viewUpdateTimer.Stop(); }
            };
            // Start the view update timer.
            viewUpdateTimer.Start();
            // Call the wrapper that will Start the state machine
            Start();
        }
        #endregion

        /// <summary>
        /// Acts only while Active and only on GetTrendConfiguration. It first keeps the window end
        /// from lying before the first data point, then jumps StartTicks to the newest point.
        /// </summary>
        void _dataManagerDataManagerActivity(IDataManager source, DataManagerActivityInfo info)
        {
            if (Status == RuntimeMachineStatus.Active)
            {
                if (info.Action == DataManagerAction.GetTrendConfiguration)
                {
                    // When we reinit from server most likely end ticks less than last data points, causing a flash, so move it.
                    EnsureViewWindowOnDataPoints();
                    StartTicks = _dataManager.AbsoluteLastDataPoint.Time.Ticks;
                }
            }
        }
        #region Event handlers

        /// <summary>
        /// Skin and ViewState changes redraw every chart panel and pass along the change info; all
        /// other change types are ignored.
        /// </summary>
        void trendControl_TrendControlUIEvent(ITrendControl source, TrendControlStatusChangeInfo trendUIChangeInfo)
        {
            switch (trendUIChangeInfo.ChangeType)
            {
                case TrendControlStatusChangeType.Skin:
                    {
                        Redraw(ChartRedrawReason.SkinChange, trendUIChangeInfo);
                        break;
                    }
                case TrendControlStatusChangeType.ViewState:
                    {
                        Redraw(ChartRedrawReason.ViewStateChange, trendUIChangeInfo);
                        break;
                    }
                default:
                    break;
            }
        }
        #endregion
        /// <summary>
        /// Only hides the line; the line's stroke and dash pattern are set in Initialize and
        /// LegendBrush.
        /// </summary>
        public void HideSelectionLine()
        {
            selectionLine.Visibility = Visibility.Collapsed;
        }

        public void MoveToLastDataPoint()
        {
            MoveToLastDataPoint(1);
        }

        /// <summary>
        /// Each chart panel moves itself to LastDataPoint. The parameterless overload passes 1 for
        /// percentFullScreen.
        /// </summary>
        public void MoveToLastDataPoint(double percentFullScreen)
        {
            foreach (ChartPanelView panelView in _chartPanels)
            {
                panelView.MoveToLastDataPoint(percentFullScreen, LastDataPoint);
            }
        }

        /// <summary>
        /// With a negative duration this puts the first point at the window's earlier edge. For
        /// example, first = 1000 and duration = -300 give StartTicks 1300 and EndTicks 1000.
        /// Nothing happens until a point has arrived.
        /// </summary>
        public void MoveToFirstDataPoint()
        {
            if (FirstDataPoint != null) StartTicks = FirstDataPoint.Time.Ticks - DurationTicks;
        }

        #region Properties
        public double MinYDisplayValue { get; set; }

        public double MaxYDisplayValue { get; set; }

        public double MinXDisplayValue { get; set; }

        public double MaxXDisplayValue { get; set; }

        public double DisplayWidth { get; set; }

        public double DisplayHeight { get; set; }
        public double XMin
        {
            get { return _XMin; }
            set { _XMin = value; }
        }

        public double XMax
        {
            get { return _XMax; }
            set { _XMax = value; }
        }

        public double YMin
        {
            get { return _YMin; }
            set { _YMin = value; }
        }

        public double YMax
        {
            get { return _YMax; }
            set { _YMax = value; }
        }

        public long DefaultDurationSeconds
        {
            get { return _DefaultDurationSeconds; }
            set { _DefaultDurationSeconds = value; }
        }

        /// <summary>
        /// Changes the timer's tick interval only. The active throttle in ViewUpdateTimerCallback
        /// keeps the rate that Initialize copied from _refreshInterval.
        /// </summary>
        public double RefreshInterval
        {
            get { return _refreshInterval; }
            set
            {
                _refreshInterval = value;
                viewUpdateTimer.Interval = TimeSpan.FromMilliseconds(_refreshInterval);
            }
        }

        /// <summary>
        /// Stores the window, redraws each chart panel's X legend from the trend's chrome offset
        /// and width, and passes the window to each chart panel. It then redraws with the Resize
        /// reason. An exception part way through is logged, which can leave some panels updated and
        /// others not.
        /// </summary>
        public void SetDurationAndStart(long startTicks, long durationTicks)
        {
            try
            {
                _startTicks = startTicks;
                _durationTicks = durationTicks;
                foreach (ChartPanelView view in _chartPanels)
                {
                    view.DrawXLegend(this._trendControl.ChromeLeftDelta, this._trendControl.Width, scaleX,
                        view.DisplayDayMonYearRequired, view.DisplayMillisecondsRequired);
                }
                foreach (PanelView view in _panels)
                {
                    ChartPanelView chartPanelView = view as ChartPanelView;
                    if (chartPanelView != null)
                        chartPanelView.SetDurationAndStart(startTicks, durationTicks);
                }
                Redraw(ChartRedrawReason.Resize);
                
            }
            catch (Exception ex)
            {
                Diag.LogException("VM set duration and start ", ex);
            }
        }

        /// <summary>
        /// Setting it moves every chart panel to the same anchor, then redraws all of them with the
        /// Pan reason.
        /// </summary>
        public long StartTicks
        {
            get { return _startTicks; }
            set
            {
                _startTicks = value;
                foreach (PanelView view in _panels)
                {
                    ChartPanelView chartPanelView = view as ChartPanelView;
                    if (chartPanelView != null) chartPanelView.StartTicks = value;
                }
                Redraw(ChartRedrawReason.Pan);
            }
        }

        /// <summary>
        /// Halfway along the window. With start 1000 and duration -600 the midpoint is 700; setting
        /// 700 gives start 700 - (-300) = 1000. Chart panels receive the midpoint itself, not the
        /// start.
        /// </summary>
        public long MidpointTicks
        {
            get
            {
                return _startTicks + (_durationTicks / 2);
            }
            set
            {
                _startTicks = value - (_durationTicks / 2);
                foreach (PanelView view in _panels)
                {
                    ChartPanelView chartPanelView = view as ChartPanelView;
                    if (chartPanelView != null) chartPanelView.MidpointTicks = value;
                }
                Redraw(ChartRedrawReason.Pan);
            }
        }

        /// <summary>
        /// Each chart panel takes the new duration and redraws itself with the Resize reason.
        /// </summary>
        public long DurationTicks
        {
            get { return _durationTicks; }
            set
            {
                _durationTicks = value;
                foreach (ChartPanelView view in _chartPanels)
                {
                    view.DurationTicks = value;
                    view.Redraw(ChartRedrawReason.Resize);
                }
            }
        }

        /// <summary>
        /// Start plus the signed duration, which is the earlier edge when the duration is negative.
        /// Setting it goes through StartTicks, so panels are updated and redrawn.
        /// </summary>
        public long EndTicks
        {
            get { return _startTicks + _durationTicks; }
            set { StartTicks = value - _durationTicks; }
        }

        /// <summary>
        /// Runs on every 10 ms tick but renders only when more than the throttle time has passed
        /// since the last pass. That is 10 ms when Paused and _activeRefreshRate otherwise.
        /// </summary>
        private void ViewUpdateTimerCallback(object sender, EventArgs e)
        {
            try
            {
                TimeSpan diff = Status == RuntimeMachineStatus.Paused ? _pausedRefreshRate : _activeRefreshRate;

                if (DateTime.Now - _lastUpdateTimerCallback > diff)
                {
                    System.Threading.Thread.Sleep(1);
                    // _rendering stops a second pass from starting while one is in progress; it is
                    // also cleared when the pass throws, so later passes still run.
                    if (!_rendering)
                    {
                        _rendering = true;
                        // Skips the render when the data manager is inactive, the application is
                        // closing, or no data point has arrived yet. The throttle timestamp still
                        // advances.
                        if (_dataManager.IsActive && !FTApplication.Closing && _dataManager.AbsoluteLastDataPoint != null)
                        {
                            // A non-negative layout mode is a panel index: only pens whose
                            // PanelView is that panel are updated here. Negative modes (Tiled,
                            // Overlaid, Default, None) update every chart panel instead.
                            if (_panelLayoutMode >= 0)
                            {
                                foreach (PenView pen in pens)
                                {
                                    // Indexing _panels by the layout mode assumes the mode is
                                    // below _panels.Count; the setter stores the same clamped
                                    // index that ShowPanel shows.
                                    if (pen.PanelView == _panels[(int)_panelLayoutMode])
                                    {
                                        pen.Update(ChartRedrawReason.ViewManagerUpdate);
                                    }
                                }
                            }
                            else
                            {
                                foreach (ChartPanelView panel in _chartPanels)
                                {
                                    panel.Update(ChartRedrawReason.ViewManagerUpdate);
                                }
                            }
                            if (first) first = false;
                        }
                        _lastUpdateTimerCallback = DateTime.Now;
                        _rendering = false;
                    }
                }

            }
            catch (Exception ex)
            {
                _rendering = false;
                Diag.LogException("View update ", ex);
            }

        }

        /// <summary>
        /// Called while paused and on configuration reloads. For example, with EndTicks 500 and the
        /// first point at 800, EndTicks becomes 800, which shifts StartTicks by the same 300.
        /// </summary>
        private void EnsureViewWindowOnDataPoints()
        {
            // IF we are paused & we want to ensure we dealing in concrete, make sure the ending ticks of the view window has 
            // data points in it i.e. not pan out to a data void, otherwise causes flashing

            if (EndTicks < _dataManager.AbsoluteFirstDataPoint.Time.Ticks)
            {
                EndTicks = _dataManager.AbsoluteFirstDataPoint.Time.Ticks;
            }
        }
        #endregion

        #region Rendering


        public bool Redraw(ChartRedrawReason reason)
        {
            return Redraw(reason, null);
        }

        /// <summary>
        /// Asks every chart panel to redraw, even after one declines. It returns false if any panel
        /// returned false, and true when there are no chart panels. An exception is logged and the
        /// result gathered so far is returned.
        /// </summary>
        public bool Redraw(ChartRedrawReason reason, object info)
        {
            bool redraw = true;
            try
            {
                foreach (ChartPanelView view in _chartPanels)
                {
                    if (!view.Redraw(reason, info)) redraw = false;
                }
            }
            catch (Exception ex)
            {
                Diag.LogException("VM Redraw ", ex);
            }
            return redraw;
        }

        public DataPoint LastDataPoint { get; set; }

        public DataPoint FirstDataPoint { get; set; }

        /// <summary>
        /// With a negative duration, a panel's StartTicks is later than its EndTicks. The test is
        /// true when the last point lies strictly between the two edges of at least one chart
        /// panel.
        /// </summary>
        public bool AreDataPointsDrawingOnCurrentWindow
        {
            get
            {
                if (LastDataPoint != null)
                {
                    foreach (ChartPanelView view in _chartPanels)
                    {
                        if (view.StartTicks > LastDataPoint.Time.Ticks)
                        {
                            if (view.EndTicks < LastDataPoint.Time.Ticks)
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Error points are ignored. The view follows the newest point only once a previous point
        /// exists, because the check runs before LastDataPoint is replaced. The very first point is
        /// also stored as FirstDataPoint. A redraw with the trend name as info happens only when
        /// the new point lies inside some panel's window.
        /// </summary>
        void OnNewDataPoint(object source, DataPointInfoEventArgs dpi)
        {
            try
            {
                if (!dpi.IsError)
                {
                    if (LastDataPoint != null) MoveToLastDataPoint();
                    first = LastDataPoint == null;
                    LastDataPoint = dpi.DataPoint;
                    if (first) { FirstDataPoint = dpi.DataPoint; }
                    if (AreDataPointsDrawingOnCurrentWindow)
                    {
                        Redraw(ChartRedrawReason.NewData, dpi.TrendName);
                    }
                }
            }
            catch (Exception ex)
            {
                Diag.LogException("VM On new DP ", ex);
            }

        }
        #endregion

        #region Chrome
        public Brush GridlineBrush
        {
            get
            {
                return _gridLineBrush;
            }
            set
            {
                _gridLineBrush = value;
            }
        }
        /// <summary>
        /// Also recolors the selection line. The legend text blocks are recolored only while the
        /// trend's chrome is collapsed.
        /// </summary>
        public Brush LegendBrush
        {
            get
            {
                return _legendBrush;
            }
            set
            {
                _legendBrush = value;
                selectionLine.Stroke = value;
                if (_trendControl.ChromeVisibility == Visibility.Collapsed)
                {
                    SetLegendBrush(value);
                }
            }
        }

        /// <summary>
        /// Stores the opacity and applies it to every X and Y legend text block.
        /// </summary>
        public double LegendOpacity
        {
            get
            {
                return _legendOpacity;
            }
            set
            {
                _legendOpacity = value;
                SetLegendOpacity(value);
            }
        }
        private void SetLegendOpacity(double opacity)
        {
            foreach (TextBlock block in XLegendText)
            {
                block.Opacity = opacity;
            }
            foreach (TextBlock block in YLegendText)
            {
                block.Opacity = opacity;
            }
        }

        private void SetLegendBrush(Brush newBrush)
        {
            foreach (TextBlock block in XLegendText)
            {
                block.Foreground = newBrush;
            }
            foreach (TextBlock block in YLegendText)
            {
                block.Foreground = newBrush;
            }
        }

        /// <summary>
        /// Maps a fraction of the X axis to ticks, with a pad that shrinks linearly to zero at the
        /// right end. For example, start 1000, duration -600, fraction 0.5 and pad 10 give 1000 +
        /// (long)(-300 - 5) = 695.
        /// </summary>
        public long PercentXAxisToTick(double percentOfXAxis, double pad)
        {
            return StartTicks + (long)((DurationTicks * percentOfXAxis) - (pad * (1 - percentOfXAxis)));
        }

        #endregion

        #region Layout
        public PanelLayoutMode PanelLayoutMode
        {
            get
            {
                return _panelLayoutMode;
            }
            // SinglePanel shows panel 0 but stores None. Tiled, Overlaid and Default store
            // themselves. Any other value is treated as a panel index: it is stored when it is
            // below the panel count and replaced by 0 otherwise, so with 3 panels a value of 5
            // shows and stores 0.
            set
            {
                Diag.LogStatus("Layout mode " + _panelLayoutMode + " ---->" + " " + value);
                switch (value)
                {
                    case PanelLayoutMode.SinglePanel:
                        ShowPanel(0);
                        _panelLayoutMode = PanelLayoutMode.None;
                        break;
                    case PanelLayoutMode.Tiled:
                        ShowTiledPanels();
                        _panelLayoutMode = value;
                        break;
                    case PanelLayoutMode.Overlaid:
                        ShowOverlaidPanels();
                        _panelLayoutMode = value;
                        break;
                    case PanelLayoutMode.Default:
                        ShowDefaultPanelLayout();
                        _panelLayoutMode = value;
                        break;
                    default:
                        ShowPanel((int)value);
                        _panelLayoutMode = ((int)value < _panels.Count) ? value : (PanelLayoutMode)0;
                        break;
                }
            }
        }

        public int NumberOfPanels
        {
            get { return _panels.Count; }
        }

        /// <summary>
        /// Shows every panel and gives each one the Tiled mode before one shared redraw.
        /// </summary>
        private void ShowTiledPanels()
        {
            foreach (PanelView panel in _panels)
            {
                ((IView)panel).Visibility = Visibility.Visible;
                panel.LayoutMode = PanelLayoutMode.Tiled;
            }
            Redraw(ChartRedrawReason.PanelLayoutChange);
        }

        private void ShowOverlaidPanels()
        {
            foreach (PanelView panel in _panels)
            {
                ((IView)panel).Visibility = Visibility.Visible;
                panel.LayoutMode = PanelLayoutMode.Overlaid;
            }
            Redraw(ChartRedrawReason.PanelLayoutChange);
        }

        private void ShowDefaultPanelLayout()
        {
            foreach (PanelView panel in _panels)
            {
                ((IView)panel).Visibility = Visibility.Visible;
                panel.LayoutMode = PanelLayoutMode.Default;
            }
            Redraw(ChartRedrawReason.PanelLayoutChange);
        }

        /// <summary>
        /// An index past the end falls back to 0. Only the view whose Ordinal matches stays
        /// visible, and every view gets the index as its layout mode.
        /// </summary>
        private void ShowPanel(int panel)
        {
            if (panel >= _panels.Count) panel = 0;
            foreach (PanelView view in _panels)
            {
                ((IView)view).Visibility = (panel == view.Ordinal) ? Visibility.Visible : Visibility.Collapsed;
                view.LayoutMode = (PanelLayoutMode)panel;
            }
            Redraw(ChartRedrawReason.PanelLayoutChange);
        }
        #endregion

        #region State Machine
        /// <summary>
        /// Ignored when already Active or Starting. This method only changes state; the update
        /// timer runs from Initialize until Stop.
        /// </summary>
        public void Start()
        {
            if ((state == RuntimeMachineStatus.Active) ||
                (state == RuntimeMachineStatus.Starting)) return;

            state = RuntimeMachineStatus.Starting;
            state = RuntimeMachineStatus.Active;

        }

        //Stop. This function Performs actions to put us into the Stopped state.
        public void Stop()
        {
            // Stopping halts the view update timer between the two state changes.
            if ((state == RuntimeMachineStatus.Stopped) ||
                (state == RuntimeMachineStatus.Stopping)) return;

            state = RuntimeMachineStatus.Stopping;
            viewUpdateTimer.Stop();
            state = RuntimeMachineStatus.Stopped;
        }

        // Pause. This function performs actions to put us into the Paused state.
        public void Pause()
        {
            // Freezes the data manager's pause buffers. After that it asks once for the oldest
            // time when history pens exist and the slider has not yet recorded it. When DataServer
            // is 2 it also stops history polling.
            if ((state == RuntimeMachineStatus.Paused) ||
                (state == RuntimeMachineStatus.Pausing)) return;
            state = RuntimeMachineStatus.Pausing;
            _dataManager.UpdatePauseBuffers(true);
            state = RuntimeMachineStatus.Paused;
            //if update once while the historical not requested
            if (_rangeSliderView != null && !_rangeSliderView.bOldestTimeSpanUpdated && HasHistoricalDataPens)
            {
                _hisRequestManager.StartGetOldestTimeTicks();
            }
            if (2 == _trendControl.DataServer)//poll mode
            {
                _hisRequestManager.StopPollHistoricalData();
            }
        }

        //PauseLocalCache. This function performs actions to put us into the Paused local cache state.
        public void PauseLocalCache()
        {
            // Same guarded transition as Pause, but without the oldest-time request or the poll
            // stop.
            if ((state == RuntimeMachineStatus.Paused) ||
                (state == RuntimeMachineStatus.Pausing)) return;
            state = RuntimeMachineStatus.Pausing;
            _dataManager.UpdatePauseBuffers(true);
            state = RuntimeMachineStatus.Paused;
        }
        //ResumeLocalCache. This function Performs actions to put us into the Resumed state. of the local cache data
        public void ResumeLocalCache()
        {
            // Has the same steps as Resume, including the jump to the newest point, but skips the
            // history reload and the poll restart.
            if ((state == RuntimeMachineStatus.Resuming) ||
                (state == RuntimeMachineStatus.Active)) return;
            if (state == RuntimeMachineStatus.Paused)
            {
                EnsureViewWindowOnDataPoints();
            }
            state = RuntimeMachineStatus.Resuming;
            StartTicks = _dataManager.AbsoluteLastDataPoint.Time.Ticks;
            _dataManager.UpdatePauseBuffers(false);
            Redraw(ChartRedrawReason.ViewStateChange);
            state = RuntimeMachineStatus.Active;
        }
        //Resume. This function Performs actions to put us into the Resumed state.
        public void Resume()
        {
            // Returns at once if already Resuming or Active. Coming from Paused, it first keeps
            // the window end on data. It then pans to the newest point, releases the pause
            // buffers, redraws, and becomes Active; only after that do the history reload and poll
            // restart run.
            if ((state == RuntimeMachineStatus.Resuming) ||
                (state == RuntimeMachineStatus.Active)) return;
            if (state == RuntimeMachineStatus.Paused)
            {
                EnsureViewWindowOnDataPoints();
            }
            state = RuntimeMachineStatus.Resuming;
            StartTicks = _dataManager.AbsoluteLastDataPoint.Time.Ticks;
            _dataManager.UpdatePauseBuffers(false);
            Redraw(ChartRedrawReason.ViewStateChange);
            state = RuntimeMachineStatus.Active;

            //check historical pens
            ResumeNeedLoadHistoricalData();
            if (2 == _trendControl.DataServer)//poll mode
            {
                _hisRequestManager.StartGetPollHistoricalData();
            }
        }

        public RuntimeMachineStatus Status
        {
            get { return state; }
            // Turns a requested target state into the matching action for the current state.
            // Active resumes from Paused and starts from Created or Stopped. Paused and Stopped
            // act only from Active. Every other pair, such as Paused requested while Stopped, does
            // nothing.
            set
            {
                switch (value)
                {
                    case RuntimeMachineStatus.Active:
                        switch (state)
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
                            default:
                                break;
                        }
                        break;
                    case RuntimeMachineStatus.Paused:
                        switch (state)
                        {
                            case RuntimeMachineStatus.Active:
                                Pause();
                                break;
                        }
                        break;
                    case RuntimeMachineStatus.Stopped:
                        switch (state)
                        {
                            case RuntimeMachineStatus.Active:
                                Stop();
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}
