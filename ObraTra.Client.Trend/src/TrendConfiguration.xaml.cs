using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ObraTra.Client.Framework;
using ObraTra.Util;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Provides the configuration for the Obratra Trending control
    /// </summary>
    public partial class TrendConfiguration : UserControl
    {
        private ITrendControl						m_trendControl = null;
        private RangeSliderView						m_rangeSliderView = null;
        private ViewManager							m_viewManage = null;

        private DateTime							m_HistoricalEndDateTime;
        private DateTime							m_xAxisStartTimeDateTime;
        private DateTime							m_DefaultStartDataTime;

        private bool								m_bIsHistoricalEndDateTimeSet = false;
        private bool								m_bIsxAxisStartTimeDateTimeSet = false;
        private TimeSpan							m_CurrentTimeSpan;
        private Int64								m_LNumericUpDownValue = 0;
        private int									m_ICurrentNumericUpDownUnit = 0;

        private bool								m_bSaveWithError = false;

        FrameworkElementDragger						m_dragger = new FrameworkElementDragger();

        /// <summary>
        /// Initializes a new instance of the TrendConfiguration class.
        /// </summary>
        public TrendConfiguration ()
        {
            InitializeComponent();
            m_dragger.Attach(this);
            // Defaults are applied before the handlers below are attached, so setting the span to
            // 0 here raises no change handling.
            this.SetUIDefault();

            //register event
            this.dp_startdate.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(dp_startdate_SelectedDateChanged);
            // Each handler ignores one change while its control is disabled. LoadUIValue relies on
            // this by disabling controls before filling them.
            this.tp_starttime.ValueChanged += new RoutedPropertyChangedEventHandler<DateTime?>(tp_starttime_ValueChanged);
            this.nu_timespan.ValueChanged += new RoutedPropertyChangedEventHandler<double>(nu_timespan_ValueChanged);
            this.cb_timespan.SelectionChanged += new SelectionChangedEventHandler(cb_timespan_SelectionChanged);
            this.dp_enddate.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(dp_enddate_SelectedDateChanged);
            this.tp_endtime.ValueChanged += new RoutedPropertyChangedEventHandler<DateTime?>(tp_endtime_ValueChanged);
            this.nu_timespan.Parsing += new EventHandler<UpDownParsingEventArgs<double>>(nu_timespan_Parsing);
        }

        /// <summary>
        /// Initializes the Trend Configuration control
        /// </summary>
        /// <param name="viewManager">View Manager singleton Instance</param>
        /// <param name="trendControl">Trend control singleton instance</param>
        /// <param name="rangeSliderView">Trend RangeSlider control</param>
        public void Initialize (ViewManager viewManager, ITrendControl trendControl, RangeSliderView rangeSliderView)
        {
            // The button handlers read the references stored here, so Initialize must run before
            // the dialog is used.
            m_trendControl = trendControl;
            m_rangeSliderView =rangeSliderView;
            m_viewManage = viewManager;            
            LoadUIValue();
        }

        /// <summary>
        /// Restore UI to default
        /// </summary>
        private void SetUIDefault()
        {
            // Both pickers share the 1992 to 2037 range. The 2037 end matches the viewer end-time
            // limit checked in ValidateFormAndDoAction.
            this.dp_enddate.DisplayDateStart = this.dp_startdate.DisplayDateStart = new DateTime(1992, 1, 1);
            this.dp_enddate.DisplayDateEnd = this.dp_startdate.DisplayDateEnd = new DateTime(2037, 12, 31);
            this.nu_timespan.Value = 0;
        }

        /// <summary>
        /// Convert timespan to Value + Unit use for UI's NumericUpDown control
        /// the Unit are second, minute, hour, day
        /// </summary>
        /// <param name="timespanvalue">timespan</param>
        private void ConvertTimespanToNumericUpDown( Int64 timespanvalue)
        {
            // iUnit holds the factor from each unit to the next one (seconds to minutes to hours
            // to days), not the number of seconds per unit.
            const int TOTAL_COMBO_ITEM = 4;
            int[] iUnit = new int[TOTAL_COMBO_ITEM];
            iUnit[0] = 1; // Second 
            iUnit[1] = 60; // minute
            iUnit[2] = 60; // hours
            iUnit[3] = 24; // days

            int iSelectedIndex = 0;
            for (int i = 1; i < TOTAL_COMBO_ITEM; i++)
            {
                // 32767 is the NumericUpDown maximum, so while the value is above it, the unit
                // steps up. Integer division drops the remainder, e.g. 100000 s becomes 1666
                // minutes.
                if (timespanvalue > 32767)
                {           
                    timespanvalue = timespanvalue / iUnit[i];
                    iSelectedIndex = iSelectedIndex + 1;
                }
            }

            // Then keep moving to larger units only while the division is exact, e.g. 7200 s gives
            // 120 minutes, then 2 hours, and stops because 2 is not a multiple of 24. A value of 0
            // divides exactly at every step and ends as 0 Days.
            for (int i = iSelectedIndex + 1; i < TOTAL_COMBO_ITEM; i++)
            {
                if (timespanvalue % iUnit[i] != 0)
                    break;
                iSelectedIndex = iSelectedIndex + 1;
                timespanvalue = timespanvalue / iUnit[i];
            }

            //set output value
            m_ICurrentNumericUpDownUnit = iSelectedIndex;
            m_LNumericUpDownValue = timespanvalue;
        }
        
        /// <summary>
        /// Initialize uI value
        /// </summary>
        private void LoadUIValue()
        {
            // The slider values are DateTime ticks. The span is upper minus lower, so the start
            // computed below equals the lower value.
            long l_timespand = (long)(m_rangeSliderView.Slider.Slider.UpperValue - m_rangeSliderView.Slider.Slider.LowerValue);            
            DateTime lDateTime = new DateTime((long)m_rangeSliderView.Slider.Slider.UpperValue);
            m_DefaultStartDataTime = lDateTime.Subtract(TimeSpan.FromTicks(l_timespand));

            // Controls are disabled before they are filled. The change each assignment raises is
            // then taken by the handler as a load: it re-enables the control and returns without
            // flagging a change.
            this.dp_startdate.IsEnabled = false;
            this.tp_starttime.IsEnabled = false;
            this.dp_startdate.SelectedDate = m_DefaultStartDataTime;
            this.tp_starttime.Value = m_DefaultStartDataTime;

            TimeSpan lCurrentTimeSpan =  TimeSpan.FromTicks(l_timespand);
            TimeSpan dCurrentDialogTimeSpan = TimeSpan.FromTicks(1);
            if (m_rangeSliderView.dCurrentDialogTimeSpan > 0)
                dCurrentDialogTimeSpan = TimeSpan.FromTicks((long)(m_rangeSliderView.dCurrentDialogTimeSpan));
            else
                dCurrentDialogTimeSpan = TimeSpan.FromSeconds(m_trendControl.InitDisplayDurationSeconds);


            long lTimeSpanCheck = 0;
            long lDefaultTimeSpan = 0;
            // Ticks / 10000000 gives whole seconds, truncated. If the slider span is within 2
            // seconds of the dialog span, the dialog span is shown instead, e.g. 3599.5 s against
            // 3600 s shows 1 Hours.
            lTimeSpanCheck = Math.Abs(dCurrentDialogTimeSpan.Subtract(lCurrentTimeSpan).Ticks/TimeSpan.TicksPerSecond);
            lDefaultTimeSpan = TimeSpan.FromSeconds(2.0).Ticks/TimeSpan.TicksPerSecond;

            if ( lTimeSpanCheck <= lDefaultTimeSpan )
                lCurrentTimeSpan = dCurrentDialogTimeSpan;

            long LDefaultTimeSpanSeconds = (long)lCurrentTimeSpan.TotalSeconds;

            this.nu_timespan.IsEnabled = false;
            this.cb_timespan.IsEnabled = false;

            // A slider span under 2 seconds is shown as the 2-second minimum, and Apply is left
            // enabled so that minimum can be applied. Otherwise nothing is pending and Apply
            // starts disabled.
            if (TimeSpan.FromTicks(l_timespand).TotalSeconds < 2)
            {
                this.nu_timespan.Value = 2;
                this.cb_timespan.SelectedIndex = 0;
                this.btnApply.IsEnabled = true;
            }
            else
            {
                this.ConvertTimespanToNumericUpDown(LDefaultTimeSpanSeconds);
                this.nu_timespan.Value = m_LNumericUpDownValue;
                this.cb_timespan.SelectedIndex = m_ICurrentNumericUpDownUnit;
                this.btnApply.IsEnabled = false;
            }

            // The historical end time is the slider minimum, in DateTime ticks.
            DateTime lHistoricalEndDateTime = new DateTime((long)m_rangeSliderView.Min);
            this.dp_enddate.IsEnabled = false;
            this.tp_endtime.IsEnabled = false;
            this.dp_enddate.SelectedDate = lHistoricalEndDateTime;
            this.tp_endtime.Value = lHistoricalEndDateTime;
        }

        /// <summary>
        /// Save UI value to Member value
        /// </summary>
        private void SaveUIValue()
        {
            //convert time from date time control to DateTime data type
            DateTime  dtSetDate = new DateTime(), dtSetTime = new DateTime();
            // The date comes from the date picker and the time of day from the time picker, at
            // whole-second resolution. If either is null, the previous member value is kept.
            if (this.dp_enddate.SelectedDate != null && this.tp_endtime.Value != null)
            {
                dtSetDate = this.dp_enddate.SelectedDate.Value; // date value
                dtSetTime = this.tp_endtime.Value.Value; // time value
                int iYear = dtSetDate.Year, iMonth = dtSetDate.Month, iDays = dtSetDate.Day;
                int iHour = dtSetTime.Hour, iMinute = dtSetTime.Minute, iSecond = dtSetTime.Second;
                this.m_HistoricalEndDateTime = new DateTime(iYear, iMonth, iDays, iHour, iMinute, iSecond);
            }
            if (this.dp_startdate.SelectedDate != null && this.tp_starttime.Value != null)
            {                
                dtSetDate = this.dp_startdate.SelectedDate.Value; // date value
                dtSetTime = this.tp_starttime.Value.Value; // time value
                int iYear = dtSetDate.Year, iMonth = dtSetDate.Month, iDays = dtSetDate.Day;
                int iHour = dtSetTime.Hour, iMinute = dtSetTime.Minute, iSecond = dtSetTime.Second;
                this.m_xAxisStartTimeDateTime = new DateTime(iYear,iMonth ,iDays,iHour, iMinute ,iSecond );
            }

            //convert timespan
            if (this.nu_timespan.Value > 0 && this.cb_timespan.SelectedIndex >= 0)
            {
                // Unlike the conversion table, these are seconds per unit, e.g. 3 Hours gives 3 *
                // 3600 = 10800 seconds. A zero value or no selected unit gives a zero span, which
                // the 2-second check rejects when the start time is pending.
                const int TOTAL_COMBO_ITEM = 4;                
                int[] iUnit = new int[TOTAL_COMBO_ITEM];

                iUnit[0] = 1; // Second 
                iUnit[1] = 60; // minute
                iUnit[2] = 60 * 60; // hours
                iUnit[3] = 60 * 60 * 24; // days

                long lSeconds = (long)(this.nu_timespan.Value * iUnit[this.cb_timespan.SelectedIndex]);
                this.m_CurrentTimeSpan = TimeSpan.FromSeconds((double)lSeconds);
            }
            else
                this.m_CurrentTimeSpan = TimeSpan.FromSeconds(0);
            
        }

        /// <summary>
        /// Validate the valid of value
        /// And then do the action base on updated valid value
        /// </summary>
        private void ValidateFormAndDoAction()
        {
            //Validate and Do action on Historical End Time
            if ( this.m_bIsHistoricalEndDateTimeSet == true )
            {
                // The error flag is reset per block. An error in this block returns before the
                // start-time block runs, so both entries must pass for the start time to be
                // applied.
                m_bSaveWithError = false;
                if (this.m_xAxisStartTimeDateTime < this.m_HistoricalEndDateTime)
                {
                    this.tb_errormessage.Text = "Can not set the Start Time is less than Historical End Time";
                    m_bSaveWithError = true;
                    return;
                }

                // End times before 1970-01-01, compared in UTC, are not sent to the slider and
                // raise no message.
                DateTime ltRefDate = new DateTime(1970, 1, 1);
                DateTime lSetHistoricalEndDateTime = this.m_HistoricalEndDateTime.ToUniversalTime();
                if ( lSetHistoricalEndDateTime.Ticks >= ltRefDate.Ticks )
                {
                    ulong lSetTickTime = CommonUtilities.DateTimeToDatalogTime(lSetHistoricalEndDateTime);
                    ulong lCurTickTime = m_rangeSliderView.uOldestHistoricalTicks;
                    // The slider and the status bar are updated only when the end time differs
                    // from the oldest ticks already stored.
                    if (lSetTickTime != lCurTickTime)
                    {
                        m_rangeSliderView.uOldestHistoricalTicks = lSetTickTime;
                        m_rangeSliderView.bOldestTimeSpanUpdated = true;

                        m_rangeSliderView.UpdateRangeMinAndMaxValue(this.m_xAxisStartTimeDateTime.Ticks, this.m_CurrentTimeSpan.Ticks);

                        String MsgText = m_trendControl.Title + " end time has been set to " + m_HistoricalEndDateTime;

                        DisplayManager.Current.StatusBar.WriteInfoMessage(MsgText);
                    }
                }

            }

            //Validate and Do action on X Axis Start Time
            if (this.m_bIsxAxisStartTimeDateTimeSet == true)
            {
                m_bSaveWithError = false;

                //Time span too small, can not be set lower than refresh rate
                if ( this.m_CurrentTimeSpan < TimeSpan.FromSeconds(2) )
                {
                    // 2 seconds is the minimum span, the same value LoadUIValue enforces. The span
                    // is raised to it here, but the return still blocks the update, and the next
                    // SaveUIValue recomputes the span from the controls.
                    this.tb_errormessage.Text = "Time span must greater than the refresh rate";                    
                    this.m_CurrentTimeSpan = TimeSpan.FromSeconds(2);
                    m_bSaveWithError = true;
                    return;
                }
                //Start Time can not be lower than End Time
                if ( this.m_xAxisStartTimeDateTime < this.m_HistoricalEndDateTime )
                {
                    this.tb_errormessage.Text = "Can not set the Start Time is less than Historical End Time";
                    m_bSaveWithError = true;
                    return;
                }
                //Viewer end time can not be later than 31-12-2037
                DateTime limitEndDate = new DateTime(2037, 12, 31);
                // The limit is midnight at the start of 31 Dec 2037, so start plus span must end
                // no later than 00:00 that day.
                DateTime nextEndDate = this.m_xAxisStartTimeDateTime.Add(m_CurrentTimeSpan);
                if (nextEndDate > limitEndDate)
                {
                    this.tb_errormessage.Text = "The select time span would create a viewer endtime later than 12/31/2037";
                    m_bSaveWithError = true;
                    return;
                }

                m_rangeSliderView.UpdateRangeMinAndMaxValue(this.m_xAxisStartTimeDateTime.Ticks, this.m_CurrentTimeSpan.Ticks);

                DateTime lNewEndDateTime = this.m_xAxisStartTimeDateTime.Add(this.m_CurrentTimeSpan);
                m_rangeSliderView.RequestDateForXAxisStartTimeDateTimeChange(this.m_xAxisStartTimeDateTime.Ticks, lNewEndDateTime.Ticks);

            }
        }

        /// <summary>
        /// Remove the Trend confguration  modal dialog
        /// </summary>
        private void RemoveTrendConfigDialog()
        {
            // The modal state is cleared before the dialog is removed. The Contains check makes a
            // repeated removal harmless.
            m_rangeSliderView.ShowModalWindow(false);

            Display lDisplay = DisplayManager.Current.GetDisplayByChild(m_trendControl);

            Panel displayRoot = lDisplay.DisplayRoot;
            if (displayRoot.Children.Contains(this))
                displayRoot.Children.Remove(this);
        }

        /// <summary>
        /// Apply button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_TrendConfigurationApply_Click ( object sender, RoutedEventArgs e )
        {
            //save ui value to member value
            this.SaveUIValue();
            this.ValidateFormAndDoAction();
            if (!m_bSaveWithError)
            {
                // Pending flags are cleared only on success, so a rejected entry stays pending and
                // Apply stays enabled for another try.
                this.btnApply.IsEnabled = false;
                this.m_bIsxAxisStartTimeDateTimeSet = false;
                this.m_bIsHistoricalEndDateTimeSet = false;
            }
        }

        /// <summary>
        /// OK button click event handle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_TrendConfigurationOkButton_Click(object sender, RoutedEventArgs e)
        {
            //save ui value to member value
            this.SaveUIValue();
            this.ValidateFormAndDoAction();

            if (!m_bSaveWithError)
            {
                // On error the dialog stays open with the message shown.
                this.btnApply.IsEnabled = false;
                this.m_bIsxAxisStartTimeDateTimeSet = false;
                this.m_bIsHistoricalEndDateTimeSet = false;
                this.RemoveTrendConfigDialog();
            }
        }

        /// <summary>
        /// Cancel button click handle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_TrendConfigurationCancelButton_Click ( object sender, RoutedEventArgs e )
        {
            this.RemoveTrendConfigDialog();
        }

        /// <summary>
        /// Restore Default button click event handle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_RestoreDefault_Click ( object sender, RoutedEventArgs e )
        {
            Trend	lTrendContriol = m_trendControl as Trend;  
            
            this.ConvertTimespanToNumericUpDown((long)m_trendControl.InitDisplayDurationSeconds);
            this.nu_timespan.Value = m_LNumericUpDownValue;
            this.cb_timespan.SelectedIndex = m_ICurrentNumericUpDownUnit;

            //Restore to default time span
            
            long l_defaultTimeSpanValue = TimeSpan.FromSeconds(m_trendControl.InitDisplayDurationSeconds).Ticks;
            // The default view ends at the current local time and starts one initial display
            // duration earlier.
            DateTime lCurTime = DateTime.Now;

            DateTime lStartTime = lCurTime.Subtract(TimeSpan.FromSeconds(m_trendControl.InitDisplayDurationSeconds));
            // Once the pickers are enabled, these assignments run the change handlers, which mark
            // the start time as pending and enable Apply.
            this.dp_startdate.SelectedDate = lStartTime;
            this.tp_starttime.Value = lStartTime;
            //reset the oldest time span flag if the historical end time is later than the new start time
            DateTime lHistoricalEndDateTime = new DateTime((long)m_rangeSliderView.Min);            
            if (lHistoricalEndDateTime > lStartTime)
                m_rangeSliderView.bOldestTimeSpanUpdated = false;
            
            m_rangeSliderView.UpdateRangeMinAndMaxValue(lStartTime.Ticks, l_defaultTimeSpanValue);
            lTrendContriol.RestoreDefault();
        }

        /// <summary>
        /// Start Date Picker value changed event handle
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dp_startdate_SelectedDateChanged ( object sender, SelectionChangedEventArgs e )
        {
            DatePicker lDatePicker = sender as DatePicker;
            
            //By pass the selectitem changed when UI control first init and has not been enabled
            if (lDatePicker.IsEnabled == false)
            {
                // The first change after LoadUIValue disabled this control comes from its own
                // assignment, so it only re-enables the control.
                lDatePicker.IsEnabled = true;
                return;
            }

            this.btnApply.IsEnabled = true;
            this.m_bIsxAxisStartTimeDateTimeSet = true;
            this.tb_errormessage.Text = "";

        }

        /// <summary>
        /// Start Time value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tp_starttime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<DateTime?> e)
        {
            TimePicker ltPickcer = sender as TimePicker;

            //By pass the selectitem changed when UI control first init and has not been enabled
            if (ltPickcer.IsEnabled == false)
            {
                ltPickcer.IsEnabled = true;
                return;
            }

            this.btnApply.IsEnabled = true;
            this.m_bIsxAxisStartTimeDateTimeSet = true;
            this.tb_errormessage.Text = "";
        }

        /// <summary>
        /// Time span value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nu_timespan_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            NumericUpDown lNumericUpDown = sender as NumericUpDown;

            //By pass the selectitem changed when UI control first init and has not been enabled
            if (lNumericUpDown.IsEnabled == false)
            {
                lNumericUpDown.IsEnabled = true;
                return;
            }

            this.btnApply.IsEnabled = true;
            this.m_bIsxAxisStartTimeDateTimeSet = true;
            this.tb_errormessage.Text = "";
        }

        /// <summary>
        /// Time span unit changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cb_timespan_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox lComboBox = sender as ComboBox;

            //By pass the selectitem changed when UI control first init and has not been enabled
            if (lComboBox.IsEnabled == false)
            {
                lComboBox.IsEnabled = true;
                return;
            }

            this.btnApply.IsEnabled = true;
            this.m_bIsxAxisStartTimeDateTimeSet = true;
            this.tb_errormessage.Text = "";
        }

        /// <summary>
        /// End Date Picker value changed
        /// Historical End time changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dp_enddate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DatePicker ltPickcer = sender as DatePicker;
            //By pass the selectitem changed when UI control first init and has not been enabled
            if (ltPickcer.IsEnabled == false)
            {
                ltPickcer.IsEnabled = true;
                return;
            }

            // End date and time changes flag the historical end time. The start, span and unit
            // controls flag the start time instead.
            this.btnApply.IsEnabled = true;
            this.m_bIsHistoricalEndDateTimeSet = true;
            this.tb_errormessage.Text = "";
        }

        private void tp_endtime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<DateTime?> e)
        {
            TimePicker ltPickcer = sender as TimePicker;

            //By pass the selectitem changed when UI control first init and has not been enabled
            if (ltPickcer.IsEnabled == false)
            {
                ltPickcer.IsEnabled = true;
                return;
            }

            this.btnApply.IsEnabled = true;
            this.m_bIsHistoricalEndDateTimeSet = true;
            this.tb_errormessage.Text = "";
        }

        /// <summary>
        /// Limit the Value of timespan in-bound when UI it's manual input value by keypad
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nu_timespan_Parsing(object sender, UpDownParsingEventArgs<double> e)
        {
            // Handled makes the control use the value set here. Typed values are clamped to the 0
            // to 32767 range set in the XAML.
            e.Handled = true;
            NumericUpDown nupickcer = sender as NumericUpDown;

            if (e.Value > nupickcer.Maximum)
                e.Value = nupickcer.Maximum;

            if (e.Value < nupickcer.Minimum )
                e.Value = nupickcer.Minimum;

        }
    }
}
