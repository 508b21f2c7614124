/*
 * Keeps a range slider under a trend's chart panels in step with the time window those panels
 * show, with all slider values held in DateTime ticks. Initialize builds the slider canvas once,
 * binds it to the first chart panel found and subscribes to server-state, data, chart and slider
 * events. Slider drags push the window to the chart panel: the slider's upper end becomes the
 * panel's StartTicks and the window width becomes its negated DurationTicks. Chart changes, new
 * data and state changes flow back into the slider, while the sliderProcessing and _updating flags
 * stop the slider handlers from echoing those updates. While historical pens exist, releasing a
 * thumb or finishing a zoom past the live buffer asks the view manager to load historical data,
 * bounded by the oldest time the historian reported.
 */
namespace ObraTra.Client.Trend
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows;
    using System.Windows.Shapes;
    using ObraTra.Client.Toolkit;
    using ObraTra.Client.Util.HistorianWebService;
    using System.Windows.Controls.Primitives;
    using ObraTra.Util;
	using System.Windows.Input;
    using System.Linq;
	using System.Windows.Browser;
    using System.Windows.Threading;
    using ObraTra.Client.Framework;
	using ObraTra.Client.Util;

    public class RangeSliderView : PanelView, IView
    {
        #region Class Members
        /// <summary>
        /// The hosted slider control; its inner Slider holds the Minimum, Maximum, LowerValue and
        /// UpperValue that the private properties below wrap, all in ticks.
        /// </summary>
        RangeSlider slider = new RangeSlider() { Visibility = Visibility.Visible, HorizontalAlignment = HorizontalAlignment.Stretch, VerticalAlignment = VerticalAlignment.Stretch };
        /// <summary>
        /// Chart panels that slider moves are pushed to; Initialize adds at most one, the first
        /// ChartPanelView in the view manager's panel list.
        /// </summary>
        List<ChartPanelView> targets = new List<ChartPanelView>();

        public int TargetOrdinal
        {
            get { return _targetOrdinal; }
            set { _targetOrdinal = value; }
        }

		private int _targetOrdinal = 0;

        #endregion
        #region Public Methods
        public RangeSliderView()
		{
		}

		#region IView Implementation

		/// <summary>
		/// Explicit IView member that just forwards to the base panel's Visibility.
		/// </summary>
		Visibility IView.Visibility
		{
			get
			{
				return base.Visibility;
			}

			set
			{
				base.Visibility = value;
			}
		}

		#endregion

		public RangeSlider Slider
        {
            get
            {
                return slider;
            }
        }
        #endregion

        private double LowerValue
        {
            get
            {
                return slider.Slider.LowerValue;
            }
            set
            {
                slider.Slider.LowerValue = value;
            }
        }

        private double UpperValue
        {
            get
            {
                return slider.Slider.UpperValue;
            }
            set
            {
                slider.Slider.UpperValue = value;
            }
        }

        /// <summary>
        /// Left edge of the slider's range in ticks; unlike Max, this one can be set from outside
        /// the class.
        /// </summary>
        public double Min
        {
            get
            {
                return slider.Slider.Minimum;
            }
            set
            {
                slider.Slider.Minimum = value;
            }
        }

        /// <summary>
        /// Right edge of the slider's range in ticks, moved by new data, the clock, state changes
        /// and range refits.
        /// </summary>
        private double Max
        {
            get
            {
                return slider.Slider.Maximum;
            }
            set
            {
                slider.Slider.Maximum = value;
            }
        }

		/// <summary>
		/// Width of the window last pushed to the charts by the slider handlers; it starts at 0, so
		/// the first qualifying drag sets the duration as well as the start.
		/// </summary>
		private long _duration;
		/// <summary>
		/// 100 ms expressed in ticks (1,000,000); windows this narrow or narrower are ignored by
		/// zoom, navigation and the value-change handlers.
		/// </summary>
		private long _minimumDuration = TimeSpan.FromMilliseconds(100).Ticks;
		/// <summary>
		/// Set while this class changes the slider itself or handles a slider change, so the
		/// value-change handlers and pv_ChartPanelActivity skip the resulting events.
		/// </summary>
		private bool sliderProcessing;
		private ChartPanelView _chartPanelView;
		/// <summary>
		/// Guards TrendControlStatusChangeEvent against re-entry while it moves the thumbs.
		/// </summary>
		private bool _handlingUIEvent;
		/// <summary>
		/// Set while new data, data manager activity or chart activity moves the slider, so the
		/// value-change handlers neither pause the view nor write the window back to the charts.
		/// </summary>
		private bool _updating;
		/// <summary>
		/// Set after ReinitializeNewData has paused and resumed once.
		/// </summary>
		private bool reinitalized;

        /// <summary>
        /// Oldest historical time from the historian in its datalog form; 0 means unknown or
        /// unavailable, and every user checks for 0 before converting it.
        /// </summary>
        private ulong m_uOldestHistoricalTicks = 0;
        /// <summary>
        /// Becomes true once a total-time-span reply for this client arrives without a transport
        /// error; the thumb release handlers do nothing until then.
        /// </summary>
        private bool m_bOldestTimeSpanUpdated = false;
        /// <summary>
        /// Polled every 50 ms after a zoom reaches past the live buffer, to wait for the zooming to
        /// stop before loading history.
        /// </summary>
        private DispatcherTimer m_TimerToCheckMouseWheel = new DispatcherTimer();

        public bool bOldestTimeSpanUpdated
        {
            get
            {
                return m_bOldestTimeSpanUpdated;
            }
            set
            {
                m_bOldestTimeSpanUpdated = value;
            }
        }

        public ulong uOldestHistoricalTicks
        {
            get
            {
                return m_uOldestHistoricalTicks;
            }
            set
            {
                m_uOldestHistoricalTicks = value;
            }
        }

        #region Methods
        /// <summary>
        /// One-time setup is keyed on PanelCanvas being null, so later calls only re-run the base
        /// and slider initialisation and do not subscribe events twice.
        /// </summary>
        public override void Initialize(ViewManager viewManager, IDataManager dataManager, PanelBase panel, ITrendControl trendControl)
        {
            base.Initialize(viewManager, dataManager, panel, trendControl);
            slider.Initialize(trendControl, viewManager);

            if (PanelCanvas == null)
            {
                PanelCanvas = new Canvas();
                PanelCanvas.Background = ChartView.Fill;
                PanelCanvas.Margin = new Thickness(0, 5, 0, 0);
                trendControl.ChartCanvas.Children.Add(PanelCanvas);
                DrawBackground(RedrawHint.ChangeSize);

                slider.Width = PanelCanvas.Width;
                // The slider and its canvas take HeightPercent percent of the chart canvas height;
                // for example, a canvas 300 high at 10 percent gives 30.
                PanelCanvas.Height = slider.Height = trendControl.ChartCanvas.Height * HeightPercent / 100;

                PanelCanvas.Children.Add(slider);

                viewManager.ServerStateChange += this.vm_ServerStateChange;
                dataManager.NewData += this.DataManager_NewData;
                dataManager.DataManagerActivity += this.dm_DataManagerActivity;
                trendControl.TrendControlStatusChangeEvent += new TrendDelegates.TrendControlStatusEventHandler(TrendControlStatusChangeEvent);

                long currentMax = 0;
                long currentMin = 0;
                long currentDuration = 0;
                // Stops at the first ChartPanelView, which _chartPanelView keeps and later
                // handlers use for its DurationTicks.
                foreach (PanelView pv in viewManager.Panels)
                {
                    _chartPanelView = pv as ChartPanelView;
                    if (_chartPanelView != null)
                    {
                        targets.Add(_chartPanelView);

                        if (currentMin == 0)
                        {
                            currentMin = _chartPanelView.StartTicks;
                        }
                        if (currentMax == 0)
                        {
                            currentMax = _chartPanelView.EndTicks;
                            currentDuration = _chartPanelView.DurationTicks;
                        }

                        pv.ChartPanelActivity += this.pv_ChartPanelActivity;
                        break;
                    }
                }

                // The panel's StartTicks becomes the right end and its EndTicks the left end,
                // matching how the slider later pushes its upper value as StartTicks; the thumbs
                // then span the whole range.
                Max = currentMin;
                Min = currentMax;
                LowerValue = Min;
                UpperValue = Max;
                // The step is the panel's duration negated and divided by ten; for example, a
                // DurationTicks of -600,000,000 gives a step of 60,000,000 ticks, six seconds.
                Slider.Slider.ValueChange = -currentDuration / 10;

                Slider.Slider.UpperValueChanged += new EventHandler( Slider_UpperValueChanged );
                Slider.Slider.LowerValueChanged += new EventHandler( Slider_LowerValueChanged );

                Slider.Slider.LowerMouseLeftButtonUp += new EventHandler( Slider_LowerMouseLeftButtonUp );
                Slider.Slider.UpperMouseLeftButtonUp += new EventHandler( Slider_UpperMouseLeftButtonUp );

                // The total-time-span event comes from the shared DisplayManager, so the handler
                // filters out replies meant for other clients.
                DisplayManager compTImeSpanUpdate = DisplayManager.Current;
                {
                    compTImeSpanUpdate.evtTotalTimeSpanUpdateFinish += new EventHandler<GetTotalHistoricalTimeSpanCompletedEventArgs>(DisplayManager_TotalTimeSpanUpdateFinish);

                    Slider.Slider.MiddleThumbLostMouseCapture += new MouseEventHandler(Slider_MiddleThumbLostMouseCapture);
                 
                    // Must match the 50 ms that TimerToCheckMouseWheelCallbackHandler adds to its
                    // counter on each tick.
                    m_TimerToCheckMouseWheel.Interval = TimeSpan.FromMilliseconds(50); 
                    m_TimerToCheckMouseWheel.Tick += new EventHandler(TimerToCheckMouseWheelCallbackHandler);
                }
            }
        }

        /// <summary>
        /// Turns zoom and navigate requests from the trend control into new thumb positions,
        /// working on local copies and writing back only when the result is valid. It does nothing
        /// while the busy indicator shows or while it is already running. Every move is based on a
        /// quarter of the current width.
        /// </summary>
        public void TrendControlStatusChangeEvent(ITrendControl source, TrendControlStatusChangeInfo trendControlStatusChangeInfo)
        {
            bool isBusyIndicatorBusy = viewManager.GetBusyIndicatorStatus();
            if (_handlingUIEvent == false && !isBusyIndicatorBusy)
            {
                _handlingUIEvent = true;
                double upperValue = this.UpperValue;
                double lowerValue = this.LowerValue;
                double duration = this.UpperValue - this.LowerValue;
                double step = 0;
                double stepDuration = duration / 4;

                switch (trendControlStatusChangeInfo.Actions)
                {
                    case TrendControlStatusActions.ZoomTrend:
                        if (trendControlStatusChangeInfo.ZoomFactor != 0)
                        {
                            // The window grows or shrinks by step at each end. Example: an 8
                            // minute window with ZoomFactor 0.5 gives step = 2 min, so the window
                            // becomes 12 minutes. A factor above 1 (zoom in) narrows it: 2 gives
                            // 6 minutes. A factor of 0 leaves it unchanged.
                            step = stepDuration * (1 / trendControlStatusChangeInfo.ZoomFactor - 1);
                        }

                        // Upper and lower move apart by step each, so the width changes by twice
                        // step.
                        upperValue += step;
                        lowerValue -= step;

                        // If the zoom reaches before the first point in the real-time buffer,
                        // history is needed. Resetting the counter and starting the timer delays
                        // the load until the wheel has been idle long enough, and each further
                        // such zoom starts that wait again.
                        double minTicks = dataManager.AbsoluteFirstDataPointRealBuffer.Time.Ticks;
                        if (lowerValue < minTicks)
                        {
                            m_dCheckMouseWheelTotalTicks = 0;
                            m_TimerToCheckMouseWheel.Start();
                        }
                        break;
                    // Navigation moves the window by a quarter of its width; with Shift held only
                    // one edge moves, so Left widens the window leftward and Right widens it
                    // rightward. Example: a window from 600 to 1000 moved Left gives 500 to 900,
                    // or 500 to 1000 with Shift.
                    case TrendControlStatusActions.NavigateTrend:
                        switch (trendControlStatusChangeInfo.MoveDirection)
                        {
                            case TrendControlMoveDirections.Left:
                                step = -stepDuration;
                                if (Keyboard.Modifiers != ModifierKeys.Shift)
                                {
                                    upperValue += step;
                                }
                                lowerValue += step;
                                break;
                            case TrendControlMoveDirections.Right:
                                step = stepDuration;
                                upperValue += step;
                                if (Keyboard.Modifiers != ModifierKeys.Shift)
                                {
                                    lowerValue += step;
                                }
                                break;
                        }
                        // Without Shift, a window pushed past either end of the range is slid back
                        // against that end with its width kept, instead of being cut short.
                        if (lowerValue + duration > this.Max && Keyboard.Modifiers != ModifierKeys.Shift)
                        {
                            upperValue = this.Max;
                            lowerValue = this.Max - duration;
                        }
                        if (upperValue - duration < this.Min && Keyboard.Modifiers != ModifierKeys.Shift)
                        {
                            lowerValue = this.Min;
                            upperValue = this.Min + duration;
                        }
                        break;
                }
                // Final clamp to the range; with Shift held this may trim the edge that was
                // widened.
                if (upperValue > this.Max)
                {
                    upperValue = this.Max;
                }
                if (lowerValue < this.Min)
                {
                    lowerValue = this.Min;
                }
                // Values are written back only if upper is still above lower by more than 100 ms,
                // so a zoom that collapses the window, or a clamp that leaves almost nothing, is
                // dropped.
                if (upperValue > lowerValue && upperValue - lowerValue > _minimumDuration)
                {
                    UpperValue = upperValue;
                    LowerValue = lowerValue;
                    this.CheckMinMax();
                    Slider.Slider.UpdateLayout();
                }

                _handlingUIEvent = false;
            }
        }

        /// <summary>
        /// Earliest time any data or chart could need: the least of the data manager's first point,
        /// each target's EndTicks, and each target's StartTicks minus its display duration.
        /// </summary>
        private double minimumTicks
        {
            get
            {
                double min = dataManager.AbsoluteFirstDataPoint.Time.Ticks;
                foreach (ChartPanelView pv in targets)
                {
                    min = Math.Min(min, pv.EndTicks);
                    min = Math.Min(min, pv.StartTicks - pv.ChartView.DisplayDuration.Ticks);
                }

                return min;
            }
        }

        /// <summary>
        /// Refits the slider range when the runtime pauses or becomes active; other states are
        /// ignored.
        /// </summary>
        void vm_ServerStateChange(object source, RuntimeMachineStateChangeInfo info)
        {
            switch (info.NewState)
            {
				case RuntimeMachineStatus.Paused:
					// With historical pens and a known oldest time, that time becomes Min, but Min
					// is kept at least one window width below Max so the current window still
					// fits.
					if (this.viewManager.HasHistoricalDataPens
                        && this.m_bOldestTimeSpanUpdated 
                        && (this.m_uOldestHistoricalTicks != 0))
					{
						DateTime oldestHistoricalDateTime = CommonUtilities.DatalogTimeToDateTime(this.m_uOldestHistoricalTicks, 0);
						DateTime oldestdatetime = oldestHistoricalDateTime.ToLocalTime();
						long minTickFromHistorian = oldestdatetime.Ticks;
						long tempDurationTicks = (long)(Slider.Slider.UpperValue - Slider.Slider.LowerValue);
						if ((this.Max - minTickFromHistorian) < tempDurationTicks)
							this.Min = this.Max - tempDurationTicks;
						else
							this.Min = minTickFromHistorian;
					}
					else
					{
						this.Min = this.minimumTicks;
					}
					// Thumb positions are saved as fractions of the range after Min has changed
					// but before Max moves, then reapplied. Example: Min 0, Max 100 and thumbs at
					// 50 and 100 give 0.5 and 1.0; with Max 120 they become 60 and 120. A zero
					// range puts both thumbs at Min.
					double originalRange = this.Max - this.Min;
					double oldLowerPercent = originalRange == 0 ? 0 : (this.LowerValue - this.Min) / originalRange;
					double oldUpperPercent = originalRange == 0 ? 0 : (this.UpperValue - this.Min) / originalRange;

					this.Max = dataManager.AbsoluteLastDataPoint.Time.Ticks;
                    // Max ends as the current local clock time, replacing the last-data-point
                    // value set on the line before.
                    this.Max = DateTime.Now.Ticks;

					originalRange = this.Max - this.Min;
					this.LowerValue = this.Min + (originalRange * oldLowerPercent);
					this.UpperValue = this.Min + (originalRange * oldUpperPercent);
					break;
				case RuntimeMachineStatus.Active:
					// Coming straight from Starting only hides the forward and backward controls;
					// any other transition to Active recomputes Min first.
					if (info.OldState == RuntimeMachineStatus.Starting)
					{
						slider.ForwardsAndBackwardsControlsVisibility = Visibility.Collapsed;
					}
					else
					{
						this.Min = this.minimumTicks;
					}
					// Going live keeps the window width and pins its upper end to the newest data
					// point; sliderProcessing stops these writes from pausing the view again or
					// echoing to the charts.
					double duration = this.UpperValue - this.LowerValue;
					sliderProcessing = true;
					this.Max = dataManager.AbsoluteLastDataPoint.Time.Ticks;
					this.UpperValue = this.Max;
					this.LowerValue = this.Max - duration;
					sliderProcessing = false;
					break;
            }
        }

        /// <summary>
        /// Mirrors chart-panel window changes into the slider, using NewValue1 and NewValue2 as the
        /// new start (upper end) and signed duration, as UpateUpperAndLowerValues expects.
        /// _updating keeps the value-change handlers from pausing the view or pushing the same
        /// change back. Events arriving while the slider is being processed are ignored.
        /// </summary>
        void pv_ChartPanelActivity(ChartPanel source, ChartPanelActivityInfo info)
        {
            if (!sliderProcessing)
            {
                _updating = true;
                switch (info.Action)
                {
                    case ChartPanelAction.StartChange:
                        UpateUpperAndLowerValues((long)info.NewValue1, _chartPanelView.DurationTicks);
                        break;
                    case ChartPanelAction.DurationChange:
                        UpateUpperAndLowerValues((long)UpperValue, (long)info.NewValue1);
                        break;
                    case ChartPanelAction.StartAndDurationChange:
                        UpateUpperAndLowerValues((long)info.NewValue1, (long)info.NewValue2);
                        break;
                }
                _updating = false;
            }
        }

        /// <summary>
        /// Widens the range so it contains both thumbs; it never narrows it.
        /// </summary>
        private void CheckMinMax()
        {
            if (Min > LowerValue)
            {
                Min = LowerValue;
            }
            if (Max < UpperValue)
            {
                Max = UpperValue;
            }
        }

        /// <summary>
        /// Fills the short time label and, when the date display is enabled, the date label for the
        /// given tick count, storing the DateTime in each label's Tag.
        /// </summary>
        protected void UpdateDateTimeTextBlocks(long ticks,
			TextBlock shortLabel, TextBlock dayMonthYearLabel)
        {

            DateTime dt = new DateTime(ticks);
            // Fill in the short label with the preferred short format.
            shortLabel.Text = XLegendTimeFormat(dt, ChartView.TimeDisplayFormat, ChartView.DisplayMilliseconds);
            shortLabel.Tag = dt;

            // Only update the day/month/year label if the it is enabled.
            if (ChartView.DisplayDayMonYear == true)
            {
                dayMonthYearLabel.Text = dt.ToShortDateString();
                dayMonthYearLabel.Tag = dt;
            }                
        }

        /// <summary>
        /// Places the window from its upper end and a signed duration, with lower = upper +
        /// duration, so chart durations are negative. Example: upper 1,000 s and duration -60 s
        /// give lower 940 s. Durations within 100 ms either way are ignored, and afterwards the
        /// range is widened if a thumb falls outside it.
        /// </summary>
        private void UpateUpperAndLowerValues(long newUpper, long duration)
        {
            if (Math.Abs(duration) > _minimumDuration)
            {
                UpperValue = newUpper;
                LowerValue = UpperValue + duration;
                CheckMinMax();
                Slider.Slider.UpdateLayout();
            }
        }

        /// <summary>
        /// Reacts only to changes of the absolute first data point while the runtime is Active.
        /// With historical pens, an earlier first point lowers Min; without them, a later first
        /// point raises Min and re-pins the window to Max with the chart's duration.
        /// </summary>
        void dm_DataManagerActivity(IDataManager idm, DataManagerActivityInfo info)
        {
            if (viewManager.Status == RuntimeMachineStatus.Active)
            {
                switch (info.Action)
                {
                    case DataManagerAction.AbsoluteFirstDataPointChange:
                        DataPoint absoluteFirstDataPointChange = info.NewValue as DataPoint;
                        if (Min > absoluteFirstDataPointChange.Time.Ticks && viewManager.HasHistoricalDataPens)
                        {
                            _updating = true;
                            Min = absoluteFirstDataPointChange.Time.Ticks;
                            _updating = false;
                        }
                        else if (Min < absoluteFirstDataPointChange.Time.Ticks && !viewManager.HasHistoricalDataPens)
                        {
                            _updating = true;
                            Min = absoluteFirstDataPointChange.Time.Ticks;
                            UpperValue = Max;
                            UpateUpperAndLowerValues((long)UpperValue, _chartPanelView.DurationTicks);
                            _updating = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Pauses and resumes the view manager the first time it is called; later calls do nothing.
        /// It always returns true.
        /// </summary>
        private bool ReinitializeNewData()
        {
            if (!reinitalized)
            {
                viewManager.Pause();
                viewManager.Resume();
                reinitalized = true;
            }
            return true;
        }

        /// <summary>
        /// Live mode only: newer data extends Max and pins the window's upper end to it with the
        /// chart panel's duration, so the slider follows incoming data. Older or equal timestamps
        /// change nothing.
        /// </summary>
        void DataManager_NewData(object source, DataPointInfoEventArgs e)
        {
            if (viewManager.Status == RuntimeMachineStatus.Active)
            {
                DateTime newData = e.DataPoint.Time;                
                if (newData.Ticks > Max)
                {
                    _updating = true;
                    this.Max = e.DataPoint.Time.Ticks;

                    if (viewManager.Status == RuntimeMachineStatus.Active)
                    {
						UpperValue = Max;
						UpateUpperAndLowerValues((long)UpperValue, _chartPanelView.DurationTicks);
                    }
                    _updating = false;
                }
            }
        }

        #region Get History data

        /// <summary>
        /// Exposes m_lLastRequestDuration, the width of the last historical request; setting it
        /// changes whether the next thumb release counts as a new width.
        /// </summary>
        public double dCurrentDialogTimeSpan
        {
            get
            {
                return m_lLastRequestDuration;
            }
            set
            {
                m_lLastRequestDuration = value;
            }
        }

        /// <summary>
        /// Handles the historian's total-time-span reply, using only replies whose UserState
        /// matches this client's ID, ignoring case.
        /// </summary>
        void DisplayManager_TotalTimeSpanUpdateFinish(object sender, GetTotalHistoricalTimeSpanCompletedEventArgs e)
        {
            string str = e.UserState.ToString();
            if( System.String.Compare(viewManager.HisRequestManager.strClientID,str, StringComparison.OrdinalIgnoreCase) == 0 )
            {
                // On a transport error the oldest time is not marked as known, so thumb releases
                // keep waiting, and only the view and bar are updated.
                if( e.Error != null )
                {
					this.viewManager.HistoricalUpdateViewAndBar(false);
                    return;
                }

                if (e.Result == HistorianServiceResultCode.Success)
                {
                    this.m_uOldestHistoricalTicks = e.startTime;
                }
                else
                {
                    this.m_uOldestHistoricalTicks = 0;
                    string strError = CommonConstants.HistorianServiceResultCodeCovert(e.Result,
                                                "GetTotalTimeSpan");
                    if (e.Result != HistorianServiceResultCode.NoHistoryDataPeriodHasSelected)
                    {
                        DisplayManager.Current.StatusBar.WriteInfoMessage(strError, null);
                    }
                    Trace.WriteLine(strError);
                }

                this.m_bOldestTimeSpanUpdated = true;
                // A zero start and span make Max the last data point, and Min the historian's
                // oldest time when one was stored.
                this.UpdateRangeMinAndMaxValue(0, 0);
				this.viewManager.HistoricalUpdateViewAndBar(false);
            }
        }

		/// <summary>
		/// Window last sent to the historian, compared on thumb release so that an unchanged window
		/// is not requested again.
		/// </summary>
		private double m_dLastRequestUpValue = 0;
		private double m_dLastRequestLowerValue = 0;
		private double m_lLastRequestDuration = 0;
		/// <summary>
		/// After the lower thumb is released, history is requested only if historical pens exist,
		/// the oldest time is known and the width differs from the last request; moving the thumb
		/// without changing the width is not enough.
		/// </summary>
		private void Slider_LowerMouseLeftButtonUp(object sender, EventArgs e)
		{			
			if( this.viewManager.HasHistoricalDataPens)
			{
				if(!m_bOldestTimeSpanUpdated)
				{
					Trace.WriteLine("RangeSliderView:Slider_LowerMouseLeftButtonUp(): Oldest time is not ready");
					return;
				}
				if( this.viewManager.HasHistoricalDataPens)
				{
					long tempDurationTicks = (long)(Slider.Slider.UpperValue - Slider.Slider.LowerValue);
					if( m_lLastRequestDuration != tempDurationTicks)
					{
						StartLoadHistoricalData();

						m_dLastRequestUpValue = Slider.Slider.UpperValue;
						m_dLastRequestLowerValue = Slider.Slider.LowerValue;
						m_lLastRequestDuration = tempDurationTicks;
					}
				}
			}
		}

		/// <summary>
		/// Applies the same rule as the lower thumb when the upper thumb is released.
		/// </summary>
		private void Slider_UpperMouseLeftButtonUp(object sender, EventArgs e)
		{
			if( this.viewManager.HasHistoricalDataPens)
			{
				if(!m_bOldestTimeSpanUpdated)
				{
					Trace.WriteLine("RangeSliderView:Slider_LowerMouseLeftButtonUp(): Oldest time is not ready");
					return;
				}
				if( this.viewManager.HasHistoricalDataPens)
				{
					long tempDurationTicks = (long)(Slider.Slider.UpperValue - Slider.Slider.LowerValue);
					if( m_lLastRequestDuration != tempDurationTicks)
					{
						StartLoadHistoricalData();

						m_dLastRequestUpValue = Slider.Slider.UpperValue;
						m_dLastRequestLowerValue = Slider.Slider.LowerValue;
						m_lLastRequestDuration = tempDurationTicks;
					}
				}
			}
		}

        /// <summary>
        /// The middle thumb moves the window without resizing it, so its release also compares both
        /// edges with the last request. If nothing changed, the targets' StartTicks are set to the
        /// upper end again instead of loading.
        /// </summary>
        private void Slider_MiddleThumbLostMouseCapture(object sender, EventArgs e)
        {
            if (this.viewManager.HasHistoricalDataPens)
            {
                if (!m_bOldestTimeSpanUpdated)
                {
                    Trace.WriteLine("RangeSliderView:Slider_MiddleThumbLostMouseCapture(): Oldest time is not ready");
                    return;
                }
                if (this.viewManager.HasHistoricalDataPens)
                {
                    long tempDurationTicks = (long)(Slider.Slider.UpperValue - Slider.Slider.LowerValue);
                    if (m_lLastRequestDuration != tempDurationTicks 
                        || m_dLastRequestUpValue != Slider.Slider.UpperValue
                        || m_dLastRequestLowerValue != Slider.Slider.LowerValue)
                    {
                        StartLoadHistoricalData();

                        m_dLastRequestUpValue = Slider.Slider.UpperValue;
                        m_dLastRequestLowerValue = Slider.Slider.LowerValue;
                        m_lLastRequestDuration = tempDurationTicks;
                    }
                    else
                    {
                        foreach (ChartPanelView pv in targets)
                        {
                            pv.StartTicks = (long)Slider.Slider.UpperValue;
                        }
                    }
                }
            }
        }

        private double m_dCheckMouseWheelTotalTicks = 0;
        /// <summary>
        /// Each tick stops the timer, then loads history once the counter exceeds the mouse-wheel
        /// idle constant, and otherwise restarts the timer. The counter grows after the check, so
        /// the first tick after a reset tests 0, and the load comes on the first tick after the
        /// counter has passed the constant. Exceptions from the load are traced, not rethrown.
        /// </summary>
        private void TimerToCheckMouseWheelCallbackHandler(object sender, EventArgs ea)
        {
            m_TimerToCheckMouseWheel.Stop();

            if (m_dCheckMouseWheelTotalTicks > TimeSpan.FromMilliseconds(CommonConstants.MOUSE_WHEEL_FREE_TIME_MILSECOND_FOR_SILDERBAR_DRAG).Ticks)
            {
                try
                {
                    StartLoadHistoricalData();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Slider_CheckMouseWheel( ): meet a exception" + ex);
                }
            }
            else
            {
                m_TimerToCheckMouseWheel.Start();
            }

            m_dCheckMouseWheelTotalTicks += TimeSpan.FromMilliseconds(50).Ticks;
        }

        #endregion

        /// <summary>
        /// Picks how to load the slider's window, measured against the first point of the real-time
        /// buffer. A window starting after that point is served from the pause buffer; one that
        /// straddles it or ends before it is fetched from the historian. If an edge lands exactly
        /// on that point, for example when the lower value equals it, no branch runs.
        /// </summary>
        private void StartLoadHistoricalData()
        {
            if (viewManager.HasHistoricalDataPens)
            {
                double ticks = this.dataManager.AbsoluteFirstDataPointRealBuffer.Time.Ticks;
                if (Slider.Slider.LowerValue > ticks)
                {
                    viewManager.UpdatePauseBuffer();
                }

                if (Slider.Slider.LowerValue < ticks && Slider.Slider.UpperValue > ticks)
                {
                    viewManager.StartGetHistoricalData((long)Slider.Slider.LowerValue, (long)Slider.Slider.UpperValue);
                }

                if (Slider.Slider.UpperValue < ticks)
                {
                    viewManager.StartGetHistoricalData((long)Slider.Slider.LowerValue, (long)Slider.Slider.UpperValue);
                }
            }
        }

        /// <summary>
        /// Centres the popup over the trend's layout root, offset from the trend's own Canvas.Top
        /// and Canvas.Left, and returns the offsets used. Example: a layout 400 high and a popup
        /// 300 high give deltaTop 50.
        /// </summary>
        private Point PositionPopupForTrendConfig(UserControl popup)
        {
            // Button Height represents the height of the banner.
            double buttonHeight = CommonConstants.GetBannerHeight();

            double deltaTop = (trendControl.LayoutRoot.ActualHeight - popup.ActualHeight) / 2;
            double deltaLeft = (trendControl.LayoutRoot.ActualWidth - popup.ActualWidth) / 2;
            Trend trend = trendControl as Trend;
           
            double currentTop = Convert.ToDouble(trend.GetValue(Canvas.TopProperty));
            double currentLeft = Convert.ToDouble(trend.GetValue(Canvas.LeftProperty));


            //Get absolute position of LayoutRoot for Canvas in Trend.
            GeneralTransform trans = trendControl.LayoutRoot.TransformToVisual(Application.Current.RootVisual);
            // The root's absolute Y, minus the banner height, plus the offset shows whether the
            // popup top would sit above the banner; if so, the vertical offset becomes 0.
            if (trans.Transform(new Point(0, 0)).Y - buttonHeight + deltaTop < 0)
            {
                deltaTop = 0;
            }

            popup.SetValue(Canvas.TopProperty, currentTop + deltaTop);
            popup.SetValue(Canvas.LeftProperty, currentLeft + deltaLeft);

            return new Point(deltaLeft, deltaTop);
        }

        /// <summary>
        /// Opens the trend configuration window, but only for trends with historical pens. A window
        /// already present under the name TrendConfigWindow is left as it is, so this method adds
        /// at most one.
        /// </summary>
        public void ShowTrendConfiguration()
        {
            if (viewManager.HasHistoricalDataPens)
            {
                Trend trend = trendControl as Trend;
                Display display = DisplayManager.Current.GetDisplayByChild(trendControl);
                Panel displayRoot = display.DisplayRoot;
                TrendConfiguration twConfiguration = displayRoot.Children.OfType<TrendConfiguration>().FirstOrDefault(w => w.Name == "TrendConfigWindow");
                if (twConfiguration == null)
                {
                    // When creating the settings popup, we explicitly set its ZIndex so that it will also
                    // be above the elevated Trend content.
                    twConfiguration = new TrendConfiguration();
                    twConfiguration.SetValue(Canvas.ZIndexProperty, 110);
                    twConfiguration.Name = "TrendConfigWindow";

                    twConfiguration.txt_Title.Text =  "Trend Configuration - " + trend.Title;
                    twConfiguration.Initialize(viewManager, trendControl, this);
                    displayRoot.Children.Add(twConfiguration);
                    twConfiguration.UpdateLayout();
                    //Position the twConfiguration Window
                    this.PositionPopupForTrendConfig(twConfiguration);
                    //Show Clip rectangle
                    this.ShowModalWindow(true);
                }
            }
        }

        /// <summary>
        /// Adds or removes the gray cover under the configuration window. The cover takes the
        /// display root's size at the moment it is added and sits at ZIndex 100, under the window's
        /// 110. Each true call adds a new cover; false removes the first one with the cover's name
        /// and does nothing if there is none.
        /// </summary>
        public void ShowModalWindow(bool InModalState)
        {
            Display display = DisplayManager.Current.GetDisplayByChild(trendControl);
            Panel displayRoot = display.DisplayRoot;
            if (InModalState)
            {
                Rectangle rect = new Rectangle();
                rect.Width = displayRoot.ActualWidth;
                rect.Height = displayRoot.ActualHeight;
                rect.Name = "rtgTrendConfigModelCover";
                rect.Fill = new SolidColorBrush(Colors.Gray);
                rect.Opacity = 0.6;
                rect.SetValue(Canvas.ZIndexProperty, 100);
                displayRoot.Children.Add(rect);
            }
            else
            {
                Rectangle rect = displayRoot.Children.OfType<Rectangle>().FirstOrDefault(r => r.Name == "rtgTrendConfigModelCover");
                if (displayRoot.Children.Contains(rect))
                {
                    displayRoot.Children.Remove(rect);
                }
            }
        }

        /// <summary>
        /// Refits Min and Max while keeping the thumbs at the same fractions of the range. Min
        /// comes from the historian's oldest time when known, otherwise from minimumTicks; unlike
        /// the Paused case, it is not kept a window width below Max. With a positive span, Max is
        /// the later of startTicks plus the span and the last data point. Example: start 900, span
        /// 200 and last point 1,000 give Max 1,100.
        /// </summary>
        public void UpdateRangeMinAndMaxValue(double startTicks,double currentTimeSpan)
        {
			// Records the span as the last request width used by the thumb-release checks.
			m_lLastRequestDuration = currentTimeSpan;
            if (this.viewManager.HasHistoricalDataPens
                && m_bOldestTimeSpanUpdated
                && (this.m_uOldestHistoricalTicks != 0))
            {
                DateTime oldestHistoricalDateTime = CommonUtilities.DatalogTimeToDateTime(this.m_uOldestHistoricalTicks, 0);
                DateTime oldestdatetime = oldestHistoricalDateTime.ToLocalTime();
                double minTickFromHistorian =  oldestdatetime.Ticks;
                this.Min = minTickFromHistorian;
            }
            else
            {
                this.Min = this.minimumTicks;
            }
            double originalRange = this.Max - this.Min;
            double oldLowerPercent = originalRange == 0 ? 0 : (this.LowerValue - this.Min) / originalRange;
            double oldUpperPercent = originalRange == 0 ? 0 : (this.UpperValue - this.Min) / originalRange;     

            if (currentTimeSpan > 0)
            {
                if (startTicks + currentTimeSpan > dataManager.AbsoluteLastDataPoint.Time.Ticks)
                    this.Max = startTicks + currentTimeSpan;
                else
                    this.Max = dataManager.AbsoluteLastDataPoint.Time.Ticks;
            }
            else
            {
                this.Max = dataManager.AbsoluteLastDataPoint.Time.Ticks;
            }
            originalRange = this.Max - this.Min;
            this.LowerValue = this.Min + (originalRange * oldLowerPercent);
            this.UpperValue = this.Min + (originalRange * oldUpperPercent);
        }

        /// <summary>
        /// Moves the thumbs to an explicit start and end, pushes the window to the targets and
        /// requests history for it; all of this is skipped when the lower value and width already
        /// match. Charts get endticks as start and the negated width as duration; a chart already
        /// at that duration, or any chart while Resuming, only has its start moved.
        /// </summary>
        public void RequestDateForXAxisStartTimeDateTimeChange(long startticks, long endticks)
        {
            long tempDurationtick = (long)(Slider.Slider.UpperValue - Slider.Slider.LowerValue);
            long endstartticks = endticks - startticks;
            if (LowerValue != startticks || tempDurationtick != endstartticks)
            {
                Slider.Slider.UpperValue = endticks;
                Slider.Slider.LowerValue = startticks;
                foreach (ChartPanelView pv in targets)
                {
                    if (pv.DurationTicks == -endstartticks || viewManager.Status == RuntimeMachineStatus.Resuming)
                    {
                        pv.StartTicks = endticks;
                    }
                    else
                    {
                        pv.SetDurationAndStart(endticks, -endstartticks);
                    }
                }
                this.viewManager.StartGetHistoricalData(startticks, endticks);
            }
        }

        /// <summary>
        /// Works like DataManager_NewData but is driven by the local clock: in live mode, Max and
        /// the window's upper end move to now whenever now is past Max.
        /// </summary>
        public void UpdateMaxandUpperVaule()
        {
            if (viewManager.Status == RuntimeMachineStatus.Active)
            {
                DateTime newData = DateTime.Now;
                if (newData.Ticks > Max)
                {
                    _updating = true;
                    this.Max = DateTime.Now.Ticks;

                    if (viewManager.Status == RuntimeMachineStatus.Active)
                    {
                        UpperValue = Max;
                        UpateUpperAndLowerValues((long)UpperValue, _chartPanelView.DurationTicks);
                    }
                    _updating = false;
                }
            }
        }
        #endregion
        /// <summary>
        /// Pushes a user drag of the lower edge to the charts, ignoring widths under 100 ms and
        /// changes made while _updating is set. A live view is paused first, since
        /// DataManager_NewData only re-pins the window while Active. When the width changed since
        /// the last push, each chart gets start and negated width, or only start if its duration
        /// already matches or the runtime is Resuming; otherwise only start moves.
        /// </summary>
        private void Slider_LowerValueChanged(object sender, EventArgs e)
        {
            if (!sliderProcessing)
            {
                sliderProcessing = true;
				if (UpperValue - LowerValue >= _minimumDuration && !_updating)
				{
					if (viewManager.Status == RuntimeMachineStatus.Active )
					{
						viewManager.Pause();
					}
					long tempDurationTicks = (long)(Slider.Slider.UpperValue - Slider.Slider.LowerValue);
					if (_duration != tempDurationTicks)
					{
						foreach (ChartPanelView pv in targets)
						{
							if (pv.DurationTicks == -tempDurationTicks || viewManager.Status == RuntimeMachineStatus.Resuming)
							{
								pv.StartTicks = (long)Slider.Slider.UpperValue;
							}
							else
							{
								pv.SetDurationAndStart((long)Slider.Slider.UpperValue, -tempDurationTicks);
							}
						}
						_duration = tempDurationTicks;
					}
					else
					{
						foreach (ChartPanelView pv in targets)
						{
							pv.StartTicks = (long)Slider.Slider.UpperValue;
						}
					}
				}
                sliderProcessing = false;
            }
        }

        /// <summary>
        /// Same as Slider_LowerValueChanged for the upper edge; both read the whole window from the
        /// slider, so either handler pushes the full window.
        /// </summary>
        private void Slider_UpperValueChanged(object sender, EventArgs e)
        {
            if (!sliderProcessing)
            {
                sliderProcessing = true;
                if (UpperValue - LowerValue >= _minimumDuration && !_updating)
                {
                    if (viewManager.Status == RuntimeMachineStatus.Active)
                    {
                        viewManager.Pause();
                    }
                    long tempDurationTicks = (long)(Slider.Slider.UpperValue - Slider.Slider.LowerValue);
                    if (_duration != tempDurationTicks)
                    {
                        foreach (ChartPanelView pv in targets)
                        {
                            if (pv.DurationTicks == -tempDurationTicks || viewManager.Status == RuntimeMachineStatus.Resuming)
                            {
                                pv.StartTicks = (long)Slider.Slider.UpperValue;
                            }
                            else
                            {
                                pv.SetDurationAndStart((long)Slider.Slider.UpperValue, -tempDurationTicks);
                            }
                        }
                        _duration = tempDurationTicks;
                    }
                    else
                    {
                        foreach (ChartPanelView pv in targets)
                        {
                            pv.StartTicks = (long)Slider.Slider.UpperValue;
                        }
                    }
                }
                sliderProcessing = false;
            }
        } 
		/// <summary>
		/// Resize and Redraw do nothing here; Redraw reports success without drawing.
		/// </summary>
		public override void Resize()
		{
		}        

		public override void Resize(RedrawHint hint)
		{
		}

		public override bool Redraw(ChartRedrawReason reason, object info)
		{
			return true;
		}
    }
  
}
