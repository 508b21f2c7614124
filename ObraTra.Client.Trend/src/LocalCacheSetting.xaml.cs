/*
 * Draggable panel that edits a trend's local cache timeout as a number plus a unit index (seconds,
 * minutes, hours, days). Initialize must run before the buttons are used, because it supplies the
 * trend and the current timeout in seconds, which is split into value and unit for display. Apply
 * and OK turn the pair back into seconds, store it in the trend's TrendLocalCacheData.Timeout and
 * call WriteLocalCache. OK and Cancel also remove the panel from the trend's LayoutRoot canvas.
 * The Apply button is enabled only by changes the user makes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ObraTra.Client.Framework;
namespace ObraTra.Client.Trend
{
    public partial class LocalCacheSetting : UserControl
    {
        private FrameworkElementDragger m_dragger = new FrameworkElementDragger();
        private Trend m_trendControl;
        /// <summary>
        /// Timeout in seconds as passed to Initialize; zero means no timeout is set.
        /// </summary>
        private long m_CurrentTimeoutTotalSeconds;
        private bool m_bSaveWithError = false;
        /// <summary>
        /// Unit index and value produced by ConvertTimespanToNumericUpDown and copied into the
        /// combo box and up-down by LoadUIValue.
        /// </summary>
        private int m_ICurrentNumericUpDownUnit;
        private double m_LNumericUpDownValue;
        public LocalCacheSetting()
        {
            m_dragger.Attach(this);
            this.InitializeComponent();
            nu_timeout.ValueChanged += new RoutedPropertyChangedEventHandler<double>(nu_timeout_ValueChanged);
            cb_timeout.SelectionChanged += new SelectionChangedEventHandler(cb_timeout_SelectionChanged);

            #region [3003]if user input is invalid  or foramt wrong then set to max or min

            nu_timeout.Parsing += new EventHandler<UpDownParsingEventArgs<double>>(nu_timeout_Parsing);
            #endregion
            
        }

        public void Initialize(Trend trendControl, long timeouttotalseconds)
        {
            m_trendControl = trendControl;
            m_CurrentTimeoutTotalSeconds = timeouttotalseconds;
            LoadUIValue();
        }

        private void LoadUIValue()
        {
            // Both inputs start disabled so the values set below are not taken as user edits:
            // while a control is disabled, its change handler re-enables it instead of enabling
            // Apply.
            this.nu_timeout.IsEnabled = false;
            this.cb_timeout.IsEnabled = false;
            btnApply.IsEnabled = false;
            if (nu_timeout.Value < 0)
            {
                nu_timeout.Value = 0;
                cb_timeout.SelectedIndex = 0; 
            }

            if (m_CurrentTimeoutTotalSeconds == 0)
            {
                this.nu_timeout.IsEnabled = true;
                cb_timeout.SelectedIndex = 0;
            }
            else
            {
                // A non-zero timeout is split into value and unit, e.g. 7200 seconds shows as 2 in
                // unit index 2 (hours).
                ConvertTimespanToNumericUpDown(m_CurrentTimeoutTotalSeconds);
                nu_timeout.Value = m_LNumericUpDownValue;
                cb_timeout.SelectedIndex = m_ICurrentNumericUpDownUnit;
            }

            btnApply.IsEnabled = false;
        }

        private void ConvertTimespanToNumericUpDown(long timespanvalue)
        {
            //timespanvalue (how many time  seconds)
            int[] arrTimeUnit = { 1, 60, 60 ,24};


            int iUnit = 0;
            // First pass: while the value exceeds Int16.MaxValue (32767), divide by the next step
            // factor with integer truncation and move up a unit; e.g. 100000 s becomes 1666 min,
            // losing the remainder.
            for (int i = 1; i < 4; i++)
            {
                if (timespanvalue > Int16.MaxValue)
                {
                    timespanvalue = timespanvalue / arrTimeUnit[i];
                    iUnit += 1;
                }
            }
            //the times

            for (int i = iUnit + 1; i < 4; i++)
            {
                // Second pass: keep moving to larger units only while the division is exact; 7200
                // → 120 min → 2 h, then 2 % 24 stops it, and 1666 min stops at once because 1666 %
                // 60 is 46.
                if (timespanvalue % arrTimeUnit[i] != 0)
                {
                    break;
                }
                else
                {
                    iUnit += 1;
                    timespanvalue = timespanvalue / arrTimeUnit[i];
                }
            }
            m_ICurrentNumericUpDownUnit = iUnit;
            m_LNumericUpDownValue = timespanvalue;

        }

        private void nu_timeout_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            NumericUpDown me = sender as NumericUpDown;
            if (!me.IsEnabled)
            {
                // The first change after a programmatic set only re-enables the control; later
                // changes come from the user and enable Apply.
                me.IsEnabled = true;
            }
            else
            {
                btnApply.IsEnabled = true;
            }

        }

        private void cb_timeout_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox me = sender as ComboBox;
            if (!me.IsEnabled)
            {
                me.IsEnabled = true;
            }
            else
            {
                btnApply.IsEnabled = true;
            }

        }

        //if wrong will throw exception
        private void m_LocalCacheSettingApply_Click(object sender, RoutedEventArgs e)
        {
            if (this.nu_timeout.Value > 0 && this.cb_timeout.SelectedIndex >= 0)
            {

                // Seconds per unit, indexed by the combo box selection; a value of 3 at index 1
                // gives 180 seconds.
                int[] arrTimeUnit = { 1, 60, 3600, 86400 };

                //second,minite,hour,day
                
                m_trendControl.TrendLocalCacheData.Timeout = (long)(this.nu_timeout.Value * arrTimeUnit[(int)this.cb_timeout.SelectedIndex]);
            }
            else
            {
                //if user not set the local timeout, then we set local cache timeout to zero ,that will use the default local cache timeout speciffyed in ni_ds.ini
                m_trendControl.TrendLocalCacheData.Timeout = 0;
            }
            
            // The write happens whether or not a timeout was entered, so clearing the value saves
            // a zero timeout.
            m_trendControl.WriteLocalCache();

            //write local cache file and check the valuebardata
            //set apply button invisiable
            if (!m_bSaveWithError)
            {
                btnApply.IsEnabled = false;
            }
        }

        //if wrong will throw exception
        private void m_LocalCacheSettingOK_Click(object sender, RoutedEventArgs e)
        {
            // Same conversion as Apply; a value of zero or less, or no unit selected, stores a
            // timeout of 0.
            if (this.nu_timeout.Value > 0 && this.cb_timeout.SelectedIndex >= 0)
            {

                int[] arrTimeUnit = { 1, 60, 3600, 86400 };

                //second,minite,hour,day

                m_trendControl.TrendLocalCacheData.Timeout = (long)(this.nu_timeout.Value * arrTimeUnit[(int)this.cb_timeout.SelectedIndex]);
            }
            else
            {
                //if user not set the local timeout, then we set local cache timeout to zero ,that will use the default local cache timeout speciffyed in ni_ds.ini
                m_trendControl.TrendLocalCacheData.Timeout = 0;
            }
            
            m_trendControl.WriteLocalCache();

            //write local cache file and check the valuebardata
            //set apply button invisiable
            if (!m_bSaveWithError)
            {
                // Apply is disabled again only when m_bSaveWithError is false, and the panel
                // closes only in that case too.
                btnApply.IsEnabled = false;
                Canvas myCanvas = m_trendControl.LayoutRoot;
                if (myCanvas.Children.Contains(this))
                {
                    myCanvas.Children.Remove(this);
                }
            }
        }

        /// <summary>
        /// Cancel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_LocalCacheSettingCancel_Click(object sender, RoutedEventArgs e)
        {

                // Closes without writing, so edits not yet applied are dropped.
                Canvas myCanvas = m_trendControl.LayoutRoot;
                if (myCanvas.Children.Contains(this))
                {
                    myCanvas.Children.Remove(this);
                }

        }
        #region Parsing

        private void nu_timeout_Parsing(object sender, UpDownParsingEventArgs<double> e)
        {
            // Prevent the native behavior to set an invalid 0 value
            e.Handled = true;

            // Set automatically a valid value
            NumericUpDown nud = sender as NumericUpDown;
            // Marking the event handled replaces the control's own parse result; the parsed value
            // is clamped into the Minimum..Maximum range instead.
            if (e.Value > nud.Maximum)
                e.Value = nud.Maximum;
            if (e.Value < nud.Minimum)
                e.Value = nud.Minimum;
        }
        #endregion


    }
}
