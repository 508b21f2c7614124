/*
 * Supplies a placeholder chart panel that draws no data. Initialize runs the shared panel setup
 * and then, only if the panel brought no canvas of its own, builds one sized from the trend
 * control's chart canvas and attaches it there. Redraw and DrawMajorChartLines are overridden to
 * do nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ObraTra.Client.Trend
{
    public class BlankPanelView : PanelView, IView
    {
        public override void Initialize(ViewManager viewManager, IDataManager dataManager, PanelBase panel, ITrendControl trendControl)
        {
            base.Initialize(viewManager, dataManager, panel, trendControl);

            // PanelCanvas was just copied from the panel by the base Initialize, so a new canvas
            // is built only when the panel had none.
            if (this.PanelCanvas == null)
            {
                this.PanelCanvas = new Canvas();

                this.PanelCanvas.Background = this.ChartView.Fill;
                this.PanelCanvas.Margin = new Thickness(0, 5, 0, 0);
                this.PanelCanvas.Width = trendControl.ChartCanvas.Width;
                // Height is a percentage of the chart canvas: a 400-high chart with HeightPercent
                // 25 gives 100.
                this.PanelCanvas.Height = (trendControl.ChartCanvas.Height * this.HeightPercent) / 100;

                DrawBackground(RedrawHint.ChangeSize);

                // Attaching the canvas to the chart canvas is what makes the blank area take up
                // space in the chart.
                trendControl.ChartCanvas.Children.Add(this.PanelCanvas);
            }
        }

        public override void Resize()
        {
            base.Resize();

        }

        public override void DrawMajorChartLines(RedrawHint hint, System.Windows.Controls.Canvas glyphsCanvas, double top, double left, double height, double width, double scaleX, double scaleY)
        {
            // this should not draw anything
        }

        public override void Resize(RedrawHint hint)
        {
            base.Resize(hint);
        }

        /// <summary>
        /// Neither sets Dirty nor calls the base, and always reports success. Only the
        /// single-argument Redraw inherited from PanelView still marks the panel dirty before it
        /// reaches this method.
        /// </summary>
        public override bool Redraw(ChartRedrawReason reason, object info)
        {
            // nothing to draw, this is a blank or unconfigured panel
            return true;
        }

        #region IView implementation

        System.Windows.Visibility IView.Visibility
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
        
    }
}
