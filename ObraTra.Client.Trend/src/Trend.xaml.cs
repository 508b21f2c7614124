/*
 * A trend chart control that sizes a chart area inside optional chrome, arranges chart panels, and
 * switches between normal, minimized, maximized and full-screen views. Loading happens in two
 * stages. OnLoaded normalizes panel heights and initializes each panel, and then starts a one-shot
 * delay timer. That timer creates the view and data managers, and StartTrend wires them to a
 * request manager and starts the panel-scroll timer. A requested view state is only stored until
 * the view manager first reports Idle, and is applied then. Chrome changes, view-state changes,
 * zoom and left/right navigation are reported to listeners through TrendControlStatusChangeEvent;
 * zoom and navigation are not applied here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using ObraTra.Client;
using ObraTra.Client.API;
using ObraTra.Client.Trend;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Trend
{
    public partial class Trend : UserControl, ITrendControl, IDisposable
    {
        #region Private Members

        /// <summary>
        /// Chart panels in display order. OnLoaded gives each panel its index from this order, and
        /// ShowNextPanelMode treats non-mode values as indexes into this list.
        /// </summary>
        private List<PanelBase> _chartPanels = new List<PanelBase>();
        private List<Server> _servers = new List<Server>();
        /// <summary>
        /// Amount taken off a requested width in the Width setter, only when the result stays above
        /// 100. For example, 500 becomes 492, but 105 stays 105 because 97 is not above 100.
        /// </summary>
        private double _widthHack = 8;
        /// <summary>
        /// The width exactly as last requested, before the _widthHack reduction. ChromeWidthDelta
        /// re-runs the Width setter with it, and maximize and minimize save it so ShowNormal can
        /// restore it.
        /// </summary>
        private double _requestedWidth;
        private NumberFormat _valueDisplayFormat = NumberFormat.Decimal;
        private int _decimalPlaces = 2;
        private PlotScrollMode _plotScrollMode = PlotScrollMode.FullScreen;
        private DataPointConnection _dataPointConnection = DataPointConnection.ConnectedPoints;
        private TimeFormat _timeDisplayFormat = TimeFormat.TwelveHourAMPM;

        private TrendManagementInfo _trendManagemetnInfo = new TrendManagementInfo();
        private PenManagementInfo _penManagementInfo = new PenManagementInfo();
        private ChartViewInfo _chartViewInfo = new ChartViewInfo();

        /// <summary>
        /// Backing field for the private viewState property. Assigning through that property, not
        /// this field, is what raises the status event.
        /// </summary>
        private ControlViewState _viewState = ControlViewState.Normal;

        /// <summary>
        /// Becomes true on the first Idle state reported by the view manager. Until then, ViewState
        /// only stores the requested state, and chrome changes skip Resize and the status event.
        /// </summary>
        private bool isLoaded;
        private IViewManager _viewManager;
        private IDataManager _dataManager;
        /// <summary>
        /// Makes OnLoaded do its work only once; a second Loaded event only logs an error.
        /// </summary>
        private bool _initialization_attempted;


        #endregion

        #region Public Members

        /// <summary>
        /// Must be filled before the control loads, because OnLoaded reads the list then and hands
        /// it to the view manager.
        /// </summary>
        public List<PanelBase> Panels
        {
            get { return _chartPanels; }
            set { _chartPanels = value; }
        }

        /// <summary>
        /// Pen elements are hosted in the _penButtons panel from the XAML.
        /// </summary>
        public void AddPen(UIElement penUIElement)
        {
            _penButtons.Children.Add(penUIElement);
        }

        public void RemovePen(UIElement penUIElement)
        {
            _penButtons.Children.Remove(penUIElement);
        }

        /// <summary>
        /// Built from the chart canvas's attached Left and Top and its Width and Height. The
        /// ChromeLeftDelta, ChromeTopDelta, Width and Height setters keep these up to date.
        /// </summary>
        public Rect ChartPosition
        {
            get
            {
                Rect chart;
                chart = new Rect((double)_chartCanvas.GetValue(Canvas.LeftProperty), (double)_chartCanvas.GetValue(Canvas.TopProperty), _chartCanvas.Width, _chartCanvas.Height);
                return chart;
            }
        }

        public Canvas ChartCanvas
        {
            get
            {
                return _chartCanvas;
            }
        }

        public Canvas ChartGlyphs
        {
            get
            {
                return _chartGlyphs;
            }
        }

        public Canvas LayoutRoot
        {
            get
            {
                return _layoutRoot;
            }
        }

        public Canvas PenContainer
        {
            get
            {
                return _penContainer;
            }
        }

        /// <summary>
        /// Returns the control itself so callers can reach it through the interface.
        /// </summary>
        public UserControl Control
        {
            get { return this; }
        }

        /// <summary>
        /// Returns this control, not its visual parent.
        /// </summary>
        public FrameworkElement Parent
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Height and Width go through this class's own setters, so the chart, border and
        /// rectangles are sized from the chrome deltas. It must run after InitializeComponent
        /// because the named parts must exist. With the default width delta of 100, a width of 100
        /// gives a chart width of 0, and a height of 100 gives a chart height of 50.
        /// </summary>
        private void InitializeDependencyProperties()
        {
            LegendOpacity = 1.0;
            Height = 100;
            Width = 100;
        }

        /// <summary>
        /// Change callback for GridlineBrush; it only writes a status log line with the new value.
        /// </summary>
        private static void OnTrendUIPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Diag.LogStatus("Trend UI prop update" + e.NewValue.ToString());
        }

        /// <summary>
        /// Follows MainBorder, which ShowUIChrome shows or collapses.
        /// </summary>
        public Visibility ChromeVisibility
        {
            get { return MainBorder.Visibility; }
        }

        public List<Server> Servers
        {
            get { return _servers; }
            set { _servers = value; }
        }

        public Brush GridlineBrush
        {
            get { return (Brush)GetValue(GridlineBrushProperty); }
            set { SetValue(GridlineBrushProperty, value); }
        }


        public double LegendOpacity
        {
            get { return (double)GetValue(LegendOpacityProperty); }
            set { SetValue(LegendOpacityProperty, value); }
        }

        /// <summary>
        /// The setter pushes the brush to the border and rectangles before storing it. Storing
        /// raises OnStrokePropertyChanged, which calls this setter again with the same brush.
        /// Setting the same value again raises no further change, so this round trip happens only
        /// once.
        /// </summary>
        public Brush Stroke
        {
            get { return (Brush)GetValue(StrokeProperty); }
            set
            {
                MainRect.Stroke = value;
                _chart.Stroke = value;
                MainBorder.BorderBrush = value;
                SetValue(StrokeProperty, value);
            }
        }

        /// <summary>
        /// Sends brushes set through the dependency property (for example from XAML) into the
        /// Stroke setter so the named parts follow. Null values and non-brush values are ignored.
        /// </summary>
        public static void OnStrokePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArguments)
        {
            Trend trend = dependencyObject as Trend;
            Brush Stroke = eventArguments.NewValue as Brush;
            if (trend != null && Stroke != null)
            {
                trend.Stroke = Stroke;
            }
        }
        /// <summary>
        /// One brush colours both the title and the date/time title.
        /// </summary>
        public Brush LegendBrush
        {
            get { return (Brush)GetValue(LegendBrushProperty); }
            set
            {
                dateTimeTitle.Foreground = title.Foreground = value;               
                SetValue(LegendBrushProperty, value);
            }
        }

        public static void OnLegendBrushPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArguments)
        {
            if ((dependencyObject is Trend) && (eventArguments.NewValue is Brush))
            {
                ((Trend)dependencyObject).LegendBrush = (Brush)eventArguments.NewValue;
            }
        }

        /// <summary>
        /// Shows or hides the chrome before storing the value, so the change callback that
        /// re-enters this setter finds the layout already switched.
        /// </summary>
        public bool UIChromeVisible
        {
            get { return (bool)GetValue(UIChromeVisibleProperty); }
            set
            {
                ShowUIChrome(value);
                SetValue(UIChromeVisibleProperty, value);
            }
        }

        public static void OnUIChromeVisiblePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArguments)
        {
            Trend trend = dependencyObject as Trend;
            if ((trend != null) && (eventArguments.NewValue is bool))
            {
                trend.UIChromeVisible = (bool)eventArguments.NewValue;
            }
        }

        public string ConfigSource
        {
            get { return _configSource; }
            set { _configSource = value; }
        }

        private string _configSource;

        /// <summary>
        /// Before loading finishes, the value is only stored and applied later, when loading
        /// finishes. After loading, it switches the view right away.
        /// </summary>
        public ControlViewState ViewState
        {
            // Returns the applied state. Before loading finishes, this can differ from the value
            // stored in ViewStateProperty.
            get { return viewState; }
            set
            {
                if (isLoaded)
                {
                    // Each of the Scaled states passes true, so the control is enlarged with a
                    // scale transform; the other states resize the control itself.
                    switch (value)
                    {
                        case ControlViewState.Normal:
                            ShowNormal();
                            break;
                        case ControlViewState.Minimized:
                            ShowMinimized();
                            break;
                        case ControlViewState.MaximizedScaled:
                            ShowMaximized(true);
                            break;
                        case ControlViewState.Maximized:
                            ShowMaximized(false);
                            break;
                        case ControlViewState.FullscreenScaled:
                            ShowFullscreen(true);
                            break;
                        case ControlViewState.Fullscreen:
                            ShowFullscreen(false);
                            break;
                    }
                }
                else
                {
                    // Kept here until the first Idle, when ivm_ServerStateChange applies it.
                    preloadedViewState = value;
                }
                // Storing the value raises OnViewStatePropertyChanged, which re-enters this
                // setter. The view methods return early when the state already matches.
                SetValue(ViewStateProperty, value);
            }
        }

        /// <summary>
        /// The view state to apply once the view manager first reports Idle.
        /// </summary>
        private ControlViewState preloadedViewState = ControlViewState.Normal;

        public static void OnViewStatePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArguments)
        {
            Trend trend = dependencyObject as Trend;
            if (trend != null)
            {
                trend.ViewState = (ControlViewState)eventArguments.NewValue;
            }
        }

        /// <summary>
        /// Both the chrome rectangle and the no-chrome rectangle get the fill, so the background
        /// shows whether the chrome is on or off.
        /// </summary>
        public Brush Fill
        {
            get { return (Brush)GetValue(FillProperty); }
            set
            {
                MainRect.Fill = value;
                NoChromeMainRect.Fill = value;
                SetValue(FillProperty, value);
            }
        }

        /// <summary>
        /// A plain property, not a dependency property, that fills the chart shape directly.
        /// </summary>
        public Brush ChartFill
        {
            get { return _chartFill; }
            set
            {
                _chartFill = value;
                _chart.Fill = this._chartFill;
            }
        }

        private Brush _chartFill;

        public static void OnFillPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArguments)
        {
            Trend trend = dependencyObject as Trend;
            Brush Fill = eventArguments.NewValue as Brush;
            if (trend != null && Fill != null)
            {
                trend.Fill = Fill;
            }
        }
        public bool ShowDateInTitle
        {
            get
            {
                return _showDateInTitle;
            }
            set
            {
                _showDateInTitle = value;
            }
        }
        private bool _showDateInTitle;
        /// <summary>
        /// Flags read by the scroll timer on every tick; changing them takes effect at the next
        /// tick.
        /// </summary>
        public ScrollPanelMode ScrollPanels
        {
            get { return (ScrollPanelMode)GetValue(ScrollPanelsProperty); }
            set { SetValue(ScrollPanelsProperty, value); }
        }

        /// <summary>
        /// Runs on each scroll-timer tick and does nothing while the application is closing.
        /// Automatic alone, or any combination that includes the Automatic bit, moves the view
        /// manager to the next layout. None and combinations without Automatic leave the layout
        /// unchanged.
        /// </summary>
        private void _scrollPanelTimer_Tick(object sender, EventArgs e)
        {
            if (!FTApplication.Closing)
            {
                switch (ScrollPanels)
                {
                    case ScrollPanelMode.None:
                        break;
                    case ScrollPanelMode.Automatic:
                        if (_viewManager != null)
                            _viewManager.PanelLayoutMode = (PanelLayoutMode)ShowNextPanelMode((int)_viewManager.PanelLayoutMode, ScrollPanels);
                        break;
                    default:
                        if ((ScrollPanels & ScrollPanelMode.Automatic) != 0 && _viewManager != null)
                            _viewManager.PanelLayoutMode = (PanelLayoutMode)ShowNextPanelMode((int)_viewManager.PanelLayoutMode, ScrollPanels);
                        break;
                }
            }
        }

        /// <summary>
        /// Picks the next layout from the current one. Default moves to Summary if that bit is set,
        /// otherwise to Overlaid if that bit is set. Tiled moves to Overlaid if that bit is set.
        /// Overlaid returns to Default, and SinglePanel stays as it is. Any other value, including
        /// Default or Tiled without the needed bits, falls through to the panel scan below.
        /// </summary>
        private long ShowNextPanelMode(long panel, ScrollPanelMode mode)
        {
            switch ((PanelLayoutMode)panel)
            {
                case PanelLayoutMode.Default:
                    if ((mode & ScrollPanelMode.Summary) != 0)
                        return (int)PanelLayoutMode.Summary;
                    if ((mode & ScrollPanelMode.Overlay) != 0)
                        return (int)PanelLayoutMode.Overlaid;
                    break;
                case PanelLayoutMode.Tiled:
                    if ((mode & ScrollPanelMode.Overlay) != 0)
                        return (int)PanelLayoutMode.Overlaid;
                    break;
                case PanelLayoutMode.Overlaid:
                    return (int)PanelLayoutMode.Default;
                case PanelLayoutMode.SinglePanel:
                    return panel;
            }
            // Negative values start the scan before the first panel. The loop pre-increments, so
            // the current panel is never picked again.
            if (panel < 0)
                panel = -1;
            // Finds the next panel with a positive ScrollTime. With three panels whose ScrollTimes
            // are 0, 5 and 0, a current value of 0 returns 1.
            for (panel++; panel < Panels.Count; panel++)
                if (Panels[(int)panel].ScrollTime > 0)
                    break;
            // When no later panel scrolls, the scan wraps to the tiled layout. In the example
            // above, starting at 1, panel 2 has ScrollTime 0, the loop reaches 3, and Tiled is
            // returned.
            if (panel == Panels.Count)
                panel = (int)PanelLayoutMode.Tiled;
            return panel;
        }

        /// <summary>
        /// No immediate reaction; the scroll timer reads ScrollPanels on every tick.
        /// </summary>
        public static void OnScrollPanelsPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArguments)
        {
        }

        /// <summary>
        /// The getter returns the reduced outer width, not the requested one. Setting 500 reads
        /// back as 492, which is why _requestedWidth is kept separately.
        /// </summary>
        public double Width
        {
            get { return (double)GetValue(FrameworkElement.WidthProperty); }
            set
            {
                _requestedWidth = value;
                double outerWidth = value;
                if (outerWidth - _widthHack > 100)
                    outerWidth = outerWidth - _widthHack;
                LayoutRoot.Width = outerWidth;
                base.Width = _header.Width = MainBorder.Width = outerWidth;
                // The chrome rectangle is 30 wider than the outer width.
                MainRect.Width = outerWidth + 30;

                // The chart width is the outer width minus the chrome width delta, and a further
                // 20 is taken off when possible. With the chrome shown (delta 78), 492 gives 414,
                // minus 20 gives 394. Without chrome (delta 0), it gives 472.
                double chartWidth = outerWidth - chromeWidthDelta;
                if (chartWidth > 20)
                    chartWidth -= 20;
                _chart.Width = _chartCanvas.Width = NoChromeMainRect.Width = chartWidth;

                // Places ChartHeader flush with the right edge of the chart.
                ChartHeader.SetValue(Canvas.LeftProperty, (double)_chart.GetValue(Canvas.LeftProperty) + _chart.Width - ChartHeader.Width);

                // Stores the value on the framework's own width property, not on the
                // Trend-registered WidthProperty, so OnWidthPropertyChanged is not raised again
                // here.
                SetValue(FrameworkElement.WidthProperty, outerWidth);
            }
        }

        /// <summary>
        /// Handles widths set through the Trend-registered WidthProperty, for example from XAML, by
        /// running them through the sizing setter.
        /// </summary>
        public static void OnWidthPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArguments)
        {
            Trend trend = dependencyObject as Trend;
            if ((trend != null) && (eventArguments.NewValue is double))
            {
                trend.Width = (double)eventArguments.NewValue;
            }
        }

        /// <summary>
        /// The outer parts take the full height, and the chart takes the height minus the chrome
        /// height delta. For example, 300 gives a chart height of 250 with the chrome shown and 300
        /// without it.
        /// </summary>
        public double Height
        {
            get { return (double)GetValue(FrameworkElement.HeightProperty); }
            set
            {
                LayoutRoot.Height = value;
                base.Height = MainBorder.Height = MainRect.Height = value;

                _chart.Height = _chartCanvas.Height = NoChromeMainRect.Height = value - chromeHeightDelta;

                // As with Width, this stores on the framework's property, so
                // OnHeightPropertyChanged does not fire again.
                SetValue(FrameworkElement.HeightProperty, value);
            }
        }

        public static void OnHeightPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArguments)
        {
            Trend trend = dependencyObject as Trend;
            if ((trend != null) && (eventArguments.NewValue is double))
            {
                trend.Height = (double)eventArguments.NewValue;
            }
        }

        /// <summary>
        /// The number formatting options below are plain stored settings that the control does not
        /// read itself.
        /// </summary>
        public int DecimalPlaces
        {
            get { return _decimalPlaces; }
            set { _decimalPlaces = value; }
        }

        public NumberFormat ValueDisplayFormat
        {
            get { return _valueDisplayFormat; }
            set { _valueDisplayFormat = value; }
        }

        public string CustomValueDisplayFormat { get; set; }

        public PlotScrollMode PlotScrollMode
        {
            get { return _plotScrollMode; }
            set { _plotScrollMode = value; }
        }

        public DataPointConnection DataPointConnection
        {
            get { return _dataPointConnection; }
            set { _dataPointConnection = value; }
        }

        public TimeFormat TimeDisplayFormat
        {
            get { return _timeDisplayFormat; }
            set { _timeDisplayFormat = value; }
        }

        public string CustomTimeDisplayFormat { get; set; }
        public TrendManagementInfo TrendManagement
        {
            get { return _trendManagemetnInfo; }
            set { _trendManagemetnInfo = value; }
        }
        public PenManagementInfo PenManagement
        {
            get { return _penManagementInfo; }
            set { _penManagementInfo = value; }
        }
        public ChartViewInfo ChartView
        {
            get { return _chartViewInfo; }
            set { _chartViewInfo = value; }
        }

        /// <summary>
        /// Builds a new FontFamily from the given name; the getter returns that family's Source.
        /// </summary>
        public string TitleFont
        {
            get { return title.FontFamily.Source; }
            set { title.FontFamily = new System.Windows.Media.FontFamily(value); }
        }
        public double TitleFontSize
        {
            get { return title.FontSize; }
            set { title.FontSize = value; }
        }

        public bool DisplayMilliseconds { get; set; }
        public bool DisplaySelectionBar { get; set; }
        public bool DisplayDayMonYear { get; set; }

        /// <summary>
        /// Also sets the application ID to "Trend:" followed by the title.
        /// </summary>
        public string Title
        {
            get { return title.Text; }
            set
            {
                title.Text = value;
                FTApplication.ID = "Trend:" + value;
            }
        }

        /// <summary>
        /// Returns the sum of the HeightPercent values of the panels before the given index, in
        /// percent rather than pixels. With percents 30 and 70, TopOfPanel(1) is 30 and
        /// TopOfPanel(0) is 0.
        /// </summary>
        public double TopOfPanel(int index)
        {
            double top = 0;
            for (int i = 0; i < index; i++)
                top += Panels[i].HeightPercent;
            return top;
        }

        public int NumberOfPanels
        {
            get { return Panels.Count; }
        }

        /// <summary>
        /// Reads and writes only the chart shape, without the canvas and rectangles that the Width
        /// setter also updates.
        /// </summary>
        public double DisplayWidth
        {
            get
            {
                return _chart.Width;
            }
            set
            {
                _chart.Width = value;
            }
        }

        /// <summary>
        /// The getter reports the chart height plus 3; the setter writes the chart height as given.
        /// </summary>
        public double DisplayHeight
        {
            get
            {
                return _chart.Height + 3;
            }
            set
            {
                _chart.Height = value;
            }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Every assignment stores the state and raises a ViewState status event, which always
        /// reports the chrome as Visible. Exceptions thrown by listeners are logged and do not stop
        /// the view change.
        /// </summary>
        private ControlViewState viewState
        {
            get
            {
                return _viewState;
            }

            set
            {
                _viewState = value;
                try
                {
                    if (TrendControlStatusChangeEvent != null)
                    {
                        TrendControlStatusChangeInfo info = new TrendControlStatusChangeInfo();
                        info.ChangeType = TrendControlStatusChangeType.ViewState;
                        info.Actions = TrendControlStatusActions.ViewState;
                        info.ChromeVisibility = Visibility.Visible;
                        info.ViewState = _viewState;
                        TrendControlStatusChangeEvent(this, info);
                    }
                }
                catch (Exception e)
                {
                    Diag.LogException("Trend View state change ", e);
                }
            }
        }


        /// <summary>
        /// Chrome offsets and size reductions used by the setters below. OnLoaded replaces them
        /// through ShowUIChrome: with the chrome shown they become 40, 25, 50 and 78, and without
        /// it all become 0.
        /// </summary>
        double chromeTopDelta = 25;
        double chromeLeftDelta = 40;
        double chromeWidthDelta = 100;
        double chromeHeightDelta = 50;



        /// <summary>
        /// Moves the chart canvas and the no-chrome rectangle to the new left offset. It then
        /// realigns ChartHeader using the chart shape's own left, which this setter does not move.
        /// </summary>
        public double ChromeLeftDelta
        {
            get { return chromeLeftDelta; }
            set
            {
                chromeLeftDelta = value;
                _chartCanvas.SetValue(Canvas.LeftProperty, value);
                NoChromeMainRect.SetValue(Canvas.LeftProperty, value);
                ChartHeader.SetValue(Canvas.LeftProperty, (double)_chart.GetValue(Canvas.LeftProperty) + _chart.Width - ChartHeader.Width);
            }
        }
        /// <summary>
        /// Moves the chart canvas, the no-chrome rectangle and ChartHeader to the new top offset.
        /// </summary>
        public double ChromeTopDelta
        {
            get
            {
                return chromeTopDelta;
            }
            set
            {
                chromeTopDelta = value;
                _chartCanvas.SetValue(Canvas.TopProperty, value);
                NoChromeMainRect.SetValue(Canvas.TopProperty, value);
                ChartHeader.SetValue(Canvas.TopProperty, value);
            }
        }

        /// <summary>
        /// Reassigning Height re-runs its setter, so the chart height is recomputed with the new
        /// delta. The view manager is only asked to resize after loading.
        /// </summary>
        public double ChromeHeightDelta
        {
            get { return chromeHeightDelta; }
            set
            {
                chromeHeightDelta = value;
                Height = Height;
                if (isLoaded && _viewManager != null)
                    _viewManager.Resize();
            }
        }

        /// <summary>
        /// Re-runs the Width setter with the requested width rather than the getter's value, which
        /// would have the 8 taken off a second time. ChartHeader is then placed against the chrome
        /// rectangle's right edge.
        /// </summary>
        public double ChromeWidthDelta
        {
            get { return chromeWidthDelta; }
            set
            {
                chromeWidthDelta = value;
                Width = _requestedWidth;
                ChartHeader.SetValue(Canvas.LeftProperty, (double)MainRect.Width - ChartHeader.Width);
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Raised for view-state, chrome, zoom and navigation changes. Every raise in this class
        /// catches and logs exceptions from listeners.
        /// </summary>
        public event TrendDelegates.TrendControlStatusEventHandler TrendControlStatusChangeEvent;

        /// <summary>
        /// Milliseconds before the managers start after load. A negative value means the delay
        /// timer is never started, so the view and data managers are never created.
        /// </summary>
        private int _delayLoadTime = 5;
        private DispatcherTimer _delayLoadTimer = new DispatcherTimer();
        // Pages the panel layouts while ScrollPanels is Automatic; started with the trend.
        private DispatcherTimer _scrollPanelTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(PanelBase.DefaultAutoScrollTime) };

        /// <summary>
        /// InitializeComponent runs first so the named parts exist for the mouse wheel hookup and
        /// the sizing setters. Pause and resume stay disabled until the view manager reports Idle.
        /// When the application exits, historian requests are un-initialized.
        /// </summary>
        public Trend()
        {
            preloadedViewState = ControlViewState.Normal;
            InitializeComponent();
            InitializeMouseWheel();
            InitializeDependencyProperties();
            _pauseTrend.IsEnabled = false;
            _resumeTrend.IsEnabled = false;
            Application.Current.Exit += new ExitEventHandler(delegate(object sender, ExitEventArgs eventArguments)
                {
                    UnInitializeHistorianRequest();
                }
            );
        }

        /// <summary>
        /// Runs once on the first Loaded event. It lays out the panels from their height percents,
        /// initializes each panel in list order, and then schedules the delayed start of the
        /// managers.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!_initialization_attempted)
                {
                    _initialization_attempted = true;
                    UIChromeVisible = UIChromeVisible;

                    ShowUIChrome(UIChromeVisible);
                    LegendButtonsRight.Visibility = _chartButtons.Visibility = ControllButtons.Visibility = Visibility.Collapsed;
                    int index = 0;
                    double totalHeightPercent = 0;
                    foreach (PanelBase panel in Panels)
                    {
                        panel.trendControl = this;
                        totalHeightPercent += panel.HeightPercent;
                    }
                    // Percents that do not add up to 100 are logged and then rescaled below. For
                    // example, two panels at 20 and 20 become 50 and 50.
                    if (totalHeightPercent != 100)
                    {
                        Diag.LogError("Total of panel height percents " + totalHeightPercent.ToString(CultureInfo.InvariantCulture) + " for panels is not 100%");
                        // If total is 0, then assume coder just forgot to provide 
                        // percents then just make it equal distribution.
                        if (totalHeightPercent <= 0)
                        {
                            // No percentages were provided, so set to equal % per panel.
                            totalHeightPercent = 0;
                            // When no percents are given, each panel gets 100 / NumberOfPanels
                            // using integer division. Three panels get 33 each, for a total of 99,
                            // and the rescale below turns each into 33.33.
                            foreach (PanelBase panel in Panels)
                            {
                                panel.HeightPercent = 100 / NumberOfPanels;
                                totalHeightPercent += panel.HeightPercent;
                            }
                        }
                    }
                    // Rescales the percents so they add up to 100.
                    foreach (PanelBase panel in Panels)
                        panel.HeightPercent = panel.HeightPercent * 100 / totalHeightPercent;
                    double totalHeight = 0;
                    foreach (PanelBase panel in Panels)
                    {
                        // Converts each percent to pixels of the chart canvas height, clamped to
                        // the panel's MinHeight and MaxHeight.
                        panel.Height = panel.HeightPercent * _chartCanvas.Height / 100;
                        if (panel.Height > panel.MaxHeight)
                            panel.Height = panel.MaxHeight;
                        if (panel.Height < panel.MinHeight)
                            panel.Height = panel.MinHeight;
                        totalHeight += panel.Height;
                    }
                    // If clamping made the panels taller than the canvas, each panel over 50%
                    // absorbs the whole excess. For example, with a 250 canvas, 150 + 120 gives
                    // 270, so the 60% panel shrinks to 130. If no panel is over 50%, the excess
                    // stays.
                    if (totalHeight > _chartCanvas.Height)
                    {
                        foreach (PanelBase panel in Panels)
                            if (panel.HeightPercent > 50)
                                panel.Height -= totalHeight - _chartCanvas.Height;
                    }
                    foreach (PanelBase panel in Panels)
                    {
                        // Recomputes each percent from the actual pixel height, so 130 and 120 of
                        // 250 become 52 and 48.
                        panel.HeightPercent = panel.Height * 100 / _chartCanvas.Height;
                        panel.Initialize(this, index++);

                        bool isBlankPanel = false;
                        if (panel is BlankPanel)
                            isBlankPanel = true;
                        // The display duration comes from the last ChartPanel that is not a
                        // BlankPanel, because each match overwrites the one before.
                        if (panel is ChartPanel && !isBlankPanel)
                        {
                            ChartPanel cPanel = panel as ChartPanel;
                            m_InitDisplayDurationSeconds = cPanel.ChartView.DisplayDurationSeconds;
                        }
                    }
                    // Draws each panel's background with erase only, before any data arrives.
                    foreach (PanelBase panel in Panels)
                        panel.DrawBackground(RedrawHint.EraseOnly);
                    // Saves the canvas position and margin that ShowNormal puts back after
                    // maximize or minimize.
                    _top = (double)base.GetValue(Canvas.TopProperty);
                    _left = (double)base.GetValue(Canvas.LeftProperty);
                    _currentMarginThickness = base.Margin;
                    if (_delayLoadTime >= 0)
                    {
                        _delayLoadTimer.Interval = TimeSpan.FromMilliseconds(_delayLoadTime);
                        _delayLoadTimer.Tick += new EventHandler(delayLoadTimer_InitiateDelayLoad);
                        _delayLoadTimer.Start();
                    }
                }
                else
                {
                    Diag.LogError("Parent has attempted to initialize Trend more than once");
                }
            }
            catch (Exception exc)
            {
                Diag.LogException("Trend OnLoaded ", exc);
            }
        }

        public int DelayLoadTime
        {
            get { return _delayLoadTime; }
            set { _delayLoadTime = value; }
        }
        private double _top;
        private double _left;
        private Thickness _currentMarginThickness;

        /// <summary>
        /// Runs once: the timer is stopped first. It hooks the full-screen change, reports the
        /// current chrome and view state, stores the preloaded state again (it is applied later on
        /// Idle), creates the managers and starts the trend.
        /// </summary>
        private void delayLoadTimer_InitiateDelayLoad(object sender, EventArgs e)
        {
            try
            {
                _delayLoadTimer.Stop();
                Application.Current.Host.Content.FullScreenChanged += new EventHandler(Content_FullScreenChanged);
                try
                {
                    if (TrendControlStatusChangeEvent != null)
                    {
                        TrendControlStatusChangeInfo info = new TrendControlStatusChangeInfo();
                        info.ChangeType = TrendControlStatusChangeType.Skin;
                        info.Actions = TrendControlStatusActions.ChromeVisibility | TrendControlStatusActions.ViewState;
                        info.ChromeVisibility = UIChromeVisible ? Visibility.Visible : Visibility.Collapsed;
                        info.ViewState = viewState;
                        TrendControlStatusChangeEvent(this, info);
                    }
                }
                catch (Exception exc)
                {
                    Diag.LogException("Init delay load ui event ", exc);
                }

                // Delay-load does not fire kick off view state initialization for us
                ViewState = preloadedViewState;

                IViewManager viewManager = new ViewManager();
                if (viewManager != null)
                {
                    IViewManager _viewManager_temp = viewManager;
                    if (_viewManager_temp != null)
                    {
                        _viewManager = _viewManager_temp;
                        DataManager dataManager = new DataManager();
                        _dataManager = dataManager;
                        if (_dataManager != null)
                        {
                            StartTrend();
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Diag.LogException("Trend delay load init ", exc);
            }
        }
        /// <summary>
        /// Needs the view manager, which exists only after the delayed start.
        /// </summary>
        public void WriteLocalCache()
        {
            LocalCacheFileManage.WriteLocalCacheToFile(this, _viewManager.RangeSliderView);
        }
        /// <summary>
        /// Opens at most one cache-settings window, found again by its Name. UpdateLayout runs
        /// before positioning so the window's actual size is known for centring.
        /// </summary>
        private void OnLocalCacheSetting(object sender, RoutedEventArgs e)
        {
            Canvas layoutRoot = LayoutRoot;
            LocalCacheSetting tw = layoutRoot.Children.OfType<LocalCacheSetting>().FirstOrDefault(w => w.Name == "LocalCacheTimeoutWindow");
            if (tw == null)
            {
                LocalCacheSetting settingWindow = new LocalCacheSetting();
                settingWindow.IsHitTestVisible = true;
                settingWindow.Name = "LocalCacheTimeoutWindow";
                layoutRoot.Children.Add(settingWindow);
                settingWindow.UpdateLayout();
                settingWindow.Initialize(this, m_TrendLocalCacheData.Timeout);
                PositionPopupForLocalCache(settingWindow);
            }
        }

        private void OnSnapShot(object sender, RoutedEventArgs e)
        {
            if (_dataManager != null)
                _dataManager.CreateSnapShot();
        }
        /// <summary>
        /// Ends the trend when its display goes: its timers, the request manager (its poll and
        /// historian requests) and the view and data managers (with their subscriptions) stop.
        /// </summary>
        public void Dispose()
        {
            _delayLoadTimer.Stop();
            _scrollPanelTimer.Stop();
            if (m_RequestManager != null)
                m_RequestManager.Stop();
            if (_viewManager != null)
                _viewManager.Stop();
            if (_dataManager != null)
                _dataManager.Stop();
        }
        /// <summary>
        /// Called from the application Exit handler that is hooked in the constructor.
        /// </summary>
        private void UnInitializeHistorianRequest()
        {
            if (m_RequestManager != null)
                m_RequestManager.UnInitializeHistorianRequest();
        }
        /// <summary>
        /// Loads the cache file and applies it to the view only when it is not out of date. Any
        /// exception from applying it is caught and not logged.
        /// </summary>
        public void ProcessWithLocalCacheData()
        {
            m_TrendLocalCacheData = LocalCacheFileManage.LoadlocalCacheFile(this, _viewManager.RangeSliderView);
            if (!m_TrendLocalCacheData.IsLocalcacheOutOfDate)
            {
                try
                {
                    _viewManager.ViewUpdateForLocalCache(m_TrendLocalCacheData);
                }
                catch (Exception ex)
                { }
            }
        }
        /// <summary>
        /// Sets the cache timeout to 0 and writes it, and then restores the view manager's default
        /// view.
        /// </summary>
        public void RestoreDefault()
        {
            m_TrendLocalCacheData.Timeout = 0;
            WriteLocalCache();
            _viewManager.RestoreViewDefault();
        }
        /// <summary>
        /// Uses the request manager, so it is only called from StartTrend after that manager has
        /// been created.
        /// </summary>
        private void StartHistorianPoolRequest()
        {
            m_RequestManager.StartGetPollHistoricalData();
        }
        /// <summary>
        /// Centres the popup in the layout root. If the popup's top, measured in root-visual
        /// coordinates minus the banner height, would be above zero, top is set to 0. For example,
        /// a root at y 10 with a 40 banner and top 20 gives 10 - 40 + 20 = -10, so top becomes 0.
        /// The return value is the position that was set.
        /// </summary>
        private Point PositionPopupForLocalCache(UserControl popup)
        {
            double bannerHeight = CommonConstants.GetBannerHeight();
            double top = (LayoutRoot.ActualHeight - popup.ActualHeight) / 2;
            double left = (LayoutRoot.ActualWidth - popup.ActualWidth) / 2;
            GeneralTransform transform = LayoutRoot.TransformToVisual(Application.Current.RootVisual);
            if (transform.Transform(new Point(0, 0)).Y - bannerHeight + top < 0)
                top = 0;
            popup.SetValue(Canvas.TopProperty, top);
            popup.SetValue(Canvas.LeftProperty, left);
            return new Point(left, top);
        }
        /// <summary>
        /// The order matters. Servers are given to the data manager before the view initializes.
        /// The view manager is initialized before the data manager, which receives it. NewData is
        /// subscribed after the data manager starts. The request manager is built from both
        /// managers and then handed to the view. Any exception stops the remaining steps and is
        /// logged.
        /// </summary>
        private void StartTrend()
        {
            try
            {
                _dataManager.ServerStateChange += new TrendDelegates.RuntimeMachineStatusEventHandler(dm_ServerStateChange);
                _dataManager.Servers = _servers;
                if (_viewManager != null)
                {
                    _viewManager.ServerStateChange += new TrendDelegates.RuntimeMachineStatusEventHandler(ivm_ServerStateChange);
                    _viewManager.Initialize(this, _dataManager, null, Panels);
                    Diag.LogStatus("Chart View initialized");

                    _dataManager.Initialize("", _viewManager);
                    
                    _dataManager.Start();
                    _dataManager.NewData += new TrendDelegates.DataPointUpdateEventHandler(dm_NewData);
                    _viewManager.Start();
                    m_RequestManager = new RequestManager();
                    m_RequestManager.Initialize(_viewManager, _dataManager, this);
                    _viewManager.HisRequestManager = m_RequestManager;
                    // Without historical pens, the local cache menu entry is hidden.
                    if (!_viewManager.HasHistoricalDataPens)
                    {
                        Trend_ContextMenu_LocalCache.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    _scrollPanelTimer.Tick += _scrollPanelTimer_Tick;
                    _scrollPanelTimer.Start();
                    // DataServer is read only here, so changing it after the start has no effect
                    // on polling.
                    if (this.DataServer == 2)
                    {
                        StartHistorianPoolRequest();
                    }
                }
            }
            catch (Exception e)
            {
                Diag.LogException("Trend Start Trend ", e);
            }
        }

        /// <summary>
        /// On the first Idle, loading is marked complete and the stored view state is applied.
        /// Every Idle enables the chrome button and Pause and refreshes the title time. Paused and
        /// Active swap which of Pause and Resume is enabled.
        /// </summary>
        private void ivm_ServerStateChange(object source, RuntimeMachineStateChangeInfo info)
        {
            switch (info.NewState)
            {
                case RuntimeMachineStatus.Idle:
                    {
                        bool firstIdle = !isLoaded;
                        isLoaded = true;
                        if (firstIdle)
                            ViewState = preloadedViewState;
                        _ShowHideChromeBtn.Enabled = true;
                        _pauseTrend.IsEnabled = true;
                        _resumeTrend.IsEnabled = false;
                        UpdateDateTimeTitle();
                    }
                    break;
                case RuntimeMachineStatus.Paused:
                    _pauseTrend.IsEnabled = false;
                    _resumeTrend.IsEnabled = true;
                    break;
                case RuntimeMachineStatus.Active:
                    _pauseTrend.IsEnabled = true;
                    _resumeTrend.IsEnabled = false;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Uses the current culture's short date and short time, joined by ":".
        /// </summary>
        private void UpdateDateTimeTitle()
        {
            dateTimeTitle.Text = DateTime.Today.ToShortDateString() + ":" + DateTime.Now.ToShortTimeString();
        }

        /// <summary>
        /// Refreshes the title time on every new data point.
        /// </summary>
        private void dm_NewData(object source, DataPointInfoEventArgs e)
        {
            UpdateDateTimeTitle();
        }

        private void dm_ServerStateChange(object source, RuntimeMachineStateChangeInfo info)
        {
        }

        /// <summary>
        /// Remembers the last mouse position and turns wheel moves into zoom factors. The step is 1
        /// + 0.1 × |Delta|, so a Delta of 3 gives 1.3. A positive Delta zooms by 2 × 1.3 = 2.6, and
        /// a negative one by 0.5 × 1.3 = 0.65.
        /// </summary>
        private void InitializeMouseWheel()
        {
            base.MouseMove += (sender, e) => lastMousePos = e.GetPosition(this);
            MouseWheelHelper helper = new MouseWheelHelper(this);
            helper.Moved += (sender, e) =>
            {
                Focus();
                double step = 1.0 + 0.1 * Math.Abs(e.Delta);
                if (e.Delta > 0)
                    Zoom = 2 * step;
                else
                    Zoom = .5 * step;
            } ;
        }

        Point lastMousePos = new Point();

        /// <summary>
        /// Steps to the next layout with the Automatic, Summary and Overlay bits all allowed.
        /// </summary>
        private void ShowHideLegend(object sender, MouseButtonEventArgs e)
        {
            if (_viewManager != null)
                _viewManager.PanelLayoutMode = (PanelLayoutMode)ShowNextPanelMode((int)_viewManager.PanelLayoutMode, ScrollPanelMode.AutomaticAndSummaryAndOverlay);
        }

        private void ShowHideController(object sender, MouseButtonEventArgs e)
        {
        }

        private void ShowHideHeader(object sender, MouseButtonEventArgs e)
        {
            ShowUIChrome(true);
        }

        /// <summary>
        /// Showing or hiding the chrome swaps the border and chrome rectangle with the no-chrome
        /// rectangle and the chart buttons. It sets the four chrome deltas, whose setters
        /// reposition and resize the chart, and dims the titles to 0.3 when hidden. After loading
        /// it also resizes the view and raises a Skin event. The status event reports the
        /// pre-existing viewState; this method does not change it.
        /// </summary>
        private void ShowUIChrome(bool show)
        {
            try
            {
                if (show)
                {
                    MainBorder.Visibility = System.Windows.Visibility.Visible;
                    MainRect.Visibility = System.Windows.Visibility.Visible;
                    NoChromeMainRect.Visibility = System.Windows.Visibility.Collapsed;
                    _chartButtons.Visibility = System.Windows.Visibility.Collapsed;
                    title.Opacity = dateTimeTitle.Opacity = 1.0;
                    // Left and top go first, then height and width. The width delta is set last so
                    // its setter's ChartHeader placement is the one that stays.
                    ChromeLeftDelta = 40;
                    ChromeTopDelta = 25;
                    ChromeHeightDelta = 50;
                    ChromeWidthDelta = 78;
                    if (isLoaded)
                    {
                        if (_viewManager != null)
                            _viewManager.Resize();
                        try
                        {
                            if (TrendControlStatusChangeEvent != null)
                            {
                                TrendControlStatusChangeInfo info = new TrendControlStatusChangeInfo();
                                info.ChangeType = TrendControlStatusChangeType.Skin;
                                info.Actions = TrendControlStatusActions.ChromeVisibility | TrendControlStatusActions.ViewState;
                                info.ChromeVisibility = Visibility.Visible;
                                info.ViewState = viewState;
                                TrendControlStatusChangeEvent(this, info);
                            }
                        }
                        catch (Exception e)
                        {
                            Diag.LogException("Show UI chrome load ui event ", e);
                        }
                    }
                    LayoutRoot.UpdateLayout();
                }
                else
                {
                    MainBorder.Visibility = System.Windows.Visibility.Collapsed;
                    MainRect.Visibility = System.Windows.Visibility.Collapsed;
                    _chartButtons.Visibility = System.Windows.Visibility.Visible;
                    NoChromeMainRect.Visibility = System.Windows.Visibility.Visible;

                    title.Opacity = dateTimeTitle.Opacity = 0.3;
                    ChromeLeftDelta = 0;
                    ChromeTopDelta = 0;
                    ChromeHeightDelta = 0;
                    ChromeWidthDelta = 0;
                    if (isLoaded)
                    {
                        if (_viewManager != null)
                            _viewManager.Resize();
                        try
                        {
                            if (TrendControlStatusChangeEvent != null)
                            {
                                TrendControlStatusChangeInfo info = new TrendControlStatusChangeInfo();
                                info.ChangeType = TrendControlStatusChangeType.Skin;
                                info.Actions = TrendControlStatusActions.ChromeVisibility | TrendControlStatusActions.ViewState;
                                info.ChromeVisibility = Visibility.Collapsed;
                                info.ViewState = viewState;
                                TrendControlStatusChangeEvent(this, info);
                            }
                        }
                        catch (Exception ex)
                        {
                            Diag.LogException("Init delay load ui event ", ex);
                        }
                    }
                    LayoutRoot.UpdateLayout();
                }
            }
            catch (Exception exc)
            {
                Diag.LogException("Trend Show UI C ", exc);
            }
        }

        private void Button_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void HideChrome(object sender, MouseButtonEventArgs e)
        {
            ShowUIChrome(false);
        }

        private void ShowTemplateManager(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Up and Down send zoom factors of 2 and 0.5. Right and Left raise a navigate event that
        /// carries the key and direction. Events already marked handled are skipped.
        /// </summary>
        private void OnChartKeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Handled)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        Zoom = 2.0;
                        break;
                    case Key.Down:
                        Zoom = 0.5;
                        break;
                    case Key.Right:
                        try
                        {
                            if (TrendControlStatusChangeEvent != null)
                            {
                                TrendControlStatusChangeInfo info = new TrendControlStatusChangeInfo();
                                info.ChangeType = TrendControlStatusChangeType.Navigate;
                                info.Key = e.Key;
                                info.Actions = TrendControlStatusActions.NavigateTrend;
                                info.MoveDirection = TrendControlMoveDirections.Right;
                                TrendControlStatusChangeEvent(this, info);
                            }
                        }
                        catch (Exception exc)
                        {
                            Diag.LogException("Trend Move right ", exc);
                        }
                        break;
                    case Key.Left:
                        try
                        {
                            if (TrendControlStatusChangeEvent != null)
                            {
                                TrendControlStatusChangeInfo info = new TrendControlStatusChangeInfo();
                                info.ChangeType = TrendControlStatusChangeType.Navigate;
                                info.Key = e.Key;
                                info.Actions = TrendControlStatusActions.NavigateTrend;
                                info.MoveDirection = TrendControlMoveDirections.Left;
                                TrendControlStatusChangeEvent(this, info);
                            }
                        }
                        catch (Exception exc)
                        {
                            Diag.LogException("Trend left ", exc);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Whenever the host leaves full screen, the control returns to the normal view.
        /// </summary>
        void Content_FullScreenChanged(object sender, EventArgs e)
        {
            if (!Application.Current.Host.Content.IsFullScreen)
                ShowNormal();
        }

        /// <summary>
        /// A button showing "1" maximizes with scaling. Any other text restores the normal view.
        /// </summary>
        private void MinMaxBtnScaled(object sender, MouseButtonEventArgs e)
        {
            RABtn button = (RABtn)sender;
            if (button.Text == "1")
                ShowMaximized(true);
            else
                ShowNormal();
        }

        private void ShowQuickTips(object sender, MouseButtonEventArgs e)
        {
        }

        private void MoveToLast(object sender, MouseButtonEventArgs e)
        {
            if (_viewManager != null)
            {
                _viewManager.MoveToLastDataPoint();
            }
        }
        /// <summary>
        /// Only Pause is disabled here. Resume is enabled when the view manager reports Paused.
        /// </summary>
        private void Pause_trend(object sender, RoutedEventArgs e)
        {
            if (_viewManager != null)
            {
                _viewManager.Pause();
                _pauseTrend.IsEnabled = false;
            }
        }
        private void Resume_trend(object sender, RoutedEventArgs e)
        {
            if (_viewManager != null)
            {
                _viewManager.Resume();
                _resumeTrend.IsEnabled = false;
            }
        }
        /// <summary>
        /// Centres the last data point in the window. With a 600-second duration, the window starts
        /// 300 seconds before that point.
        /// </summary>
        private void MoveToLastDataPoint()
        {
            if (_viewManager != null)
            {
                _viewManager.StartTicks = _viewManager.LastDataPoint.Time.Ticks - _viewManager.DurationTicks / 2;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void SliderLostFocus(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// The slider value is used directly as the midpoint in ticks.
        /// </summary>
        private void OnTrendChangeChart(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_viewManager != null)
                _viewManager.MidpointTicks = (long)e.NewValue;

        }

        private void MoveToFirst(object sender, RoutedEventArgs e)
        {
            if (_viewManager != null)
            {
                _viewManager.MoveToFirstDataPoint();
            }
        }

        /// <summary>
        /// The ratio of the host content size to the chrome rectangle's size, divided by the scale
        /// of the root element named "CtrlScale". For example, host 1200 wide, rectangle 600 wide
        /// and root scale 1 give X = 2.
        /// </summary>
        public Point CurrentScale
        {
            get
            {
                Point p = new Point();
                FrameworkElement root = (FrameworkElement)Application.Current.RootVisual;
                ScaleTransform scale = (ScaleTransform)root.FindName("CtrlScale");
                Double scaleX = scale.ScaleX;
                Double scaleY = scale.ScaleY;
                p.X = Application.Current.Host.Content.ActualWidth / MainRect.ActualWidth / scaleX;
                p.Y = Application.Current.Host.Content.ActualHeight / MainRect.ActualHeight / scaleY;
                return p;
            }
        }

        private void ShowHideProperties(object sender, MouseButtonEventArgs e)
        {
        }


        private double m_InitDisplayDurationSeconds;

        /// <summary>
        /// Set in OnLoaded from the chart panels' display duration.
        /// </summary>
        public double InitDisplayDurationSeconds
        {
            get { return m_InitDisplayDurationSeconds; }
            set { m_InitDisplayDurationSeconds = value; }
        }
        /// <summary>
        /// Size saved by an unscaled maximize or by minimize. ShowNormal restores it only when
        /// fullScreenUsesScaling is false.
        /// </summary>
        private double oldHeightEx;
        private double oldWidthEx;
        private TrendLocalCacheData m_TrendLocalCacheData = new TrendLocalCacheData();
        public TrendLocalCacheData TrendLocalCacheData
        {
            get
            {
                return m_TrendLocalCacheData;
            }
            set
            {
                m_TrendLocalCacheData = value;
            }
        }

        private RequestManager m_RequestManager = null;

        public int DataServer
        {
            get
            {
                return (int)GetValue(DataServerProperty);
            }
            set
            {
                SetValue(DataServerProperty, value);
            }
        }

        public static void OnDataServerPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArguments)
        {
            Trend trend = dependencyObject as Trend;
            if ((trend != null) && (eventArguments.NewValue is int))
            {
                trend.DataServer = (int)eventArguments.NewValue;
            }
        }
        private void ShowMaximized(bool useScaling)
        {
            ShowMaximizedFullscreen(useScaling, false);
        }
        private void ShowFullscreen(bool useScaling)
        {
            ShowMaximizedFullscreen(useScaling, true);
        }

        private bool fullScreenUsesScaling;

        /// <summary>
        /// Without scaling, it saves the size and resizes the control to the host content. With
        /// scaling, it keeps the size and relies on CtrlScale. It returns early only when already
        /// in the matching maximized state. The root scale comes from the application if it
        /// implements IObraTra, otherwise from an element named "_CtrlScale".
        /// </summary>
        private void ShowMaximizedFullscreen(bool useScaling, bool showFullscreen)
        {
            try
            {
                if (!useScaling)
                {
                    if (viewState == ControlViewState.Maximized)
                        return;
                    oldWidthEx = _requestedWidth;
                    oldHeightEx = this.Height;
                    this.Width = Application.Current.Host.Content.ActualWidth;
                    this.Height = Application.Current.Host.Content.ActualHeight;
                    if (_viewManager != null)
                        _viewManager.Resize();
                }
                else
                {
                    if (viewState == ControlViewState.MaximizedScaled)
                        return;
                }
                // Recorded before the scale lookup. ShowNormal uses it to decide whether the saved
                // size must be put back.
                fullScreenUsesScaling = useScaling;

                // Every maximize and minimize sets the buttons to "2". The MinMax handlers then
                // treat them as "restore to normal".
                MinMaxBtn1.Text = "2";
                MinMaxBtn2.Text = "2";
                MinMaxBtn3.Text = "2";
                MinMaxBtn4.Text = "2";

                FrameworkElement root = (FrameworkElement)Application.Current.RootVisual;
                ScaleTransform rootScale = null;
                if (Application.Current is IObraTra)
                    rootScale = ((IObraTra)Application.Current).RootTransform;
                else if (root.FindName("_CtrlScale") != null)
                    rootScale = (ScaleTransform)root.FindName("_CtrlScale");
                else
                    rootScale = null;
                // If no root scale transform can be found, nothing is scaled. An unscaled resize is
                // still recorded as maximized.
                if (rootScale != null)
                {
                    if (showFullscreen)
                        Application.Current.Host.Content.IsFullScreen = true;
                    Double scaleX = rootScale.ScaleX;
                    Double scaleY = rootScale.ScaleY;
                    // Scales so the chrome rectangle fills the host, divided by the root scale.
                    // For example, host 1000 wide, rectangle 500 wide and root scale 1 give 2.
                    CtrlScale.ScaleX = Application.Current.Host.Content.ActualWidth / MainRect.ActualWidth / scaleX;
                    CtrlScale.ScaleY = Application.Current.Host.Content.ActualHeight / MainRect.ActualHeight / scaleY;
                    base.Margin = new Thickness(0, 0, 0, 0);
                    base.SetValue(Canvas.TopProperty, (double)0);
                    base.SetValue(Canvas.LeftProperty, (double)0);
                    base.UpdateLayout();
                    // Without a root scale, an unscaled call (even one asked for full screen) is
                    // recorded as Maximized. A scaled call records nothing.
                    if (showFullscreen)
                        viewState = useScaling ? ControlViewState.FullscreenScaled : ControlViewState.Fullscreen;
                    else
                        viewState = useScaling ? ControlViewState.MaximizedScaled : ControlViewState.Maximized;
                }
                else if (!useScaling)
                    viewState = ControlViewState.Maximized;
            }
            catch (Exception e)
            {
                Diag.LogException("Trend show fullscreen ", e);
            }
        }
        /// <summary>
        /// Does nothing before the view manager exists. Otherwise it always leaves full screen,
        /// even when already minimized. It then saves the size, shrinks the control to 50 by 50 at
        /// the canvas origin, and clears scaling so ShowNormal restores the saved size.
        /// </summary>
        private void ShowMinimized()
        {
            if (_viewManager != null)
            {
                Application.Current.Host.Content.IsFullScreen = false;
                if (viewState == ControlViewState.Minimized)
                    return;
                MinMaxBtn1.Text = "2";
                MinMaxBtn2.Text = "2";
                MinMaxBtn3.Text = "2";
                MinMaxBtn4.Text = "2";
                oldWidthEx = _requestedWidth;
                oldHeightEx = this.Height;
                fullScreenUsesScaling = false;
                this.Width = 50;
                this.Height = 50;
                _viewManager.Resize();
                base.Margin = new Thickness(0, 0, 0, 0);
                base.SetValue(Canvas.TopProperty, (double)0);
                base.SetValue(Canvas.LeftProperty, (double)0);
                base.UpdateLayout();
                viewState = ControlViewState.Minimized;
            }
        }

        /// <summary>
        /// Undoes maximize, minimize and full screen. Position, margin and scale are always reset,
        /// but the size is restored only when the last maximize or minimize did not use scaling.
        /// </summary>
        private void ShowNormal()
        {
            // Position, margin and scale come back from the values saved in OnLoaded. The buttons
            // are set to "1" so the next press maximizes.
            if (viewState == ControlViewState.Normal)
                return;
            Application.Current.Host.Content.IsFullScreen = false;
            MinMaxBtn1.Text = "1";
            MinMaxBtn2.Text = "1";
            MinMaxBtn3.Text = "1";
            MinMaxBtn4.Text = "1";
            base.SetValue(Canvas.TopProperty, _top);
            base.SetValue(Canvas.LeftProperty, _left);
            base.Margin = _currentMarginThickness;
            CtrlScale.ScaleY = 1;
            CtrlScale.ScaleX = 1;
            if (!fullScreenUsesScaling)
            {
                this.Height = oldHeightEx;
                this.Width = oldWidthEx;
                if (_viewManager != null)
                    _viewManager.Resize();
            }
            base.UpdateLayout();
            viewState = ControlViewState.Normal;
        }

        /// <summary>
        /// A button showing "1" maximizes without scaling. Any other text restores the normal view.
        /// </summary>
        private void MinMaxBtn(object sender, MouseButtonEventArgs e)
        {
            RABtn button = (RABtn)sender;
            if (button.Text == "1")
                ShowMaximized(false);
            else
                ShowNormal();
        }


        /// <summary>
        /// One overlay, shared by Disable and Enable.
        /// </summary>
        private Border disableWindow = new Border();

        public double Zoom
        {
            get { return zoom; }
            // The setter only raises a ZoomTrend navigate event carrying the factor; the listeners
            // apply the zoom. Factors above 1 come from zoom-in inputs and factors below 1 from
            // zoom-out inputs.
            set
            {
                try
                {
                    if (TrendControlStatusChangeEvent != null)
                    {
                        TrendControlStatusChangeInfo info = new TrendControlStatusChangeInfo();
                        info.ChangeType = TrendControlStatusChangeType.Navigate;
                        info.Actions = TrendControlStatusActions.ZoomTrend;
                        info.ZoomFactor = value;
                        TrendControlStatusChangeEvent(this, info);
                    }
                }
                catch (Exception e)
                {
                    Diag.LogException("Trend zoom ", e);
                }
            }
        }

        private double zoom = 1.0;

        private const double _zoomChange = 1.3;
        private const double _zoomOutBase = 0.5;
        private const double _zoomInBase = 2;
        private void ZoomOutBtn(object sender, MouseButtonEventArgs e)
        {
            Zoom = 0.5;
        }
        private void ZoomInBtn(object sender, MouseButtonEventArgs e)
        {
            Zoom = 2;
        }
        /// <summary>
        /// Centres using the element's explicit Height and Width and this control's outer size.
        /// </summary>
        private void CentreDialog(UserControl element)
        {
            element.SetValue(Canvas.TopProperty, (Height - element.Height) / 2);
            element.SetValue(Canvas.LeftProperty, ((Width - element.Width) / 2));
        }

        /// <summary>
        /// Covers the control with a black overlay at 40% opacity. It is sized to the control at
        /// call time and given a high z-index so it sits above the other children. Enable removes
        /// it.
        /// </summary>
        public void Disable()
        {
            disableWindow.Background = new SolidColorBrush(Colors.Black);
            disableWindow.Opacity = 0.4;
            disableWindow.Width = this.Width;
            disableWindow.Height = this.Height;
            disableWindow.SetValue(Canvas.ZIndexProperty, 10000);
            LayoutRoot.Children.Add(disableWindow);
        }



        private void onSizeChanged(object sender, SizeChangedEventArgs e)
        {

        }
        /// <summary>
        /// Losing focus puts back the configured stroke, replacing the white border set on focus.
        /// </summary>
        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            MainRect.Stroke = Stroke;
        }

        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            MainRect.Stroke = new SolidColorBrush(Colors.White);
        }

        /// <summary>
        /// Hovering takes keyboard focus, so key and focus handlers follow the pointer.
        /// </summary>
        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            Focus();
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
        }

        private void Enable()
        {
            LayoutRoot.Children.Remove(disableWindow);
        }

        private void MoveToFirst(object sender, MouseButtonEventArgs e)
        {

        }
        #endregion

        #region Dependency Properties

        /// <summary>
        /// Trend registers its own Width and Height properties (hiding the framework's) so that
        /// values set through them reach the custom sizing setters via their callbacks.
        /// LegendOpacity has no callback.
        /// </summary>
        public static readonly DependencyProperty GridlineBrushProperty = DependencyProperty.Register("GridlineBrush", typeof(Brush), typeof(Trend), new PropertyMetadata(new PropertyChangedCallback(OnTrendUIPropertyChanged)));
        public static readonly DependencyProperty LegendOpacityProperty = DependencyProperty.Register("LegendOpacity", typeof(double), typeof(Trend), null);
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(Trend), new PropertyMetadata(new PropertyChangedCallback(OnStrokePropertyChanged)));
        public static readonly DependencyProperty LegendBrushProperty = DependencyProperty.Register("LegendBrush", typeof(Brush), typeof(Trend), new PropertyMetadata(new PropertyChangedCallback(OnLegendBrushPropertyChanged)));
        public static readonly DependencyProperty UIChromeVisibleProperty = DependencyProperty.Register("UIChromeVisible", typeof(bool), typeof(Trend), new PropertyMetadata(new PropertyChangedCallback(OnUIChromeVisiblePropertyChanged)));
        public static readonly DependencyProperty ViewStateProperty = DependencyProperty.Register("ViewState", typeof(ControlViewState), typeof(Trend), new PropertyMetadata(new PropertyChangedCallback(OnViewStatePropertyChanged)));
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(Trend), new PropertyMetadata(new PropertyChangedCallback(OnFillPropertyChanged)));
        public static readonly DependencyProperty ScrollPanelsProperty = DependencyProperty.Register("ScrollPanels", typeof(ScrollPanelMode), typeof(Trend), new PropertyMetadata(new PropertyChangedCallback(OnScrollPanelsPropertyChanged)));
        public static readonly new DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(double), typeof(Trend), new PropertyMetadata(new PropertyChangedCallback(OnWidthPropertyChanged)));
        public static readonly new DependencyProperty HeightProperty = DependencyProperty.Register("Height", typeof(double), typeof(Trend), new PropertyMetadata(new PropertyChangedCallback(OnHeightPropertyChanged)));
        public static readonly DependencyProperty DataServerProperty = DependencyProperty.Register("DataServer", typeof(int), typeof(Trend), new PropertyMetadata(new PropertyChangedCallback(OnDataServerPropertyChanged)));

        #endregion
    }
}
