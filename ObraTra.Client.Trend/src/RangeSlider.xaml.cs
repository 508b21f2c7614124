/*
 * Wraps a C1RangeSlider and places backward/forward controls in side columns of the layout grid,
 * hiding them by setting those columns' maximum width to zero. Initialize has to supply the trend
 * control and view manager before the date-range closed handler runs, because that handler reads
 * the trend control's layout root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ObraTra.Client.Trend
{
    public partial class RangeSlider : UserControl
    {
        private ITrendControl _trendControl;

        public C1RangeSlider Slider
        {
            get { return slider; }
        }

        public Visibility ForwardsAndBackwardsControlsVisibility
        {
            get {
                // Only the left column is checked; a MaxWidth of 0 counts as collapsed.
                if (LayoutRoot.ColumnDefinitions[0].MaxWidth == 0)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
            // Columns 0 and 2 always share one MaxWidth: 36 when visible and 0 when hidden.
            set { LayoutRoot.ColumnDefinitions[0].MaxWidth = LayoutRoot.ColumnDefinitions[2].MaxWidth = value == Visibility.Visible ? 36d : 0d; }
        }

        private ViewManager _viewManager;

        public void Initialize(ITrendControl trendControl, ViewManager viewManager)
        {
            _trendControl = trendControl;
            _viewManager = viewManager;
        }

        public RangeSlider()
        {
            InitializeComponent();

            // New sliders show the side controls unless this is changed later.
            this.ForwardsAndBackwardsControlsVisibility = Visibility.Visible;
        }

        private void ShowBackwardsPopup(object sender, RoutedEventArgs e)
        {

        }

        private void MoveBackwards(object sender, RoutedEventArgs e)
        {

        }

        private void MoveForwards(object sender, RoutedEventArgs e)
        {

        }

        private void ShowForwardsPopup(object sender, RoutedEventArgs e)
        {

        }

        private void dateRangeSelectorOnClosed(SelectDateRange sender, bool cancelled)
        {
            // Checking membership first skips a selector that is not in the layout root, for
            // example one already removed.
            if(_trendControl.LayoutRoot.Children.Contains(sender))
                _trendControl.LayoutRoot.Children.Remove(sender);
        }
    }
}
