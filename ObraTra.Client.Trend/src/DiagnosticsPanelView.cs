/*
 * Chart panel view that shows the list box of a DiagnosticsPanel instead of drawing chart lines.
 * Initialize keeps the panel cast to DiagnosticsPanel. Resize recomputes the panel's position and
 * size from the trend control's chart position and its percentage settings, then sizes the canvas
 * and stretches the list box over it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;
using System.Windows.Interop;
using System.Windows.Resources;

namespace ObraTra.Client.Trend {
    public class DiagnosticsPanelView : PanelView, IView {
        private DiagnosticsPanel _dp;

        public override void Initialize(ViewManager viewManager, IDataManager dataManager, PanelBase panel, ITrendControl trendControl) {
            // The panel must be a DiagnosticsPanel; otherwise the cast gives null and the list box
            // line below throws.
            _dp = panel as DiagnosticsPanel;
            base.Initialize(viewManager, dataManager, panel, trendControl);
            _dp.ListBox.Visibility = Visibility.Visible;
        }

        public override bool Redraw(ChartRedrawReason reason, object info) {
            return base.Redraw(reason, info);
        }

        public override void Resize() {
            base.Resize();
            // Chart height less 10 is the usable height, and TopOfPanel and HeightPercent are
            // percentages of it. With height 410, TopOfPanel 50 and HeightPercent 25, the usable
            // height is 400, the panel starts 200 below ChartTop, and DisplayHeight becomes 100.
            var chartPosition = trendControl.ChartPosition;
            ChartTop = chartPosition.Top;
            DisplayWidth = chartPosition.Width;
            DisplayHeight = chartPosition.Height - 10;
            var chartTop = DisplayHeight;
            double topOfPanel = ChartTop + ((double)TopOfPanel / 100 * chartTop);
            DisplayHeight = ((chartPosition.Height - 10) * ((double)HeightPercent / 100.0));
            double top = topOfPanel + 5;
            Bottom = TopOfPanel + (double)DisplayHeight;

            if (PanelCanvas != null) {
                PanelCanvas.Width = DisplayWidth;
                PanelCanvas.Height = DisplayHeight + 10;
                // The canvas top is made relative to the chart canvas by subtracting that canvas's
                // Canvas.Top; the canvas is 10 taller than DisplayHeight.
                PanelCanvas.SetValue(Canvas.TopProperty, top - 5 - (double)trendControl.ChartCanvas.GetValue(Canvas.TopProperty));
                PanelCanvas.UpdateLayout();
            }
            _dp.ListBox.Visibility = Visibility.Visible;
            _dp.ListBox.Width = PanelCanvas.Width;
            _dp.ListBox.Height = PanelCanvas.Height;
        }

        /// <summary>
        /// Left empty so the diagnostics panel renders no grid lines or glyphs.
        /// </summary>
        public override void DrawMajorChartLines(RedrawHint hint, Canvas glyphsCanvas, double top, double left, double height, double width, double scaleX, double scaleY) {
            // this should not draw anything
        }

        /// <summary>
        /// Explicit IView implementation that forwards to the base Visibility.
        /// </summary>
        Visibility IView.Visibility {
            get { return base.Visibility; }
            set { base.Visibility = value; }
        }
    }
}
