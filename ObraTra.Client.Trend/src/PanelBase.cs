using System;
using System.Windows;
using System.Windows.Controls;
using ObraTra.Client.API;
using ObraTra.Client.Util;
using ObraTra.Client.Toolkit;
using System.Windows.Threading;


namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Base class for the horizontally divided panels of the trend chart.
    /// The protected members implement the panel positioning logic.
    /// </summary>
    public class PanelBase : Panel
    {
        protected const double TopDelta = 5;
        protected const double HeightDelta = 10;
        public const int DefaultAutoScrollTime = 10000;    // 10 seconds default

        Canvas panelCanvas;
        public System.Windows.Controls.Canvas PanelCanvas
        {
            get
            {
                return panelCanvas;
            }
            protected set
            {
                panelCanvas = value;
            }
        }

        public Properties Properties { get { return _properties; } set { _properties = value; } }

        Properties _properties = new Properties(true);
        public virtual string ViewClassTypeName
        {
            get
            {
                return "ObraTra.Client.Trend.PanelView";
            }
        }
        public virtual string ViewAssembly
        {
            get
            {
                return "ObraTra.Client.Trend.dll";
            }
        }
        public ITrendControl trendControl { get; set; }
        /// <summary>
        /// Get or set the top of the scrollableCanvas (current view) in screen coordinates
        /// </summary>
        public virtual double ChartTop { set; get; }
        /// <summary>
        /// Get or set the Left of the scrollableCanvas (current view) in screen coordinates
        /// </summary>
        public virtual double ChartLeft { set; get; }
        /// <summary>
        /// Get or set the ordinal value of this instance of the conditions view. if 0 it
        /// is the first view. if greater than 0 the actual order value of the view.
        /// </summary>
        public int Ordinal { set; get; }
        /// <summary>
        /// Get or set the title of the panel
        /// </summary>
        public string Title { set; get; }

        protected IDataManager dataManager { set; get; }

        long _viewUpdateDurationFast = 500;   // in millisec
        public virtual long ViewUpdateDurationFast
        {
            set
            {
                _viewUpdateDurationFast = value;
            }
            get
            {
                return _viewUpdateDurationFast;
            }
        }

        long _viewUpdateDurationSlow = 1000; // in millisec
        public virtual long ViewUpdateDurationSlow
        {
            set
            {
                _viewUpdateDurationSlow = value;
            }
            get
            {
                return _viewUpdateDurationSlow;
            }
        }
        public virtual double Bottom
        {
            set;
            get;
        }
        public virtual long NumberOfPanels
        {
            get
            {
                return trendControl.NumberOfPanels;
            }
        }
        public virtual void Resize()
        {
            Resize(RedrawHint.ChangeSize);
        }

        public virtual void Resize(RedrawHint hint)
        {
            // && binds tighter than ||, so the band is shown when the mode is a negative value
            // other than SinglePanel, or when the mode's integer value equals this band's Ordinal.
            // Non-negative mode values thus select a single band by ordinal, and every other band
            // is collapsed.
            if (layoutMode != PanelLayoutMode.SinglePanel && layoutMode < 0 || (int)layoutMode == Ordinal)
            {
                // Bottom must be set before DrawBackground, which recomputes it from the new
                // TopOfPanel and DisplayHeight.
                Bottom = TopOfPanel + DisplayHeight; ;
                DrawBackground(hint);
                if (panelCanvas != null) panelCanvas.Visibility = Visibility.Visible;
            }
            else
            {
                if (panelCanvas != null) panelCanvas.Visibility = Visibility.Collapsed;
            }
        }
        // The height of a panel based on available ViewPort height
        public double TotalDisplayHeight { get; set; }

        /// <summary>
        /// Returns a percentage of the total display height, not pixels. DrawBackground scales it
        /// by TotalDisplayHeight.
        /// </summary>
        protected double TopOfPanel
        {
            get
            {
                switch (layoutMode)
                {
                    case PanelLayoutMode.SinglePanel:
                        return 0;
                    case PanelLayoutMode.Overlaid:
                        return 0;
                    case PanelLayoutMode.Default:
                        return trendControl.TopOfPanel(Ordinal);
                    case PanelLayoutMode.Tiled:
                        // NumberOfPanels is a long, so the division is integral. With 3 bands the
                        // tops are 0, 33 and 66 percent.
                        return 100 / trendControl.NumberOfPanels * Ordinal;
                    default: // Single visible panel, all Others are 0 height
                        // In single-band selection the chosen band sits at the top, and the
                        // collapsed bands also report 0.
                        return (Ordinal == (int)layoutMode) ? 0 : 0;
                }
            }
        }
        private double _topOfPanel { get; set; }

        /// <summary>
        /// Auto scroll window time
        /// </summary>
        public int ScrollTime
        {
            get { return _scrollTime; }
            set { _scrollTime = value; }
        }
        private int _scrollTime = DefaultAutoScrollTime;    // 10 seconds default

        /// <summary>
        /// Get or set the width of the line chart canvas. Panel width.
        /// </summary>
        public double DisplayWidth { get; set; }

        /// <summary>
        /// Get or set the height of the line chart canvas. Panel height.
        /// </summary>
        public double DisplayHeight { get; set; }

        /// <summary>
        /// Get or set minimum x (Y value) of the viewport. Usually this correspondes to the upper y axis value at the left side.
        /// get the absolute screen y position of top axis
        /// </summary>
        public double MinYDisplayValue { get; set; }
        public double MaxYDisplayValue { get; set; }

        /// <summary>
        /// Get or set minimum X  of the scrollableCanvas
        /// get the absolute screen x position of left side
        /// </summary>
        public double MinXDisplayValue { get; set; }
        public double MaxXDisplayValue { get; set; }

        PanelLayoutMode _layoutMode = PanelLayoutMode.Default;

        protected PanelLayoutMode layoutMode
        {
            get
            {
                return _layoutMode;
            }
            set
            {
                _layoutMode = value;
            }
        }

        /// <summary>
        /// The setter only takes effect in Default mode with more than one band. The other modes
        /// compute the percent from the band count or the selection.
        /// </summary>
        public double HeightPercent
        {
            set
            {
                _heightPercent = value;
            }
            get
            {
                if (NumberOfPanels > 1)
                {
                    switch (layoutMode)
                    {
                        case PanelLayoutMode.Overlaid:
                            return 100;
                        case PanelLayoutMode.Default:
                            return _heightPercent;
                        case PanelLayoutMode.Tiled:
                            // Integer division: 3 bands give 33 percent each, so up to 1 percent
                            // of the height is left unused at the bottom.
                            return 100 / NumberOfPanels;
                        case PanelLayoutMode.SinglePanel:
                            return 100;
                        default:   // Single visible panel: 100 percrnt high, all Others are 0 percent high
                            // Only the band whose Ordinal equals the mode value gets the full
                            // height, and the others get none.
                            return (Ordinal == (int)layoutMode) ? (double)(100.0) : 0;
                    }
                }
                else
                {
                    return 100;
                }
            }
        }

        /// <summary>
        /// Get or set the top of the highlightCanvas
        /// </summary>
        public double Top { set; get; }

        /// <summary>
        /// Get or set the width and height of the panel.
        /// </summary>
        public double Width { set; get; }
        public double Height { set; get; }


        double _heightPercent;
        // The percentage of the extended height for each panel

        public virtual void Initialize(ITrendControl trendControl, int ordinal)
        {
            this.Properties.InitPropertyParent("Panel:" + ordinal);


            this.trendControl = trendControl;
            Ordinal = ordinal;
        }
        /// <summary>
        /// The property parent key uses the current Ordinal, so Ordinal must be assigned before
        /// this overload is called.
        /// </summary>
        public virtual void Initialize(IViewManager viewManager, ITrendControl trendControl)
        {
            this.Properties.InitPropertyParent("Panel:" + this.Ordinal);
            this.trendControl = trendControl;
             // An existing surface is kept, so a repeated Initialize does not replace the canvas
             // already placed by the chart.
             if (panelCanvas == null)
             {
                 panelCanvas = new Canvas();
             }
            DrawBackground(RedrawHint.ChangeSize);
        }

        /// <summary>
        /// Lays the band out inside trendControl.ChartPosition. Example: chart height 410 minus
        /// HeightDelta gives 400. A 33 percent top offset places the band 132 below ChartTop, plus
        /// TopDelta 5, and a 33 percent height makes it 132 high.
        /// </summary>
        public virtual void DrawBackground(RedrawHint hint)
        {
            // Read once before any sizes change, because the percent may depend on layoutMode and
            // the band count.
            double heightPercent = HeightPercent;
            System.Windows.Rect realChartPosition = trendControl.ChartPosition;

            ChartTop = realChartPosition.Top;
            DisplayWidth = realChartPosition.Width;
            DisplayHeight = realChartPosition.Height - HeightDelta;
            // The full, unscaled height is captured before DisplayHeight is scaled below. The top
            // offset must be a fraction of the whole chart, not of this band.
            TotalDisplayHeight = DisplayHeight;
            _topOfPanel = ChartTop + (TopOfPanel / 100 * TotalDisplayHeight);

            DisplayHeight = (realChartPosition.Height - HeightDelta) * heightPercent / 100;
            MinYDisplayValue = _topOfPanel + TopDelta;
            MaxYDisplayValue = MinYDisplayValue + DisplayHeight;
            MinXDisplayValue = realChartPosition.Left;
            MaxXDisplayValue = MinXDisplayValue + DisplayWidth;
            // Bottom is relative: the TopOfPanel percentage plus the pixel height, not a screen
            // coordinate.
            Bottom = TopOfPanel + DisplayHeight;

            Top = MinYDisplayValue;
            Width = DisplayWidth;
            Height = DisplayHeight;

            if (panelCanvas != null)
            {
                panelCanvas.Width = Width;
                // The surface is HeightDelta taller than the band's data height, restoring the
                // margin that was subtracted from the chart height.
                panelCanvas.Height = Height + HeightDelta;
                // Put on the same y position as the lineChartCanvas, in canvas coorditates
                panelCanvas.SetValue(Canvas.TopProperty, Top - TopDelta - (double)trendControl.ChartCanvas.GetValue(Canvas.TopProperty));
                panelCanvas.UpdateLayout();
            }
        }

        #region IDataView Members

        public virtual bool Redraw(ChartRedrawReason reason, object info)
        {
            // Renders data in the specific panel
            Update(reason);
            return true;
        }

        public virtual void Update(ChartRedrawReason reason)
        {
            // Uses the same visibility rule as Resize, but only toggles the surface. No sizes are
            // recomputed here.
            if (layoutMode != PanelLayoutMode.SinglePanel &&
                layoutMode < 0 || (int)layoutMode == Ordinal)
            {
                if (panelCanvas != null) panelCanvas.Visibility = Visibility.Visible;
            }
            else
            {
                if (panelCanvas != null) panelCanvas.Visibility = Visibility.Collapsed;
            }
        }
        protected virtual bool IsBottomPanel
        {
            get
            {
                // Ordinals start at 0, so the last band has ordinal NumberOfPanels - 1.
                return Ordinal == (trendControl.NumberOfPanels - 1);
            }
        }
        #endregion
    }
}
