/*
 * Lays out one horizontal band of a time-trend chart: it maps time ticks to horizontal pixels and
 * values to vertical pixels, and draws major gridlines, axis labels and value markers onto a glyph
 * canvas. Resize derives the band's pixel bounds from the trend control's chart area and calls
 * DrawMajorChartLines, which first erases old elements in ResetWidgets according to the RedrawHint
 * flags and then draws the Y lines before the X lines. The time window lives in _startTicks and
 * _durationTicks, whose setters raise ChartPanelActivity and mark the panel dirty; the duration is
 * normally negative, so the window runs back in time from StartTicks. The value range comes from
 * the selected pen or the ChartViewInfo, and CalculateMinMax widens it over all pens. Initialize
 * must assign trendControl before InitializeTrendDefaults, which reads the trend control's view
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;
using System.Text;
using System.Windows.Browser;
using System.Windows.Resources;

using ObraTra.Client.Util;
using ObraTra.Client.API;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Panel that owns every gridline, legend element and marker it places on the canvases, and
    /// tracks them in lists so a later redraw can remove exactly what it added.
    /// </summary>
    public class ChartPanel : PanelBase
    {
        public ChartViewInfo ChartView
        {
            get { return _chartViewInfo; }
            set { _chartViewInfo = value; }
        }

        /// <summary>
        /// View settings for this panel; InitializeTrendDefaults fills it by ShallowCopy from the
        /// trend control, so later changes to the trend control's view do not reach it until the
        /// next initialization.
        /// </summary>
        private ChartViewInfo _chartViewInfo;
    
        /// <summary>
        /// Size of each Y legend triangle marker, and also the top margin Resize leaves above the
        /// plotting area so the topmost label is not clipped.
        /// </summary>
        private const double _YLegendMarkerHeight = 5;
        /// <summary>
        /// When true, UpdateYLegendMarkers discards every existing marker so new ones are built
        /// with the current brush; DrawMajorChartLines clears it after each successful draw.
        /// </summary>
        bool _skinChanged = false;
        
        public event TrendDelegates.ChartPanelActivityEventHandler ChartPanelActivity;

        /// <summary>
        /// Nominal pixel cell sizes used to derive automatic gridline counts; Resize scales the Y
        /// value by the panel's height percentage before passing it on.
        /// </summary>
        private double _scaleX = 50;
        private double _scaleY = 50;

        private Rectangle _panelBackground;
        /// <summary>
        /// Each list records the elements of one kind this panel added to the glyph canvas, so
        /// ResetWidgets can remove them by RedrawHint flag without touching anything else on that
        /// canvas.
        /// </summary>
        private List<StackPanel> _xLegendText = new List<StackPanel>();
        private List<TextBlock> _yLegendText = new List<TextBlock>();
        private List<Line> _YGridLines = new List<Line>();
        private List<Path> _YLegendPaths = new List<Path>();
        private List<Line> _XGridLines = new List<Line>();

        private double _selectionLineThickness = .25;
        private double _selectionLineInitialPosition = .75;
        private LineStyle _selectionLineStyle = LineStyle.Dashed;

        /// <summary>
        /// Widest Y legend text measured so far, in pixels; DrawYMajorLines only ever grows it.
        /// </summary>
        private double yLegendWidth = 10;

        public Rectangle PanelBackground
        {
            get { return _panelBackground; }
            set { _panelBackground = value; }
        }

        public List<StackPanel> XLegendText
        {
            get { return _xLegendText; }
            set { _xLegendText = value; }
        }

        public List<TextBlock> YLegendText
        {
            get { return _yLegendText; }
            set { _yLegendText = value; }
        }
        
        public List<Line> YGridlines
        {
            get { return _YGridLines; }
            set { _YGridLines = value; }
        }

        public List<Path> YLegendPaths
        {
            get { return _YLegendPaths; }
            set { _YLegendPaths = value; }
        }

        public List<Line> XGridlines
        {
            get { return _XGridLines; }
            set { _XGridLines = value; }
        }

        public double SelectionLineThickness
        {
            get { return _selectionLineThickness; }
            set { _selectionLineThickness = value; }
        }

        public double SelectionLineInitialPosition
        {
            get { return _selectionLineInitialPosition; }
            set { _selectionLineInitialPosition = value; }
        }

        public LineStyle SelectionLineStyle
        {
            get { return _selectionLineStyle; }
            set { _selectionLineStyle = value; }
        }

        /// <summary>
        /// Value spans in chart units; GetYValue divides by YRange, and DrawYMajorLines hides lines
        /// and labels when it is not positive.
        /// </summary>
        public double XRange
        {
            get
            {
                return XMax - XMin;
            }
        }

        public double YRange
        {
            get
            {
                return YMax - YMin;
            }
        }

        /// <summary>
        /// Fixed at true, so every X legend gets a second text block with the short date under the
        /// time.
        /// </summary>
        public bool DisplayDayMonYearRequired
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Milliseconds are shown when the view asks for them or when the window spans under five
        /// seconds either way, since whole-second labels would then repeat along the axis.
        /// </summary>
        public bool DisplayMillisecondsRequired
        {
            get
            {
                return (ChartView.DisplayMilliseconds ? true : (Math.Abs(_durationTicks) < TimeSpan.FromSeconds(5).Ticks));
            }
        }

        /// <summary>
        /// Pixel spans of the plotting area, the divisors and multipliers in the tick-to-pixel and
        /// value-to-pixel mappings.
        /// </summary>
        public double XDisplayRange
        {
            get
            {
                return MaxXDisplayValue - MinXDisplayValue;
            }
        }

        public double YDisplayRange
        {
            get
            {
                return MaxYDisplayValue - MinYDisplayValue;
            }
        }

        /// <summary>
        /// Reads always return MaxYDisplayValue, the pixel bottom of the plotting area, whatever
        /// the inherited setter stores.
        /// </summary>
        public override double Bottom
        {
            get
            {
                return MaxYDisplayValue;
            }
        }

        public Pen SelectedPen
        {
            get;
            set;
        }

        /// <summary>
        /// While a pen is selected the Y limits are that pen's own; otherwise they are the view's.
        /// The setters always write the view, so with a pen selected an assignment does not change
        /// what the getter returns.
        /// </summary>
        public double YMin
        {
            get
            {
                if (SelectedPen == null)
                    return _chartViewInfo.YMin;
                return SelectedPen.YMin;
            }
            set
            {
                _chartViewInfo.YMin = value;

            }
        }

        public double YMax
        {
            get
            {
                if (SelectedPen == null)
                    return _chartViewInfo.YMax;
                return SelectedPen.YMax;
            }
            set
            {
                _chartViewInfo.YMax = value;
            }
        }

        public double XMin
        {
            get
            {
                return _chartViewInfo.XMin;
            }
            set
            {
                _chartViewInfo.XMin = value;
                
            }
        }

        public double XMax
        {
            get
            {
                return _chartViewInfo.XMax;
            }
            set
            {
                _chartViewInfo.XMax = value;
              
            }
        }
        private List<Pen> _pens = new List<Pen>();
        /// <summary>
        /// Replacing the whole list recomputes the Y limits; adding to or removing from the
        /// existing list does not.
        /// </summary>
        public List<Pen> Pens
        {
            get
            {
                return _pens;
            }
            set
            {
                _pens = value;
                CalculateMinMax();
            }
        }

        /// <summary>
        /// Linear search returning the first pen whose Id matches, or null when none does.
        /// </summary>
        protected Pen FindPen(string penId)
        {
            foreach (Pen p in Pens)
                if (p.Id == penId)
                    return p;
            return null;
        }

        /// <summary>
        /// Passing NaN for both seeds means the range is built from the pens alone.
        /// </summary>
        public MinMax GetMinMax()
        {
           return GetMinMax(double.NaN, double.NaN);
        }

        /// <summary>
        /// Widens the seed range so it covers every pen's limits; a NaN seed or a NaN pen limit
        /// counts as unset. Example: seeds NaN and NaN with pens (0..50) and (-10..30) give Min -10
        /// and Max 50, while seeds 5 and 100 with the same pens give Min -10 and Max 100.
        /// </summary>
        public MinMax GetMinMax(double yValueMin, double yValueMax)
        {
            foreach (Pen p in _pens)
            {
                if (!double.IsNaN(p.YMax) && (yValueMax < p.YMax || double.IsNaN(yValueMax)))
                    yValueMax = p.YMax;
                if (!double.IsNaN(p.YMin) && (yValueMin > p.YMin || double.IsNaN(yValueMin)))
                    yValueMin = p.YMin;
           }
            return new MinMax() { Max = yValueMax, Min = yValueMin };
        }

        /// <summary>
        /// Recomputes the panel's Y limits from the pens and writes them to the view, then gives
        /// any pen without limits of its own the panel's limits.
        /// </summary>
        public void CalculateMinMax()
        {
            MinMax mm;
            // Automatic mode uses only the pens; any other mode also keeps the current YMin and
            // YMax, which come from the selected pen when one is set.
            if (ChartView.MinMaxSource == MinMaxSource.Automatic)
                mm = GetMinMax();
            else
                mm = GetMinMax(YMin, YMax);
            YMax = mm.Max;
            YMin = mm.Min;
            // With no pens and no usable seed both limits would remain NaN, so they fall back to
            // zero.
            if (double.IsNaN(YMax))
                YMax = 0;
            if (double.IsNaN(YMin))
                YMin = 0;
            // Done last so pens with NaN limits inherit the final, NaN-free panel limits rather
            // than the raw merged values.
            foreach (Pen p in _pens)
            {
                if (double.IsNaN(p.YMax))
                    p.YMax = YMax;
                if (double.IsNaN(p.YMin))
                    p.YMin = YMin;
            }
        }

        /// <summary>
        /// Limits of the named pen, falling back to the panel limits when no pen has that Id, so
        /// ScaleUsingPen still has a range if the base pen is missing.
        /// </summary>
        protected virtual double PenYMin(string penId)
        {
            Pen p = FindPen(penId);
            if (p != null)
                return p.YMin;
            return YMin;
        }

        protected virtual double PenYMax(string penId)
        {
            Pen p = FindPen(penId);
            if (p != null)
                return p.YMax;
            return YMax;
        }

        /// <summary>
        /// Recomputes this panel's pixel bounds from the trend control's chart area and redraws its
        /// major lines; any exception is logged and not rethrown.
        /// </summary>
        public override void Resize(RedrawHint hint)
        {
            try
            {
                // Only redraws when the layout mode's integer value is negative (SinglePanel
                // excluded) or equals this panel's Ordinal.
                if ((layoutMode != PanelLayoutMode.SinglePanel && (int)layoutMode < 0) || (int)layoutMode == Ordinal)
                {
                    double heightPercent = HeightPercent;
                    Rect area = trendControl.ChartPosition;
                    ChartTop = area.Top;
                    DisplayWidth = area.Width;
                    DisplayHeight = area.Height - HeightDelta;
                    double ydisplayHeight = DisplayHeight;
                    // The panel's top offset is a percentage of the full usable height, so it is
                    // computed before DisplayHeight is narrowed to this panel's share on the next
                    // line.
                    double y = ChartTop + (TopOfPanel / 100) * ydisplayHeight;
                    // Example: area height 400, HeightDelta 0, TopOfPanel 50, HeightPercent 50 and
                    // ChartTop 10 give y = 210 and DisplayHeight = 200, so the plotting area runs
                    // from 215 to 415 after the 5 pixel margin.
                    DisplayHeight = ((area.Height - HeightDelta) * heightPercent / 100);

                    MinYDisplayValue = y + _YLegendMarkerHeight; //5 margin so legend text doesn't get cut off.
                    MaxYDisplayValue = MinYDisplayValue + DisplayHeight;
                    MinXDisplayValue = area.Left;
                    MaxXDisplayValue = MinXDisplayValue + DisplayWidth;
                    Bottom = TopOfPanel + DisplayHeight;
                    // The Y cell size shrinks with the panel's height share, so a 50 percent panel
                    // uses 25 instead of 50 when deriving its automatic Y gridline count.
                    DrawMajorChartLines(hint, trendControl.ChartGlyphs, MinYDisplayValue, MinXDisplayValue,
                        DisplayHeight, DisplayWidth, _scaleX, _scaleY * heightPercent/100);
                }
            }
            catch ( Exception e)
            {
                Diag.LogException("Resize ", e);
            }
        }

        /// <summary>
        /// Formats a Y axis label. In percent mode the position fraction (0 to 1 from bottom to
        /// top) is shown as a decimal percentage with a "%" suffix; otherwise the raw value uses
        /// the view's number format. Both use the format string set in InitializeTrendDefaults.
        /// </summary>
        protected string YAxisText(double value, double fraction)
        {
            if (ChartView.ShowYScaleAsPercent)
            {
                return UIUtility.DisplayValueAsText(fraction * 100, NumberFormat.Decimal, _valueDisplayFormatString, ChartView.CutoverToExpValue, ChartView.CustomTimeFormat) + "%";
            }            
            else
                return UIUtility.DisplayValueAsText(value, ChartView.ValueDisplayFormat, _valueDisplayFormatString, ChartView.CutoverToExpValue, ChartView.CustomTimeFormat);
        }

        /// <summary>
        /// Read-only text box with a yellow background, collapsed at creation and shifted 20 pixels
        /// up by its margin; this class only exposes it through LegendPopup.
        /// </summary>
        private TextBox _legendPopup = new TextBox()
        {
            FontSize = 12,
            Opacity = 1,
            Margin = new Thickness(0, -20, 0, 0),
            Visibility = Visibility.Collapsed,
            Foreground = new SolidColorBrush(Colors.Blue),
            IsReadOnly = true,
            BorderThickness = new Thickness(.5),
            Background = new SolidColorBrush(Colors.Yellow),
            BorderBrush = new SolidColorBrush(Colors.Transparent)
        };
        public TextBox LegendPopup
        {
            get
            {
                return _legendPopup;
            }
        }

        /// <summary>
        /// Removes previously drawn elements of each kind whose RedrawHint flag is set (EraseOnly
        /// removes every kind), then sizes the background and optionally draws a divider. Returns
        /// true only for EraseOnly, which tells DrawMajorChartLines to stop before drawing.
        /// </summary>
        private bool ResetWidgets(RedrawHint hint, Canvas glyphsCanvas, double top, double left, double height, double width)
        {
            // Flags are tested by masking, so a hint carrying several flags clears each matching
            // kind.
            if ((hint & RedrawHint.ChangeYLegendValues) == RedrawHint.ChangeYLegendValues || (hint & RedrawHint.EraseOnly) == RedrawHint.EraseOnly)
            {
                foreach (TextBlock tb in YLegendText)
                {
                    glyphsCanvas.Children.Remove(tb);
                }
                YLegendText.Clear();
            }
         
            if ((hint & RedrawHint.ChangeYGridlines) == RedrawHint.ChangeYGridlines || (hint & RedrawHint.EraseOnly) == RedrawHint.EraseOnly)
            {
                foreach (Line l in YGridlines)
                {
                    glyphsCanvas.Children.Remove(l);
                }
                YGridlines.Clear();
            }
            
            // Markers are removed on every call regardless of the hint, so UpdateYLegendMarkers
            // always starts from an empty list when called from DrawYMajorLines.
            foreach (Path path in YLegendPaths)
            {
                glyphsCanvas.Children.Remove(path);            
            }

            YLegendPaths.Clear();
            
            if ((hint & RedrawHint.ChangeXLegendValues) == RedrawHint.ChangeXLegendValues || (hint & RedrawHint.EraseOnly) == RedrawHint.EraseOnly)
            {
                foreach (StackPanel stackPanel in XLegendText)
                {
                    glyphsCanvas.Children.Remove(stackPanel);
                }
                XLegendText.Clear();
            }
           
            if ((hint & RedrawHint.ChangeXGridlines) == RedrawHint.ChangeXGridlines || (hint & RedrawHint.EraseOnly) == RedrawHint.EraseOnly)
            {
                foreach (Line l in XGridlines)
                {
                    glyphsCanvas.Children.Remove(l);
                }
                XGridlines.Clear();
            }

            if ((hint & RedrawHint.EraseOnly) == RedrawHint.EraseOnly)
                return true;

            // The background rectangle goes on the trend control's ChartCanvas rather than the
            // glyph canvas and is created once, then repositioned and resized on later calls.
            if (_panelBackground == null)
            {
                _panelBackground = new Rectangle();
                _panelBackground.StrokeThickness = 4;
                _panelBackground.Opacity = _chartViewInfo.LegendOpacity;
                _panelBackground.Stroke = new SolidColorBrush(Colors.Transparent);
                _panelBackground.Width = width;
                _panelBackground.Height = height + HeightDelta;
                _panelBackground.Fill = ChartView.Fill;
                // The glyph-canvas top is converted to ChartCanvas coordinates by subtracting that
                // canvas's own Canvas.Top, and raised by TopDelta.
                _panelBackground.SetValue(Canvas.TopProperty, top - TopDelta - (double)trendControl.ChartCanvas.GetValue(Canvas.TopProperty));
                trendControl.ChartCanvas.Children.Add(_panelBackground);
            }
            else
            {
                _panelBackground.SetValue(Canvas.TopProperty, top - TopDelta - (double)trendControl.ChartCanvas.GetValue(Canvas.TopProperty));
                _panelBackground.Fill = ChartView.Fill;
                _panelBackground.Width = width;
                _panelBackground.Height = height + HeightDelta;
                _panelBackground.UpdateLayout();
            }
                       
            // A dashed divider along the panel's lower edge separates it from the panel below; it
            // is stored in YGridlines so the next Y gridline erase removes it too.
            if (!IsBottomPanel && (hint & RedrawHint.ShowPanelDivider) == RedrawHint.ShowPanelDivider)
            {
                Line l;
                l = new Line();
                l.StrokeThickness = 1.5;
                l.Opacity = _chartViewInfo.LegendOpacity;
                l.Stroke = _chartViewInfo.Stroke;
                l.X1 = left;
                l.StrokeDashArray.Add(5);
                l.StrokeDashArray.Add(5);
                // draw a horizontal line
                l.X2 = left + width;
                l.Y1 = l.Y2 = top + height;
                glyphsCanvas.Children.Add(l);
                YGridlines.Add(l);
            }
            return false;
        }

        /// <summary>
        /// Yields the Y value range ordered low to high. Every option except ScaleUsingPen uses the
        /// panel limits; ScaleUsingPen uses the base pen's limits, or the panel's when that pen is
        /// not found.
        /// </summary>
        private void SetStartEnd(out double _start, out double _end)
        {
            switch (ChartView.YScaleOption)
            {
                case YScaleOption.AllOnSameScale:
                    _start = Math.Min(YMax, YMin);
                    _end = Math.Max(YMax, YMin);
                    break;
                case YScaleOption.EachOnIndependantScale:
                    _start = Math.Min(YMax, YMin);
                    _end = Math.Max(YMax, YMin);
                    break;
                case YScaleOption.ScaleUsingPen:
                    _start = Math.Min(PenYMax(ChartView.YScaleBasePen), PenYMin(ChartView.YScaleBasePen));
                    _end = Math.Max(PenYMax(ChartView.YScaleBasePen), PenYMin(ChartView.YScaleBasePen));
                    break;
                default:
                    _start = Math.Min(YMax, YMin);
                    _end = Math.Max(YMax, YMin);
                    break;
            }
        }

        /// <summary>
        /// Works out the tick range and tick step for the X gridlines, the X legend font size, and
        /// how many legends to hide between visible ones so the labels do not overlap.
        /// </summary>
        private void InitXMajorLinesValues(double top, double left, double height, double width, double scaleX, double scaleY,
            out double _start, out double _end, out double _step, out double missingLegendItemsGap, out double bottom, out double xLegendFontSize)
        {
            bottom = top + height;
            double y = Math.Ceiling(bottom / scaleY) * scaleY;
            double _YStart = Math.Floor(top / scaleY) * scaleY;
            double _YRange = y - _YStart;
            xLegendFontSize = 0;

            double _numGridLinesX = 0;
            // Aligns the plotting area's left and right edges to whole scaleX cells. Example: left
            // 30, width 600 and scaleX 50 give 50 and 600, a 550 pixel span and, in automatic
            // mode, 11 gridlines.
            _YStart = Math.Ceiling(left / scaleX) * scaleX;
            y = Math.Floor((width + left) / scaleX) * scaleX;
            _YRange = y - _YStart;
            _start = _YStart;
            _end = y;
            _step = scaleX;
            // The gridline count is automatic only when NumXAxisMajorGridlines is negative. In
            // that case it is the number of scaleX cells that fit.
            if (_chartViewInfo.NumXAxisMajorGridlines < 0)
                _numGridLinesX = _YRange / scaleX;
            else
                _numGridLinesX = _chartViewInfo.NumXAxisMajorGridlines;

            // Fullscreen and maximized views halve the line count and double the time label font;
            // the count may become fractional here.
            if (trendControl.ViewState == ControlViewState.Fullscreen || trendControl.ViewState == ControlViewState.Maximized)
            {
                _numGridLinesX /= 2;
                xLegendFontSize = _chartViewInfo.XLegendFontSize * 2;
            }
            else
                xLegendFontSize = _chartViewInfo.XLegendFontSize;

            // From here the start and end are times, ordered low to high so a negative duration
            // still yields a positive step, and the pixel values above are used only for the
            // legend spacing.
            _start = Math.Min(StartTicks, EndTicks);
            _end = Math.Max(StartTicks, EndTicks);
            // The step is fixed from the count before the adjustments below, which only affect
            // legend spacing. Example: 11 gridlines over a 60 second window give a 5 second step.
            _step = (_end - _start) / (_numGridLinesX + 1);
            scaleX = 0;

            // For automatic counts, wider labels (milliseconds, AM/PM) lower the count used in the
            // spacing calculation, floored and kept at least 3.
            if (_chartViewInfo.NumXAxisMajorGridlines < 0)
            {
                if (DisplayMillisecondsRequired)
                    _numGridLinesX /= 1.5;
                if (ChartView.TimeDisplayFormat == TimeFormat.TwelveHourAMPM)
                    _numGridLinesX /= 1.25;

                _numGridLinesX = Math.Floor(_numGridLinesX);
                if (_numGridLinesX < 3)
                    _numGridLinesX = 3;
            }

            // Measures a sample label built from the current time as the width of a typical time
            // legend.
            string time = XLegendTimeFormat(DateTime.Now, ChartView.TimeDisplayFormat, DisplayMillisecondsRequired);
            double xw = UIUtility.CalcWidth(time, trendControl.ChartCanvas, xLegendFontSize, ChartView.LegendFont);
            // Number of labels that fit in the span when each is allotted one and a half times its
            // width.
            double lineWidth = Math.Floor(_YRange / (xw * 1.5));
            // Legends beyond what fits, spread over the gridlines as a gap. Example: a 550 pixel
            // span with 60 pixel labels fits 6; with 11 lines, 13 - 6 = 7 are missing and the gap
            // is ceil(7 / 11) = 1, so every other label is hidden. When all fit the gap is zero or
            // less and none are hidden.
            double numberOfMissingLegendItems = Math.Ceiling((_numGridLinesX + 2) - lineWidth);
            missingLegendItemsGap = (Math.Ceiling((numberOfMissingLegendItems / _numGridLinesX)));
        }

        /// <summary>
        /// Draws vertical gridlines and two-line time/date legends at each tick step from the
        /// window's earlier edge to its later edge, mapping each time to pixels with GetXValue.
        /// </summary>
        public virtual void DrawXMajorLines(RedrawHint hint, Canvas glyphsCanvas, double top, double left, double height, double width, double scaleX, double scaleY, Brush legendBrush)
        {
            double _start;
            double _end;
            double _step;
            double missingLegendItemsGap;
            double bottom;
            double xLegendFontSize;

            InitXMajorLinesValues(top, left, height, width, scaleX, scaleY, out _start, out _end, out _step, out missingLegendItemsGap, out bottom, out xLegendFontSize);

            double x = 0;
            DateTime dt = new DateTime();
            bool firstX = true;
            bool lastX = false;
            bool displayXLegend = true;
            bool displayXLine = true;
            double xWidthOfText = 0;

            // The counter starts at the gap so the first line wraps to zero and shows its legend;
            // after that one legend is shown, then gap legends are collapsed, in a repeating
            // cycle.
            double nextLegend = missingLegendItemsGap;
            bool firstRepeatedLegend = false;

            // Nothing is drawn unless the earlier edge of the window is a positive tick count.
            if (_start > 0)
            {
                // Half a step of tolerance keeps the final line at the end despite floating point
                // drift in the repeated additions.
                for (double gridLine = _start; gridLine <= _end + _step / 2; gridLine = gridLine + _step)
                {
                    if (++nextLegend > missingLegendItemsGap)
                        nextLegend = 0;
                    firstRepeatedLegend = (nextLegend == 0 ? false : true);

                    x = GetXValue(gridLine);
                    // firstX is cleared only inside the legend branch below, when the first legend
                    // is created.
                    if (firstX)
                    {
                        // With chrome visible the first line becomes a 2 pixel axis line in the
                        // legend brush, offset 2 pixels and extending 3 pixels past the area; it
                        // is drawn whatever the gridline flag and replaces the normal gridline
                        // there.
                        if (trendControl.ChromeVisibility == Visibility.Visible)
                        {
                            displayXLine = false;
                            Line firstXLine = new Line();
                            firstXLine.Stroke = legendBrush;
                            firstXLine.X1 = x + 2;
                            firstXLine.X2 = x + 2;
                            firstXLine.Y1 = top - 3;
                            firstXLine.Y2 = bottom + 3;
                            firstXLine.IsHitTestVisible = false;
                            Canvas.SetZIndex(firstXLine, 0);
                            firstXLine.StrokeThickness = 2;
                            if (SelectedPen != null)
                                firstXLine.StrokeDashArray = UIUtility.DashArray(SelectedPen.LineStyle);
                            XGridlines.Add(firstXLine);
                            glyphsCanvas.Children.Add(firstXLine);
                        }
                    }
                    else if (gridLine > _end - _step / 2)
                    {
                        lastX = true;
                        if (trendControl.ChromeVisibility == Visibility.Visible)
                            displayXLine = false;
                    }
                    else
                    {
                        displayXLine = true;
                    }

                    // Converts the tick value to a time; a value outside the DateTime range
                    // throws, which DrawMajorChartLines catches and logs.
                    dt = new DateTime((long)gridLine);
                  
                    if ((hint & RedrawHint.ChangeXGridlines) == RedrawHint.ChangeXGridlines)
                       
                    {
                        if (displayXLine)
                        {
                            Line line = new Line();
                            line.Stroke = _chartViewInfo.MajorGridlineBrush;
                            line.X1 = x;
                            line.X2 = x;
                            line.Y1 = top - 1;
                            line.Y2 = bottom + 1;
                            line.StrokeThickness = _chartViewInfo.MajorXGridlineThickness;
                            line.StrokeDashArray = UIUtility.DashArray(_chartViewInfo.MajorXGridlineStyle);
                            XGridlines.Add(line);
                            line.IsHitTestVisible = false;
                            Canvas.SetZIndex(line, 0);
                            glyphsCanvas.Children.Add(line);
                        }
                    }

                    // create stack panel Time/Date1/date2
                    if ((hint & RedrawHint.ChangeXLegendValues) == RedrawHint.ChangeXLegendValues)
                    {
                        if (displayXLegend)
                        {
                            // create the legends after I know how wide the first one is.
                            StackPanel stackPanel = new StackPanel();
                            stackPanel.Orientation = Orientation.Horizontal;
                            stackPanel.IsHitTestVisible = false;
                            TextBlock tb;
                            tb = new TextBlock();
                            tb.FontSize = xLegendFontSize;
                            tb.Opacity = _chartViewInfo.LegendOpacity;
                            // Collapsed legends keep their place in the list so later redraws
                            // handle them with the rest.
                            tb.Visibility = (firstRepeatedLegend ? Visibility.Collapsed : Visibility.Visible);
                            tb.Foreground = _chartViewInfo.XLegendBrush;
                            tb.Text = XLegendTimeFormat(dt, ChartView.TimeDisplayFormat, DisplayMillisecondsRequired);
                            tb.Tag = dt;
                            tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                            xWidthOfText = tb.DesiredSize.Width;
                            stackPanel.Children.Add(tb);
                            if (DisplayDayMonYearRequired)
                            {
                                tb = new TextBlock();
                                // The date line uses the view's base font size, not the doubled
                                // size used for the time in fullscreen and maximized views.
                                tb.FontSize = _chartViewInfo.XLegendFontSize;
                                tb.Opacity = _chartViewInfo.LegendOpacity;
                                tb.Visibility = (firstRepeatedLegend ? Visibility.Collapsed : Visibility.Visible);
                                tb.Foreground = _chartViewInfo.XLegendBrush;
                                tb.Text = dt.ToShortDateString();
                                tb.Margin = new Thickness(0, -4, 0, 0);
                                stackPanel.Children.Add(tb);
                                tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                                // The legend is positioned by the wider of its two lines.
                                xWidthOfText = Math.Max(tb.DesiredSize.Width, xWidthOfText);
                            }

                            stackPanel.SetValue(Canvas.ZIndexProperty, 0);
                            // The first legend starts just right of its line, the last ends just
                            // left of its line, and the rest are centred, so the outermost labels
                            // stay inside the plotting area.
                            if (firstX)
                            {
                                firstX = false;
                                stackPanel.SetValue(Canvas.LeftProperty, x + 2);
                                stackPanel.Name = "FirstXLineSP";
                            }
                            else if (lastX)
                            {              
                                stackPanel.SetValue(Canvas.LeftProperty, x - xWidthOfText - 2);
                                stackPanel.Name = "LastXLineSP";
                            }
                            else
                                stackPanel.SetValue(Canvas.LeftProperty, x - xWidthOfText / 2);

                            // With DrawXLegendBelowChart set and either chrome collapsed or this
                            // not being the bottom panel, the legend sits 18 pixels above the
                            // bottom edge; otherwise it goes just below it.
                            if ((hint & RedrawHint.DrawXLegendBelowChart) == RedrawHint.DrawXLegendBelowChart && ((trendControl.ChromeVisibility == Visibility.Collapsed) || ((trendControl.ChromeVisibility == Visibility.Visible && !IsBottomPanel))))
                                stackPanel.SetValue(Canvas.TopProperty, (bottom - 18));
                            else
                                stackPanel.SetValue(Canvas.TopProperty, (bottom + 1));
                           
                            XLegendText.Add(stackPanel);
                            if (trendControl.ViewState == ControlViewState.Fullscreen || trendControl.ViewState == ControlViewState.Maximized)
                                stackPanel.Margin = new Thickness(0, -10, 0, 0);
                            else
                                stackPanel.Margin = new Thickness(0, 0, 0, 0);
                            glyphsCanvas.Children.Add(stackPanel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws horizontal gridlines, triangle markers and value labels at evenly spaced values
        /// across the Y range, placing each with GetYValue.
        /// </summary>
        private void DrawYMajorLines(RedrawHint hint, Canvas glyphsCanvas, double top, double left, double height, double width, double scaleX, double scaleY, Brush legendBrush)
        {
            double _start = 0;
            double _end = 0;
            SetStartEnd(out _start, out _end);
            // Stops when either end is NaN, positive infinity or double.MaxValue, since no
            // sensible spacing can be built from them.
            if (!IsValidNumber(_end) || !IsValidNumber(_start))
                return;
            double _numGridLines = 0;
            // Automatic mode uses at most 3 interior lines. Example: a 200 pixel area with a 25
            // pixel scale allows 8, so 3 are used.
            if (_chartViewInfo.NumYAxisMajorGridlines < 0)
                _numGridLines = Math.Min(3, Math.Floor((MaxYDisplayValue - MinYDisplayValue) / scaleY));
            else
                _numGridLines = _chartViewInfo.NumYAxisMajorGridlines;

            int yFontSize = _chartViewInfo.YLegendFontSize;
            if (trendControl.ViewState == ControlViewState.Fullscreen || trendControl.ViewState == ControlViewState.Maximized)
            {
                _numGridLines /= 2;
                yFontSize *= 2;
            }
            // The range is split into count + 1 intervals. Example: 0 to 100 with 3 lines gives a
            // step of 25 and lines at 0, 25, 50, 75 and 100.
            double _step = (_end - _start) / (_numGridLines + 1);

            // A zero or negative step (equal limits) would never advance the loop, so nothing is
            // drawn.
            if (_step <= 0)
                return;
           
            bool firstY = true;
            bool lastY = false;
            // Labels need at least one pen and a positive range; gridlines only a positive range.
            bool displayYLegend = (Pens.Count > 0 && YRange > 0);
            bool displayYLine = (YRange > 0);
            double yValue = 0;
            // Passes the interval count, 4 in the example above; UpdateYLegendMarkers then builds
            // one marker per line, 5, which lineCount indexes below.
            if ((hint & RedrawHint.ChangeYGridlines) == RedrawHint.ChangeYGridlines)
                UpdateYLegendMarkers((int)Math.Ceiling((_end - _start) / _step), glyphsCanvas);
 
            // to calculate what fraction of the range a particular line is at.
            double fraction = 0;
            int numLines = 0;
            // Percent mode first counts the lines with the same loop; minus one gives the divisor
            // that makes the fraction 0 at the bottom line and 1 at the top, with 0.25 steps in
            // the example above. Outside percent mode the fraction is not used by YAxisText.
            if (ChartView.ShowYScaleAsPercent)
            {
                for (double ln = _start; ln <= _end + _step / 2; ln = ln + _step)
                {
                    numLines++;
                }
                numLines--;
            }
            int lineCount = 0;

            // The outermost lines are left to the chrome when it is visible; a middle line
            // re-enables drawing only when the range is positive.
            for (double gridLine = _start; gridLine <= _end + _step / 2; gridLine = gridLine + _step)
            {
                if (firstY)
                {
                    firstY = false;
                    if (trendControl.ChromeVisibility == Visibility.Visible)
                        displayYLine = false;
                }
                else if (gridLine > _end - _step / 2)
                {
                    lastY = true;
                    if (trendControl.ChromeVisibility == Visibility.Visible)
                        displayYLine = false;
                }
                else if (YRange > 0)
                    displayYLine = true;


                yValue = GetYValue(gridLine);

                // A position outside the plotting area is logged and skipped, but lineCount still
                // advances so marker indices stay matched to their lines.
                if (yValue < MinYDisplayValue || yValue > MaxYDisplayValue)
                    Diag.LogError("Y Value out of range in Panel");
                else
                {
                    int xOffset = 3;
                    if ((hint & RedrawHint.ChangeYGridlines) == RedrawHint.ChangeYGridlines)
                    {
                        if (displayYLine)
                        {
                            Line line = new Line()
                            {
                                Stroke = _chartViewInfo.MajorGridlineBrush,
                                X1 = left + xOffset,
                                X2 = left + width - xOffset,
                                Y1 = yValue,
                                Y2 = yValue,
                                StrokeDashArray = UIUtility.DashArray(_chartViewInfo.MajorYGridlineStyle),
                                IsHitTestVisible = false,
                                StrokeThickness = _chartViewInfo.MajorYGridlineThickness
                            };
                            Canvas.SetZIndex(line, 0);
                            YGridlines.Add(line);
                            glyphsCanvas.Children.Add(line);
                        }

                        // Moves this line's pre-built marker next to the left edge, centred on the
                        // line, and makes it visible.
                        Canvas.SetLeft(YLegendPaths[lineCount], left + 2);
                        Canvas.SetTop(YLegendPaths[lineCount], yValue - 2.5);
                        YLegendPaths[lineCount].Visibility = Visibility.Visible;
                    }
                    if ((hint & RedrawHint.ChangeYLegendValues) == RedrawHint.ChangeYLegendValues)
                    {
                        if (displayYLegend)
                        {
                            TextBlock textBlock = new TextBlock() { Text = YAxisText(gridLine, (double)lineCount / (double)numLines),
                                FontSize = yFontSize, Opacity = _chartViewInfo.LegendOpacity, Foreground = ChartView.YLegendBrush, TextAlignment = TextAlignment.Right, 
                                Margin = new Thickness(2, 0, 0, 0) };
                            // Labels start left of the plotting area by ChromeLeftDelta, and
                            // UpdateLayout runs before placement so ActualHeight and ActualWidth
                            // are measured.
                            textBlock.SetValue(Canvas.LeftProperty, left - trendControl.ChromeLeftDelta);
                            glyphsCanvas.Children.Add(textBlock);
                            textBlock.UpdateLayout();
                            _yLegendText.Add(textBlock);
                            
                            // adjust outermost y legends so they aren't ridiculously out of range
                            if (trendControl.ChromeVisibility == Visibility.Collapsed)
                            {
                                if (firstY)
                                {
                                    firstY = false;
                                    textBlock.SetValue(Canvas.TopProperty, yValue - textBlock.ActualHeight);
                                }
                                else if (lastY)
                                    textBlock.SetValue(Canvas.TopProperty, yValue);
                                else
                                    textBlock.SetValue(Canvas.TopProperty, yValue - (textBlock.ActualHeight / 2));
                            }
                            else
                                textBlock.SetValue(Canvas.TopProperty, yValue - (textBlock.ActualHeight / 2));

                            // Records the widest label seen so far.
                            yLegendWidth = Math.Max(yLegendWidth, textBlock.ActualWidth);
                        }
                    }
                }
                // Counted for every line, drawn or skipped, so it indexes markers and percent
                // fractions by line position.
                lineCount++;
            }
        }

        /// <summary>
        /// Accepts any finite value below double.MaxValue; negative infinity is not rejected.
        /// </summary>
        private static bool IsValidNumber(double value)
        {
            return !double.IsNaN(value) && !double.IsPositiveInfinity(value) && value != double.MaxValue;
        }

        /// <summary>
        /// Erases according to the hint, then draws Y and X major lines using the selected pen's
        /// colour for the axis elements when a pen is selected. Exceptions are logged, so a failed
        /// draw can leave a partial set of elements.
        /// </summary>
        public virtual void DrawMajorChartLines(RedrawHint hint, Canvas glyphsCanvas, double top, double left, double height, double width, double scaleX, double scaleY)
        {
            try
            {
                // EraseOnly returns here with the old elements removed and nothing redrawn.
                if (ResetWidgets(hint, glyphsCanvas, top, left, height, width))
                    return;

                Brush legendBrush;
                if (SelectedPen != null)
                    legendBrush = new SolidColorBrush(SelectedPen.Color);
                else
                    legendBrush = _chartViewInfo.YLegendBrush;

                DrawYMajorLines(hint, glyphsCanvas, top, left, height, width, scaleX, scaleY, legendBrush);
                DrawXMajorLines(hint, glyphsCanvas, top, left, height, width, scaleX, scaleY, legendBrush);
                _skinChanged = false;
            }
            catch (Exception ex)
            {
                Diag.LogException("DrawMajorChartLines ", ex);
            }
        }

        /// <summary>
        /// Brings the marker list to numGridLines + 1 triangles, created collapsed until
        /// DrawYMajorLines positions them.
        /// </summary>
        private void UpdateYLegendMarkers(int numGridLines, Canvas parentCanvas)
        {
            if (_skinChanged)
            {
                foreach (Path path in YLegendPaths)
                {
                    parentCanvas.Children.Remove(path);
                }
                YLegendPaths.Clear();
            }
            
            // add or remove shapes for markers
            if (numGridLines > YLegendPaths.Count)
            {
                Brush strokeColor;
                if (SelectedPen != null)
                    strokeColor = new SolidColorBrush(SelectedPen.Color);
                else
                    strokeColor = _chartViewInfo.YLegendBrush;

                while (numGridLines >= YLegendPaths.Count)
                {
                    Path f = new Path();
                    UIUtility.InitializeHorizontalTriangle(f, null, strokeColor, strokeColor, 
                        _YLegendMarkerHeight, 1, trendControl.ChromeVisibility == Visibility.Visible);
                    f.Visibility = Visibility.Collapsed;
                    parentCanvas.Children.Add(f);
                    YLegendPaths.Add(f);
                }
            }
            else if (numGridLines <= YLegendPaths.Count)
            {
                while (YLegendPaths.Count > numGridLines)
                {
                    parentCanvas.Children.Remove(YLegendPaths[0]);
                    YLegendPaths.RemoveAt(0);
                }
            }
        }
      
        /// <summary>
        /// Shared label formatter for the time line of X legends and for sizing a typical label.
        /// </summary>
        public string XLegendTimeFormat(DateTime dt, TimeFormat timeFormat, bool displayMilliseconds)
        {
            return UIUtility.TimeToText(dt, timeFormat, displayMilliseconds, ChartView.CustomTimeFormat);
        }

        /// <summary>
        /// Maps a time to a horizontal pixel: StartTicks lands on the right edge and a point one
        /// full duration away on the left. Example: area 0 to 600, a 60 second window and a time 30
        /// seconds before the start gives 600 - 30 * 600 / 60 = 300.
        /// </summary>
        public virtual double GetXValue(double ticks)
        {
            // new Value =  0 - Min / max - Min * Display
            return this.MaxXDisplayValue - (((StartTicks - ticks) * XDisplayRange) / Math.Abs(DurationTicks));
        }

        /// <summary>
        /// Rewrites the text of existing X legends for pixel positions stepped every scaleX across
        /// the aligned area, converting each position back to a time with GetXTicks, without
        /// rebuilding the elements.
        /// </summary>
        public void DrawXLegend(double left, double width, double scaleX, bool displayDayMonYear, bool displayMilliseconds)
        {
            try
            {
                double _YStart = Math.Ceiling(left / scaleX) * scaleX;
                double y = Math.Floor((width + left) / scaleX) * scaleX;
                TextBlock tb;
                StackPanel sp;
                int i = 0;
                // Assumes one stored legend per position, with the date block second when
                // displayDayMonYear is set; running past the stored legends throws
                // ArgumentOutOfRangeException, which the catch below logs.
                for (double x = _YStart; x <= y; x = x + scaleX)
                {
                    sp = this.XLegendText[i];
                    // check time range and update accordingly
                    DateTime dt = new DateTime(GetXTicks(x));
                    tb = sp.Children[0] as TextBlock;
                    tb.Text = XLegendTimeFormat(dt, ChartView.TimeDisplayFormat, displayMilliseconds);
                    if (displayDayMonYear)
                    {
                        tb = sp.Children[1] as TextBlock;
                        tb.Text = dt.ToShortDateString();
                    }
                    i++;
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Diag.LogError("DrawXLegend  Argument out of range" + ex.Message);
            }
        }

        /// <summary>
        /// Inverse of GetXValue: the right edge returns StartTicks and each pixel further left
        /// moves by |duration| / width ticks. Example: with the values above, pixel 300 maps back
        /// to 30 seconds before the start.
        /// </summary>
        public long GetXTicks(double numberOfTicks)
        {
            return (long)(StartTicks - ((MaxXDisplayValue - numberOfTicks) * ((double)Math.Abs(DurationTicks) / XDisplayRange)));
        }

        /// <summary>
        /// Number format for Y labels; replaced in InitializeTrendDefaults for percent and decimal
        /// displays.
        /// </summary>
        private string _valueDisplayFormatString = "0.0000";

        /// <summary>
        /// Copies the trend control's view settings and display size into this panel; trendControl
        /// must already be set.
        /// </summary>
        public virtual void InitializeTrendDefaults()
        {
            // The property parent key includes the ordinal so each panel's properties are kept
            // apart.
            Properties.InitPropertyParent("Panel:" + Ordinal);

            //use copy so that properties do not change if the viewmanager does
            ChartView.ShallowCopy(trendControl.ChartView);
 
            // Assigns the field directly, so the window is reset to the view's display duration,
            // negative, without raising a DurationChange event.
            _durationTicks = -(_chartViewInfo.DisplayDuration.Ticks);
       
            // Builds "0." followed by DecimalPlaces zeros. Example: 3 decimal places give "0.000".
            if (ChartView.ShowYScaleAsPercent || ChartView.ValueDisplayFormat == NumberFormat.Decimal)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("0.");
                sb.Append('0', ChartView.DecimalPlaces);
                _valueDisplayFormatString = sb.ToString();
            }

            DisplayHeight = trendControl.DisplayHeight;
            DisplayWidth = trendControl.DisplayWidth;
        }

        /// <summary>
        /// CalculateMinMax runs against the constructor's view before InitializeTrendDefaults
        /// copies the trend control's settings in.
        /// </summary>
        public override void Initialize(ITrendControl trendControl, int ordinal)
        {
            Ordinal = ordinal;
            CalculateMinMax();
            // Must precede InitializeTrendDefaults, which reads the trend control's view and size.
            this.trendControl = trendControl;
            InitializeTrendDefaults();
        }

        /// <summary>
        /// Takes display geometry and the time window from the view manager; any exception is
        /// logged.
        /// </summary>
        public override void Initialize(IViewManager viewManager, ITrendControl trendControl)
        {
            try
            {
                DisplayHeight = viewManager.DisplayHeight;
                DisplayWidth = viewManager.DisplayWidth;
                this.trendControl = trendControl;
                //use copy so that properties do not change if the viewmanager does
                ChartView.ShallowCopy(trendControl.ChartView);
                // Goes through the property setters, so a changed value raises ChartPanelActivity
                // and marks the panel dirty.
                DurationTicks = viewManager.DurationTicks;
                Title = "Default Panel";
                MinXDisplayValue = viewManager.MinXDisplayValue;
                MinYDisplayValue = viewManager.MinYDisplayValue;
                MaxXDisplayValue = viewManager.MaxXDisplayValue;
                MaxYDisplayValue = viewManager.MaxYDisplayValue;
                StartTicks = viewManager.StartTicks;
                // Runs last and resets the duration from the view's display duration, replacing
                // the value just taken from the view manager.
                InitializeTrendDefaults();
            }
            catch (Exception exc)
            {
                Diag.LogException("Chart Panel Initialize ", exc);
            }
        }

        /// <summary>
        /// Set whenever the start or duration changes; this class never clears it.
        /// </summary>
        private bool _dirty = true;
        public bool Dirty
        {
            get 
            {
                return _dirty;
            }
            set
            {
                _dirty = value;
            }
        }

        /// <summary>
        /// Replaces start and duration together and raises one StartAndDurationChange event with
        /// old and new values, even when neither value changed.
        /// </summary>
        public virtual void SetDurationAndStart(long startTicks, long durationTicks) 
        {
           
            try
            {
                long oldStart = _startTicks;
                long oldDuration = _durationTicks;
                _dirty = true;
                _startTicks = startTicks;
                _durationTicks = durationTicks;
                if (ChartPanelActivity != null)
                    ChartPanelActivity(this, new ChartPanelActivityInfo()
                    {
                        Action = ChartPanelAction.StartAndDurationChange,
                        OldValue1 = oldStart,
                        OldValue2 = oldDuration,
                        NewValue1 = _startTicks,
                        NewValue2 = _durationTicks
                    });
            }
            catch (Exception exc)
            {
                Diag.LogException("Set duration and start ", exc);
            }
        }

        private long _startTicks = DateTime.Now.Ticks;
        /// <summary>
        /// The setter only acts on a real change, raising StartChange with the current duration as
        /// NewValue2; _dirty is set after the handlers run.
        /// </summary>
        public long StartTicks
        {
            get
            {
                return _startTicks;
            }
            set
            {
                if (_startTicks != value)
                {
                    long oldStart = _startTicks;
                    _startTicks = value;
                    if (ChartPanelActivity != null)
                        ChartPanelActivity(this, new ChartPanelActivityInfo()
                        {
                            Action = ChartPanelAction.StartChange,
                            OldValue1 = oldStart,
                            NewValue1 = _startTicks,
                            NewValue2 = _durationTicks
                        });
                    _dirty = true;
                }
            }
        }

        /// <summary>
        /// Half the duration from the start; with a negative duration this is earlier than
        /// StartTicks.
        /// </summary>
        public long MidpointTicks
        {
            get
            {
                return (_startTicks + (_durationTicks / 2));
            }
            set
            {
                try
                {
                    // Sets the start so the window centres on the given time. Example: a -60
                    // second duration and midpoint M give a start of M + 30 seconds.
                    if (_startTicks != (value - (_durationTicks / 2)))
                    {
                        long oldStart = _startTicks;
                        _startTicks = value - (_durationTicks / 2);
                        if (ChartPanelActivity != null)
                            ChartPanelActivity(this, new ChartPanelActivityInfo()
                            {
                                Action = ChartPanelAction.StartChange,
                                OldValue1 = oldStart,
                                NewValue1 = _startTicks
                            });
                       
                        _dirty = true;
                    }
                }
                catch (Exception exc)
                {
                    Diag.LogException("MidPointTicks ", exc);
                }
            }
        }

        /// <summary>
        /// Signed window length in ticks; a negative value means the window extends back in time
        /// from StartTicks.
        /// </summary>
        private long _durationTicks;
        public long DurationTicks
        {
            get
            {
                return _durationTicks;
            }
            set
            {
                if (_durationTicks != value)
                {
                    long oldDuration = _durationTicks;
                    _durationTicks = value;
                    if (ChartPanelActivity != null)
                        ChartPanelActivity(this, new ChartPanelActivityInfo()
                        {
                            Action = ChartPanelAction.DurationChange,
                            OldValue1 = oldDuration,
                            NewValue1 = _durationTicks
                        });
                    _dirty = true;
                }
            }
        }

        public ChartPanel()
        {
            _chartViewInfo = new ChartViewInfo();
            // The default window is negative, so the chart initially shows the display duration
            // ending at StartTicks.
            _durationTicks = -_chartViewInfo.DisplayDuration.Ticks;
        }

        /// <summary>
        /// Later edge of the window when the duration is positive, earlier edge when it is
        /// negative.
        /// </summary>
        public long EndTicks
        {
            get
            {
                return (_startTicks + _durationTicks);
            }
        }

        /// <summary>
        /// For a negative duration a point is visible when EndTicks &lt; t &lt;= StartTicks; for a
        /// positive one when StartTicks &lt;= t &lt; EndTicks, so the StartTicks edge is inclusive
        /// in both cases.
        /// </summary>
        public bool IsDataPointVisible(DataPoint dp)
        {
            if (_durationTicks < 0)
            {
                if (dp.Time.Ticks <= _startTicks)
                    return (dp.Time.Ticks > EndTicks);
                return false;
            }
            else
            {
                if (dp.Time.Ticks >= _startTicks)
                    return (dp.Time.Ticks < EndTicks);
                return false;
            }
        }

        /// <summary>
        /// Maps a value to a vertical pixel after clamping it to the Y limits, so YMin lands on the
        /// bottom edge and YMax on the top.
        /// </summary>
        public double GetYValue(double value)
        {
            double flyYValue = value;
            if (flyYValue < YMin)
                flyYValue = YMin;
            else if (flyYValue > YMax)
                flyYValue = YMax;
            // Example: limits 0 to 100 and a display from 10 to 210 put the value 25 at 210 - 25 *
            // 200 / 100 = 160.
            return MaxYDisplayValue - ((flyYValue - YMin) * YDisplayRange / YRange);
        }
    }
}
