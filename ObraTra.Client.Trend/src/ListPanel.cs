/*
 * Hosts a ListBox as a trend panel inside the chart canvas. The ordinal Initialize runs the
 * PanelBase setup and makes the list box stretch. The view-manager Initialize stores the trend
 * control and, only while PanelCanvas is null, creates the canvas, draws its background, attaches
 * it to the chart canvas, records the chart geometry and places the list box on it.
 */
namespace ObraTra.Client.Trend
{
    using System.Windows;
    using System.Windows.Browser;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media;
    using ObraTra.Client.API;
    using ObraTra.Client.Framework;
    using ObraTra.Client.Util;
    using Toolkit = ObraTra.Client.Toolkit;

    public class ListPanel : PanelBase
    {
        public override string ViewClassTypeName
        {
            get { return "ObraTra.Client.Trend.ListView"; }
        }

        public override string ViewAssembly
        {
            get { return "ObraTra.Client.Trend.dll"; }
        }

        ListBox _listBox = new ListBox();
        public ListBox ListBox
        {
            get { return _listBox; }
        }

        public override void Initialize(ITrendControl trendControl, int ordinal)
        {
            base.Initialize(trendControl, ordinal);

            _listBox.HorizontalAlignment = HorizontalAlignment.Stretch;
            _listBox.VerticalAlignment = VerticalAlignment.Stretch;
            _listBox.Visibility = Visibility.Visible;
        }

        public override void Initialize(IViewManager viewManager, ITrendControl trendControl)
        {
            this.trendControl = trendControl;

            // Because of this check, later calls do nothing, so the canvas and list box are added
            // to the chart only once.
            if (PanelCanvas == null)
            {
                PanelCanvas = new Canvas();

                DrawBackground(RedrawHint.ChangeSize);
                trendControl.ChartCanvas.Children.Add(PanelCanvas);

                Rect chartArea = trendControl.ChartPosition;
                ChartTop = chartArea.Top;
                DisplayWidth = chartArea.Width;
                // The display height is the chart area height less 10.
                DisplayHeight = chartArea.Height - 10;

                _listBox.Visibility = Visibility.Visible;
                _listBox.Width = PanelCanvas.Width;
                _listBox.Height = PanelCanvas.Height;
                Canvas.SetZIndex(_listBox, 200);
                PanelCanvas.Children.Add(_listBox);
            }
        }
    }
}
