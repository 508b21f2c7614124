/*
 * Draws one chart panel of a trend display: it owns a pen view per pen, a draggable vertical
 * selection line and a time callout, and turns redraw requests and mouse drags into changes of the
 * visible time window. Initialize, the overload taking a panel definition, copies the panel's
 * settings, puts the selection line, callout and legend popup onto the trend control and hooks
 * mouse-down; Initialized then builds the pen views and connects history subscriptions. Redraw
 * mostly just sets Dirty, and Update repaints only while Dirty is set, then replays the last
 * callout position. Selecting the panel lays a transparent border over the canvas whose mouse
 * handlers either drag the selection line or shift StartTicks.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using ObraTra.Client.API;
namespace ObraTra.Client.Trend {
    public class ChartPanelView : PanelView, IView {
        private PenViews _penViews = new PenViews();
        private Visibility _visibility;
        private bool _selected;
        /// <summary>
        /// Starts true, so the window follows live data until pinning is turned off.
        /// </summary>
        private bool _pintoLastDataPoint = true;
        /// <summary>
        /// Fraction of the window, measured from StartTicks, used by the latest callout update;
        /// Update replays it so callouts keep their relative place after a repaint.
        /// </summary>
        private double _lastpcnt = 1d;
        /// <summary>
        /// Pad from the latest callout update; ShowPenCallouts(Point) resets it to 0.
        /// </summary>
        private double _lastpad = 0;
        /// <summary>
        /// _startPan is reset after every handled move, so each move applies only the distance
        /// since the previous one.
        /// </summary>
        private bool _mouseDown; private Point _startPan; private Point _endPan;
        /// <summary>
        /// _panning is true only while a move is being handled, which makes MoveToLastDataPoint do
        /// nothing then; _panScrollbar means the drag moves the selection line instead of the
        /// window, and it also shows the time label.
        /// </summary>
        private bool _panning; private bool _panScrollbar;
        private bool _dataPointCalloutStyle;
        protected override bool IsBottomPanel {
            get {
                // With three panels the bottom one has Ordinal 2.
                return this.Ordinal == viewManager.NumberOfPanels - 1;
            }
        }
        /// <summary>
        /// Added to the chart canvas at z-index 100000 in Initialize and kept there for the panel's
        /// life.
        /// </summary>
        private SelectionLine _selectionLine = new SelectionLine();
        public bool Selected {
            get { return _selected; }
            set {
                // Every assignment rebuilds the selection overlay, so setting true again replaces
                // the border with a new one.
                _selected = value; UpdateSelectedUI();

            }
        }
        public bool PintoLastDataPoint {
            get {
                return _pintoLastDataPoint;
            }
            set {
                _pintoLastDataPoint = value;
                // Turning pinning on snaps at once with a full-screen fraction;
                // MoveToLastDataPoint only ever moves StartTicks forward.
                if (_pintoLastDataPoint) {
                    MoveToLastDataPoint(1d, this.LastDataPoint);
                }
            }
        }
        public PenView SelectedPenView {
            get {
                // Matches by the Pen reference; returns null when nothing is selected or no pen
                // view holds that pen.
                foreach (PenView pv in _penViews) {
                    if (pv.Pen == this.SelectedPen) {
                        return pv;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// One shared label for the time at the selection line; it stays collapsed except while
        /// that line is being dragged.
        /// </summary>
        DataPointCallout dpco = new DataPointCallout { Visible = Visibility.Collapsed, Text = "CPV" };
        /// <summary>
        /// True only when every pen view is at maximum zoom; with no pen views the loop is skipped
        /// and it returns true.
        /// </summary>
        public override bool IsMaxZoom {
            get {
                foreach (PenView pv in _penViews) {
                    if (!pv.IsMaxZoom) {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Same rule as IsMaxZoom: any pen view that is not at minimum zoom makes it false, and an
        /// empty list gives true.
        /// </summary>
        public override bool IsMinZoom {
            get {
                foreach (PenView pv in _penViews) {
                    if (!pv.IsMinZoom) {
                        return false;
                    }
                }
                return true;
            }
        }

        public void TrendControlStatusChangeEvent(ITrendControl source, TrendControlStatusChangeInfo trendControlStatusChangeInfo) {
            // Only skin changes act here; ViewState changes are ignored.
            switch (trendControlStatusChangeInfo.ChangeType) {
                case TrendControlStatusChangeType.Skin:
                    // With chrome shown the x-legend sits 5 below the plot, otherwise 18 inside
                    // it; for MinYDisplayValue 10 and DisplayHeight 200 that is 215 against 192.
                    if (trendControlStatusChangeInfo.ChromeVisibility == Visibility.Visible) {
                        SetXLegendTop(this.MinYDisplayValue + this.DisplayHeight + 5);
                    } else {
                        SetXLegendTop(this.MinYDisplayValue + (this.DisplayHeight - 18));
                    }
                    // SkinChange ends in Update, which repaints only if something set Dirty
                    // beforehand.
                    this.Redraw(ChartRedrawReason.SkinChange,trendControlStatusChangeInfo);
                    break;
                case TrendControlStatusChangeType.ViewState:
                    break;
            }
        }
        public ChartPanelView() {

        }
        /// <summary>
        /// The border and both triangle indicators are created in UpdateSelectedUI and exist only
        /// while the panel is selected.
        /// </summary>
        private Border selectedBorder;
        private Path leftIndicator;
        private Path rightIndicator;
        /// <summary>
        /// First and last data points come from the view manager, so every panel sees the same
        /// values.
        /// </summary>
        public DataPoint FirstDataPoint {
            get {
                return this.viewManager.FirstDataPoint;
            }
        }
        public DataPoint LastDataPoint {
            get {
                return this.viewManager.LastDataPoint;
            }
        }
        public Visibility Visibility {
            get {
                return _visibility;
            }
            // Needs the legend, gridline and background members to be set, which the
            // definition-based Initialize does.
            set {
                _visibility = value;
                foreach (StackPanel item in this.XLegendText) {
                    item.Visibility = _visibility;
                }
                foreach (TextBlock item in this.YLegendText) {
                    item.Visibility = _visibility;
                }
                foreach (Line item in this.XGridlines) {
                    item.Visibility = _visibility;
                }
                foreach (Line item in this.YGridlines) {
                    item.Visibility = _visibility;
                }
                foreach (Path item in this.YLegendPaths) {
                    item.Visibility = _visibility;
                }
                this.PanelBackground.Visibility = _visibility;
                // Special case for when we go back into the expanded modeshow.
                if (value == System.Windows.Visibility.Visible) {
                    // Coming back to visible also resizes, since the size may have changed while
                    // the elements were hidden.
                    Resize();
                }
            }
        }
        public override void Initialize(ViewManager viewManager, IDataManager dataManager, PanelBase panel, ITrendControl trendControl) {
            // Exceptions are logged and swallowed, so a failure part way through leaves the panel
            // partly set up with no error raised.
            try {
                base.Initialize(viewManager, dataManager, panel, trendControl);
                ChartPanel chartPanelDefaults = panel as ChartPanel;
                // Only a ChartPanel definition adds anything beyond the base setup; any other
                // panel type gets no selection line, callout or mouse hooks.
                if (chartPanelDefaults != null) {
                    PanelBackground = chartPanelDefaults.PanelBackground;
                    XMax = chartPanelDefaults.XMax;
                    XMin = chartPanelDefaults.XMin;
                    YMax = chartPanelDefaults.YMax;
                    YMin = chartPanelDefaults.YMin;
                    Pens = chartPanelDefaults.Pens;
                    DurationTicks = chartPanelDefaults.DurationTicks;
                    XLegendText = chartPanelDefaults.XLegendText;
                    XGridlines = chartPanelDefaults.XGridlines;
                    YGridlines = chartPanelDefaults.YGridlines;
                    YLegendText = chartPanelDefaults.YLegendText;
                    ChartView = chartPanelDefaults.ChartView;
                    StartTicks = chartPanelDefaults.StartTicks;
                    MinXDisplayValue = chartPanelDefaults.MinXDisplayValue;
                    MinYDisplayValue = chartPanelDefaults.MinYDisplayValue;
                    MaxXDisplayValue = chartPanelDefaults.MaxXDisplayValue;
                    MaxYDisplayValue = chartPanelDefaults.MaxYDisplayValue;
                    SelectionLineThickness = chartPanelDefaults.SelectionLineThickness;
                    // These steps must follow the copying above, because the selection line and
                    // callout read ChartView, SelectionLineThickness and HeightPercent.
                    trendControl.ChartGlyphs.Children.Add(this.LegendPopup);
                    this.InitializeTrendDefaults();
                    this.InitializePanOperation();
                    _selectionLine.Stroke = ChartView.GridlineColor;
                    _selectionLine.Top = 0;
                    // Seeding _lastpcnt with the initial position makes the first Update put the
                    // pen callouts at the selection line.
                    _lastpcnt = this.SelectionLineInitialPosition;
                    _selectionLine.LineStyle = chartPanelDefaults.SelectionLineStyle;
                    // With DisplayWidth 800 and an initial position of 0.25 the line starts at x =
                    // 600.
                    _selectionLine.Left = trendControl.DisplayWidth * (1 - this.SelectionLineInitialPosition);
                    _selectionLine.Thickness = this.SelectionLineThickness;
                    // The line spans this panel's share of the display; DisplayHeight 400 and
                    // HeightPercent 50 give 200.
                    _selectionLine.Height = trendControl.DisplayHeight * HeightPercent / 100;
                    _selectionLine.ParentChartPanel = trendControl.ChartCanvas;
                    Canvas.SetZIndex(_selectionLine, 100000);
                    trendControl.ChartCanvas.Children.Add(_selectionLine);
                    // The panel itself takes no hits; input arrives through the handlers on the
                    // chart canvas and the selection line.
                    this.IsHitTestVisible = false;
                    dpco.PenValue.Foreground = this.viewManager.LegendBrush;
                    dpco.IsHitTestVisible = false;
                    dpco.Opacity = 1;
                    trendControl.PenContainer.Children.Add(dpco);

                }
            } catch(Exception ex) {
                Diag.LogException("CPV Initialize ", ex);
            }
        }
        public override void Initialized() {
            // Must run after Initialize, because building pen views uses ChartView, trendControl
            // and viewManager.
            this.RebuildPenList(this.Pens);
            this.dataManager.ConnectHistorySubscriptionsToChartActivity(this, viewManager);
        }
        /// <summary>
        /// Sets the VM settings up with defaults.
        /// </summary>
        public override void Initialize(ViewManager viewManager, IDataManager dataManager, ITrendControl trendControl) {
            // Copies every dimension from the view manager with Ordinal 0 and HeightPercent 100,
            // so the panel covers the whole display; this overload adds no UI elements and hooks
            // no mouse events.
            try {
                this.viewManager = viewManager;
                HeightPercent = 100;
                this.trendControl = trendControl;
                this.dataManager = dataManager;
                this.Ordinal = 0;
                this.DisplayHeight = viewManager.DisplayHeight;
                this.DisplayWidth = viewManager.DisplayWidth;
                this.XMax = viewManager.XMax;
                this.XMin = viewManager.XMin;
                this.YMax = viewManager.YMax;
                this.YMin = viewManager.YMin;
                this.DurationTicks = viewManager.DurationTicks;
                this.Title = "Default Panel";
                this.MinXDisplayValue = viewManager.MinXDisplayValue;
                this.MinYDisplayValue = viewManager.MinYDisplayValue;
                this.MaxXDisplayValue = viewManager.MaxXDisplayValue;
                this.MaxYDisplayValue = viewManager.MaxYDisplayValue;
                this.StartTicks = viewManager.StartTicks;
            } catch (Exception ex){
                Diag.LogException("VM Initialize - 1 ", ex);
            }
        }
        /// <summary>
        /// Only _penViews is cleared here; the view manager's Pens and HistoricalDataPens lists and
        /// its HasHistoricalDataPens flag are only ever added to or set.
        /// </summary>
        private void RebuildPenList(IEnumerable<Pen> pens) {
            _penViews.Clear();
            PenView penView;
            foreach (Pen pen in pens) {
                if (pen.HasHistoricalData) {
                    viewManager.HasHistoricalDataPens = true;                    
                }
                // Each pen's chart view takes this panel's ChartView settings before its pen view
                // is initialized.
                pen.ChartView.ShallowCopy(this.ChartView);
                penView = new PenView();
                if (penView != null) {
                    viewManager.Pens.Add(penView);
                    penView.InitializeEx(this.trendControl,this.dataManager, this.viewManager, pen);
                    _penViews.Add(penView);
                        if(pen.HasHistoricalData){
                        viewManager.HistoricalDataPens.Add(penView);
                    }
                }
            }
            // A panel with exactly one pen selects it at once, both as SelectedPen and on its pen
            // view.
            if (Pens.Count == 1) {
                SelectedPen = Pens[0];
                _penViews[0].Selected = true;
            }
        }
        private void SetXLegendTop(double newTopValue) {
            // Sets Canvas.Top on every x-legend stack panel to the same value.
            foreach (StackPanel item in this.XLegendText) {
                item.SetValue(Canvas.TopProperty,newTopValue);
            }
        }
        /// <summary>
        /// Always returns true. Most cases only set Dirty and leave painting to a later Update;
        /// ViewStateChange resizes at once, and SkinChange, ViewManagerUpdate and any other reason
        /// call Update. Collapsed does nothing.
        /// </summary>
        public override bool Redraw(ChartRedrawReason reason, object info) {
            bool result = true;
            try {
                if (reason != ChartRedrawReason.Collapsed) {
                    switch (reason) {
                        case ChartRedrawReason.NewData:
                            // New data marks the panel Dirty only when one of its pen views has
                            // the TrendName passed in info.
                            string newDataTrendName = info as string;
                            foreach (PenView pv in _penViews) {
                                if (pv.TrendName == newDataTrendName) {
                                    this.Dirty = true;
                                }
                            }
                            break;
                        case ChartRedrawReason.DataManagerRangeChange:
                            DataManagerActivityInfo dmai = info as DataManagerActivityInfo;
                            switch (dmai.Action) {
                                case DataManagerAction.TrendFirstDataPointChange:
                                    // A shift of a trend's first data point shows a status note
                                    // and ends any drag in progress before marking the affected
                                    // panel Dirty.
                                    ShowStatus("Background buffer update");
                                    if (_mouseDown) {
                                        DoButtonUp();
                                    }
                                    foreach (PenView pv in _penViews) {
                                        if (pv.TrendName == dmai.TrendId) {
                                            this.Dirty = true;
                                        }
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case ChartRedrawReason.PenSelected:
                            // Pen selection and panning set Dirty whenever the panel has at least
                            // one pen view.
                            foreach (PenView pv in _penViews) {
                                this.Dirty = true;
                            }
                            break;
                        case ChartRedrawReason.ViewStateChange:
                            this.Resize();
                            break;
                        case ChartRedrawReason.Pan:
                            foreach (PenView pv in _penViews) {
                                this.Dirty = true;
                            }
                            break;
                        case ChartRedrawReason.SkinChange:
                        case ChartRedrawReason.ViewManagerUpdate:
                        default:
                            Update(reason);
                            break;
                    }
                }
            } catch(Exception ex) {
                Diag.LogException("CPV Redraw",ex);
            }
            return result;
        }
        public Rect ClientRect {
            get {
                // The rectangle sits at 0,0 and carries only the panel's Width and Height.
                return new Rect() {
                    Width = this.Width, Height = this.Height
                };
            }
        }
        public override void Update(ChartRedrawReason reason) {
            // Dirty is cleared before the work, so a later Update with no new change does nothing;
            // both switch branches resize the same way.
            if (this.Dirty == true) {
                this.Dirty = false;
                switch (reason) {
                    case ChartRedrawReason.SkinChange:
                    case ChartRedrawReason.ViewStateChange:
                    case ChartRedrawReason.ViewManagerUpdate:
                        this.Resize(RedrawHint.ChangeSize);
                        break;
                    default:
                        this.Resize(RedrawHint.ChangeSize);
                        break;
                }
                foreach(PenView pv in _penViews) {
                    // This section is where we could "pull" work back to us and do it in a single thread to control context switching.
                    // As it is now, we will be rendering manyamany pens at the same time.
                    pv.Update(reason);
                }
                // Callouts are replayed at the remembered fraction and pad, not moved.
                UpdatePenCalloutsAtTime(reason);
            }
        }
        public void UpdatePenCalloutsAtTime(ChartRedrawReason reason) {
            ShowPenCallouts(_lastpcnt, _lastpad, reason);
        }
        public void ShowPenCallouts(Point location) {
            // Pixel x maps to the fraction as 1 - x / DisplayWidth; x = 200 on a width of 800
            // gives 0.75, with pad 0.
            double pcnt = 1 - location.X / DisplayWidth;
            this.ShowPenCallouts(pcnt, 0, ChartRedrawReason.ShowHistoricalData);
        }
        public long PercentXAxisToTick(double percentXAxis, double pad) {
            // Tick = StartTicks + DurationTicks * p - pad * (1 - p); StartTicks 1000,
            // DurationTicks 600, p 0.5 and pad 100 give 1000 + 300 - 50 = 1250. At p = 1 the pad
            // has no effect.
            return StartTicks + (long)((DurationTicks * percentXAxis) - pad * (1 - percentXAxis));
        }
        public void ShowPenCallouts() {
            ShowPenCallouts(_lastpcnt, _lastpad, ChartRedrawReason.ShowHistoricalData);
        }
        public override void ShowPenCallouts(double percentXAxis, double pad, ChartRedrawReason reason) {
            // Stores the fraction and pad so Update and the parameterless overload can replay
            // them.
            _lastpcnt = percentXAxis;
            _lastpad = pad;
            long tickAtTime = PercentXAxisToTick(percentXAxis, pad);
            foreach (PenView penView in _penViews) {
                penView.ShowPenCallout(tickAtTime, reason);
            }
            #region DisplayTimes For Selection Line
            // The time label is built only while the selection line is being dragged.
            if (_panScrollbar) {
                DateTime d;
                string timeDisplayValue;
                d = new DateTime(tickAtTime);
                timeDisplayValue = XLegendTimeFormat(d,
                    ChartView.TimeDisplayFormat, this.DisplayMillisecondsRequired);
                // The label is measured so it can be centred on the tick's x position, with its
                // top at MaxYDisplayValue.
                double w = UIUtility.CalcWidth(timeDisplayValue
                    , trendControl.PenContainer, dpco.FontSize, dpco.FontFamily);
                Point p = new Point(
                    GetXValue(tickAtTime) - w / 2,
                    MaxYDisplayValue);
                // When GetXValue gives NaN the label keeps its old text and position.
                if (!Double.IsNaN(p.X)) {
                    if (this.DisplayDayMonYearRequired) {
                        // The date goes on a second line, added after the width was measured, so
                        // centring uses the time text alone.
                        timeDisplayValue = timeDisplayValue + '\n' + d.ToShortDateString();
                    }
                    dpco.UpdateText(timeDisplayValue, p, ChartView.MajorGridlineBrush, trendControl);
                }
            }
            // Visibility follows _panScrollbar, so EndPan, which clears the flag and then calls
            // ShowPenCallouts, hides the label.
            dpco.Visible = _panScrollbar ? Visibility.Visible : Visibility.Collapsed;
            #endregion
        }
        /// <summary>
        /// Percent (1= 100%) Full screen is percent of the screen width
        /// </summary>
        /// <param name="percentFullScreen"></param>
        public void MoveToLastDataPoint(double percentFullScreen, DataPoint lastDataPoint) {
            // Acts only when no move is being handled, the view manager is Active, a last point
            // exists and pinning is on. Last point 10000, DurationTicks 600 and a fraction of 0.75
            // give 10000 - 150 = 9850; the start only moves forward.
            if (!_panning && viewManager.Status == RuntimeMachineStatus.Active && lastDataPoint != null && this.PintoLastDataPoint) {
                long NewStart = lastDataPoint.Time.Ticks - (long)(((1 - percentFullScreen) * this.DurationTicks));
                if (StartTicks < NewStart) {
                    StartTicks = NewStart;
                }
            }
        }
        /// <summary>
        /// The back buffer starts one duration before StartTicks and lasts three durations;
        /// StartTicks 1000 and DurationTicks 100 give 900 to 1200.
        /// </summary>
        public double StartDisplayBackBufferTicks {
            get {
                return StartTicks - DurationTicks;
            }
        }
        public double DisplayBackBufferDuration {
            get {
                return DurationTicks * 3;
            }
        }
        public double EndDisplayBackBufferTicks {
            get {
                return StartDisplayBackBufferTicks + DisplayBackBufferDuration;
            }
        }
        /// <summary>
        /// Both ends are inclusive, and dp must not be null.
        /// </summary>
        public bool IsDataPointInDisplayBackBuffer(DataPoint dp) {
            DateTime dt = dp.Time;
            if (dt.Ticks >= this.StartDisplayBackBufferTicks && dp.Time.Ticks <= this.EndDisplayBackBufferTicks) {
                return true;
            }
            return false;
        }
        public override void SetDurationAndStart(long startTicks, long durationTicks) {
            base.SetDurationAndStart(startTicks, durationTicks);
        }
        public override double GetXValue(double ticks) {
            return base.GetXValue(ticks);
        }
        private void InitializePanOperation() {

            // The canvas and the selection line's LayoutRoot share one handler, which tells them
            // apart by sender.
            trendControl.ChartCanvas.MouseLeftButtonDown += this.ChartPanelView_MouseLeftButtonDown;
            _selectionLine.LayoutRoot.MouseLeftButtonDown += this.ChartPanelView_MouseLeftButtonDown;
        }
        public void SetDirtyOneTime() {
            // Update clears Dirty, so this gives exactly one repaint on the next Update.
            this.Dirty = true;
        }

        /// <summary>
        /// Works like Update but skips the Dirty check and does not refresh the pen callouts.
        /// </summary>
        public void UpdateForHistorical(ChartRedrawReason reason) {
            switch (reason) {
                case ChartRedrawReason.SkinChange:
                case ChartRedrawReason.ViewStateChange:
                case ChartRedrawReason.ViewManagerUpdate:
                    this.Resize(RedrawHint.ChangeSize);
                    break;
                default:
                    this.Resize(RedrawHint.ChangeSize);
                    break;
            }
            foreach (PenView pv in _penViews) {
                // This section is where we could "pull" work back to us and do it in a single thread to control context switching.
                // As it is now, we will be rendering manyamany pens at the same time.
                pv.Update(reason);
            }
        }
        /// <summary>
        /// Only the value-bar double-click in the mouse-down handler changes this flag.
        /// </summary>
        public bool DataPointCalloutStyle {
            get { return _dataPointCalloutStyle; }
            set { _dataPointCalloutStyle= value; }
        }
        /// <summary>
        /// A press on the canvas pauses the view manager, then either handles a double-click or
        /// starts a drag; presses on the selection line only mark a line drag and set the cursor.
        /// </summary>
        private void ChartPanelView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            try {
                if (sender == trendControl.ChartCanvas) {
                    viewManager.Pause();
                    try {
                        bool isDoubleClick = MouseButtonHelper.IsDoubleClick(sender, e);
                        if (isDoubleClick) {
                            // Both areas are tested, and a double-click can open the configuration
                            // and toggle the callout style together; it then deselects and returns
                            // without starting a drag.
                            Thickness rangeForXAxis = CalculateDoubleClickRangeForXAxis();
                            bool edittingXAxisRange = MouseButtonHelper.IsClickInRange(rangeForXAxis, e);

                            Thickness rangeForValueBar = CalculateDoubleClickRangeForValueBar();
                            bool edittingValueBarRange = MouseButtonHelper.IsClickInRange(rangeForValueBar, e);

                            if (edittingXAxisRange) {
                                viewManager.RangeSliderView.ShowTrendConfiguration();
                            }
                            if (edittingValueBarRange) {
                                // Toggles the callout style and redraws the callouts at the
                                // selection line's current x.
                                _dataPointCalloutStyle = !_dataPointCalloutStyle;
                                Point p = new Point();
                                p.X = _selectionLine.Left;
                                ShowPenCallouts(p);
                            }
                            Selected = false;
                            _mouseDown = false;

                            return;
                        }
                    } catch (Exception ex) {
                        Diag.LogException("CPV MouseDown ", ex);
                    }
                    // A single press selects the panel, which lays the border overlay over the
                    // canvas, and records where the drag starts.
                    Selected = true;
                    _mouseDown = true;
                    trendControl.ChartCanvas.Cursor = Cursors.SizeWE;
                    _startPan = e.GetPosition(trendControl.ChartCanvas);
                    List<UIElement> elementsInHitTest = new List<UIElement>();
                    // Each hit's parent chain is walked up to, but not including, the canvas and
                    // gathered without duplicates, so a hit on any part of the selection line
                    // finds the line itself.
                    VisualTreeHelper.HitTest(trendControl.ChartCanvas, null, result => {
                        for (DependencyObject hit = result.VisualHit; hit != null && hit != trendControl.ChartCanvas; hit = VisualTreeHelper.GetParent(hit))
                            if (hit is UIElement && !elementsInHitTest.Contains((UIElement)hit))
                                elementsInHitTest.Add((UIElement)hit);
                        return HitTestResultBehavior.Continue;
                    }, new PointHitTestParameters(_startPan));
                    foreach (UIElement element in elementsInHitTest) {
                        if (element == _selectionLine) {
                            this._panScrollbar = true;
                        }
                    }
                    // A press off the selection line pans the window and shows the hand cursor.
                    if (!_panScrollbar) {
                        trendControl.ChartCanvas.Cursor = Cursors.Hand;
                    }
                } else if (sender == _selectionLine) {
                    trendControl.ChartCanvas.Cursor = Cursors.SizeWE;
                    _panScrollbar = true;
                } else if (sender == _selectionLine.LayoutRoot) {
                    trendControl.ChartCanvas.Cursor = Cursors.SizeWE;
                    _panScrollbar = true;
                }
            } catch(Exception ex) {
                Diag.LogException("CPV MouseDown ", ex);
            }
        }
        /// <summary>
        /// Uses Thickness as a rectangle in root-visual coordinates: left and top from the origin
        /// of the FirstXLineSP panel, right from the right edge of LastXLineSP, bottom from the
        /// bottom of FirstXLineSP. If either panel is missing the transform call throws.
        /// </summary>
        private Thickness CalculateDoubleClickRangeForXAxis() {
            StackPanel firstStackPanel = trendControl.ChartGlyphs.Children.OfType<StackPanel>().FirstOrDefault(sp => sp.Name == "FirstXLineSP");
            StackPanel lastStackPanel = trendControl.ChartGlyphs.Children.OfType<StackPanel>().FirstOrDefault(sp => sp.Name == "LastXLineSP");
            GeneralTransform transform = firstStackPanel.TransformToVisual(Application.Current.RootVisual);
            Point point = transform.Transform(new Point(0, 0));
            double firstYPosition = point.Y;
            double firstXPosition = point.X;

            transform = lastStackPanel.TransformToVisual(Application.Current.RootVisual);
            point = transform.Transform(new Point(0, 0));
            double lastYPosition = point.Y;
            double lastXPosition = point.X;

            // Layout is refreshed before ActualWidth and ActualHeight are read.
            firstStackPanel.UpdateLayout();
            lastStackPanel.UpdateLayout();

            double left = firstXPosition;
            double top = firstYPosition;
            double right = lastXPosition + lastStackPanel.ActualWidth;
            double bottom = firstYPosition + firstStackPanel.ActualHeight;

            return new Thickness(left, top, right, bottom);
        }
        /// <summary>
        /// Covers the area from the canvas origin down to the top of the LastXLineSP panel and
        /// across to that panel's right edge, in root-visual coordinates; the FirstXLineSP lookup
        /// is not used.
        /// </summary>
        private Thickness CalculateDoubleClickRangeForValueBar() {
            Canvas canvas = trendControl.ChartCanvas;
            StackPanel firstStackPanel = trendControl.ChartGlyphs.Children.OfType<StackPanel>().FirstOrDefault(sp => sp.Name == "FirstXLineSP");
            StackPanel lastStackPanel = trendControl.ChartGlyphs.Children.OfType<StackPanel>().FirstOrDefault(sp => sp.Name == "LastXLineSP");
            GeneralTransform transform = canvas.TransformToVisual(Application.Current.RootVisual);
            Point point = transform.Transform(new Point(0, 0));
            double firstYPosition = point.Y;
            double firstXPosition = point.X;

            transform = lastStackPanel.TransformToVisual(Application.Current.RootVisual);
            point = transform.Transform(new Point(0, 0));
            double lastYPosition = point.Y;
            double lastXPosition = point.X;

            // Layout is refreshed before the last panel's ActualWidth is read.
            canvas.UpdateLayout();
            lastStackPanel.UpdateLayout();

            double left = firstXPosition;
            double top = firstYPosition;
            double right = lastXPosition + lastStackPanel.ActualWidth;
            double bottom = lastYPosition;

            return new Thickness(left, top, right, bottom);
        }
        /// <summary>
        /// Each call adds a new half-opaque callout to the pen container, placed 5 in from the left
        /// and a line height plus 5 above MaxYDisplayValue.
        /// </summary>
        private void ShowStatus(string text) {

            DataPointCallout d = new DataPointCallout();
            d.PenValue.Foreground = viewManager.LegendBrush;
            d.IsHitTestVisible = false;
            d.Opacity = 0.5;
            trendControl.PenContainer.Children.Add(d);
            double ht = UIUtility.CalcHeight(text, trendControl.PenContainer, d.FontSize, d.FontFamily);
            d.ShowTextForTime(text, new Point(this.MinXDisplayValue + 5, this.MaxYDisplayValue - ht - 5), new SolidColorBrush(Colors.Black), this.trendControl, 2);
        }
        /// <summary>
        /// When selected, replaces the border with one sized to the canvas width and this panel's
        /// height share, at z-index 100000, and adds two collapsed triangle indicators. When
        /// deselected, removes the border and both indicators, but only if the border is on the
        /// canvas.
        /// </summary>
        private void UpdateSelectedUI() {
            try {
                if (_selected) {
                    if (selectedBorder != null && trendControl.ChartCanvas.Children.Contains(selectedBorder)) {
                        trendControl.ChartCanvas.Children.Remove(selectedBorder);
                    }
                    selectedBorder = new Border {
                        Width = trendControl.ChartCanvas.Width,
                        Height = (trendControl.DisplayHeight * HeightPercent / 100),
                        CornerRadius = new CornerRadius(5),
                        BorderBrush = ChartView.GridlineColor,
                        Background = new SolidColorBrush(Colors.Transparent),
                        BorderThickness = new Thickness(2),
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Left,
                        VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
                        Opacity = .5
                    };
                    Canvas.SetZIndex(selectedBorder, 100000);

                    // The border sits over the canvas, so these handlers receive the moves and
                    // release that drive a pan.
                    selectedBorder.MouseMove += new MouseEventHandler(selectedBorder_MouseMove);
                    selectedBorder.MouseLeave += new MouseEventHandler(selectedBorder_MouseLeave);
                    selectedBorder.MouseLeftButtonUp += new MouseButtonEventHandler(selectedBorder_MouseLeftButtonUp);
                    selectedBorder.MouseLeftButtonDown += new MouseButtonEventHandler(selectedBorder_MouseLeftButtonDown);
                    selectedBorder.LostMouseCapture += new MouseEventHandler(selectedBorder_LostMouseCapture);
                    trendControl.ChartCanvas.Children.Add(selectedBorder);

                    //Left indicator
                    leftIndicator = new Path
                    {
                        Visibility = System.Windows.Visibility.Collapsed,
                        Opacity = .3,
                        VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Left
                    };
                    UIUtility.InitializeHorizontalTriangle(leftIndicator, null, ChartView.GridlineColor, ChartView.GridlineColor,
                        trendControl.ChartCanvas.Width / 10, trendControl.ChartCanvas.Height / 2, 1, true);
                    //Right indicator
                    rightIndicator = new Path
                    {
                        Visibility = System.Windows.Visibility.Collapsed,
                        Opacity = .3,
                        VerticalAlignment = System.Windows.VerticalAlignment.Stretch,
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Right
                    };

                    trendControl.ChartCanvas.Children.Add(leftIndicator);
                    UIUtility.InitializeHorizontalTriangle(rightIndicator, null, ChartView.GridlineColor, ChartView.GridlineColor,
                        trendControl.ChartCanvas.Width / 10, trendControl.ChartCanvas.Height / 2, 1, false);
                    rightIndicator.Visibility = System.Windows.Visibility.Collapsed;
                    trendControl.ChartCanvas.Children.Add(rightIndicator);
                } else {
                    if (trendControl.ChartCanvas.Children.Contains(selectedBorder)) {
                        trendControl.ChartCanvas.Children.Remove(selectedBorder);
                        trendControl.ChartCanvas.Children.Remove(leftIndicator);
                        trendControl.ChartCanvas.Children.Remove(rightIndicator);
                    }
                }
            } catch (Exception ex) {
                Diag.LogException("CPV Update Selected UI ", ex);
            }
        }
        /// <summary>
        /// This event is a side-effect from using the mouse Down Capture event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void selectedBorder_LostMouseCapture(object sender, MouseEventArgs e) {
        }
        /// <summary>
        /// Starts a pan like a canvas press but without hit testing, so _panScrollbar keeps
        /// whatever value it had.
        /// </summary>
        private void selectedBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            trendControl.ChartCanvas.Cursor = Cursors.Hand;
            viewManager.Pause();
            Selected = true;
            _mouseDown = true;
            _startPan = e.GetPosition(trendControl.ChartCanvas);
        }
        private void selectedBorder_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            this.DoButtonUp();
        }
        /// <summary>
        /// Overlaps with EndPan, which repeats these steps and also releases capture and hides the
        /// time label.
        /// </summary>
        private void DoButtonUp() {
            Selected = false;
            _mouseDown = false;
            trendControl.ChartCanvas.Cursor = Cursors.Arrow;
            EndPan();
        }
        private void EndPan() {
            this.Selected = false;
            _mouseDown = false;
            trendControl.ChartCanvas.Cursor = Cursors.Arrow;
            this.ReleaseMouseCapture();
            // Reset so the next drag captures the mouse again on its first move.
            _mouseCaptured = false;
            _panScrollbar = false;
            // Runs after _panScrollbar is cleared, so the time label is hidden.
            ShowPenCallouts();
        }
        private void selectedBorder_MouseLeave(object sender, MouseEventArgs e) {
            // Leaving the border ends the drag the same way as releasing the button.
            EndPan();
        }
        /// <summary>
        /// True once the border has captured the mouse in the current drag.
        /// </summary>
        private bool _mouseCaptured;
        /// <summary>
        /// Acts only while the button is down; the first move captures the mouse on the border so
        /// later moves keep arriving.
        /// </summary>
        private void selectedBorder_MouseMove(object sender, MouseEventArgs e) {
            try {
                if (_mouseDown) {
                    if (!_mouseCaptured) {
                        _mouseCaptured = true;
                        selectedBorder.CaptureMouse();
                    }
                    _panning = true;
                    _endPan = e.GetPosition(trendControl.ChartCanvas);
                    long oldStartTime = this.StartTicks;
                    double diffPan = _startPan.X - _endPan.X;
                    if (_panScrollbar) {
                        // A line drag moves the line to the pointer and recomputes the callouts
                        // from that x.
                        _selectionLine.Left = _endPan.X;
                        ShowPenCallouts(_endPan);
                    } else {
                        // A window drag shifts StartTicks by |DurationTicks| * (startX - endX) /
                        // DisplayWidth; DurationTicks 600, width 800 and an 80-pixel drag to the
                        // right move the start back by 60. Dirty makes the next Update repaint.
                        StartTicks = oldStartTime + (long)(Math.Abs(this.DurationTicks) * diffPan / this.DisplayWidth);
                        this.Dirty = true;
                    }
                    _startPan = e.GetPosition(trendControl.ChartCanvas);
                    _panning = false;
                }
            } catch(Exception ex) {
                Diag.LogException("CPV Mouse Move ", ex);
            }
        }
    }
}
