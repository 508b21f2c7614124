/*
 * Declares the contracts the trend parts use to reach each other: ITrendControl exposes the host
 * control's canvases, chrome geometry, skin brushes and user formatting choices; IPen describes
 * one plotted series; IViewManager holds the visible tick window and display ranges; IDataManager
 * serves points per trend name for a start tick and span. IDataManager, IViewManager and
 * ITrendData inherit IRuntimeStateMachine, so they share one Start, Stop, Pause and Resume
 * lifecycle with a settable status. The two managers are wired to each other, since each
 * Initialize method receives the other. Callouts, dialogs, editors, simulators and historian
 * subscriptions get small interfaces of their own.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ObraTra.Client.Trend
{
    /*
     *  Interface to the Trend Control, used by most other objects to 
     *  communicate with the trend control.
     */
    public interface ITrendControl
    {
        //  get the position of the root widget
        FrameworkElement Parent { get; }
        /// <summary>
        /// ChromeVisibility has no setter, so only the control decides whether its frame shows.
        /// </summary>
        Visibility ChromeVisibility { get; }       

        //  respond to events in the trend control.
        event TrendDelegates.TrendControlStatusEventHandler TrendControlStatusChangeEvent;
        
        //  location adjustments to chrome titlebar
        double ChromeLeftDelta { get; set; }
        double ChromeTopDelta { get; set; }

        //  resize adjustments
        double ChromeHeightDelta { get; set; }
        double ChromeWidthDelta { get; set; }

        //  widget properties
        string Title { get; set; }
        double Width { get; set; }
        double Height { get; set; }

        //  add and remove children in the trend control.
        void AddPen( UIElement penUIElement );
        /// <summary>
        /// AddPen and RemovePen take the pen's visual element rather than an IPen, so the caller
        /// hands over the element it drew.
        /// </summary>
        void RemovePen( UIElement penUIElement );
        
        //  the chart position (coords relative to root) of the upper left LayoutRoot corner
        //  and width and height of chart (LayoutRoot)
        Rect ChartPosition { get; }
        
        //  appearance
        Brush ChartFill { get; set; }

        // Synonym for 'ChartCanvas'
        Canvas ChartGlyphs { get; }

        //  containers
        Canvas ChartCanvas { get; }
        /// <summary>
        /// PenContainer and LayoutRoot are typed as Canvas, so callers place children by absolute
        /// coordinates.
        /// </summary>
        Canvas PenContainer { get; }
        Canvas LayoutRoot { get; }
        
        //  skin colors
        Brush Fill { get; set; }
        Brush Stroke { get; set; }
        
        //  View State
        ControlViewState ViewState { get; set; }
        
        //  the scale from half size to full size.
        Point CurrentScale { get; }
        
        //  Brush for legend frame
        Brush LegendBrush { get; set; }
        double LegendOpacity { get; set; }
        Brush GridlineBrush { get; set; }

        double DisplayWidth { get; set; }
        double DisplayHeight { get; set; }
        /// <summary>
        /// Dispose is declared directly rather than through IDisposable, so a using block cannot
        /// call it on an ITrendControl.
        /// </summary>
        void Dispose();

        #region Chart Panels
        /// <summary>
        /// NumberOfPanels bounds the index given to TopOfPanel; IViewManager declares the same
        /// pair.
        /// </summary>
        int NumberOfPanels { get; }
        double TopOfPanel(int index);
        #endregion

        #region User Configurable    

        /// <summary>
        /// Each display format comes as a pair: an enum-typed choice and a free-form custom string
        /// beside it.
        /// </summary>
        NumberFormat ValueDisplayFormat { get; set; }

        string CustomValueDisplayFormat { get; set; }

        TimeFormat TimeDisplayFormat { get; set; }

        string CustomTimeDisplayFormat { get; set; }

        bool DisplayMilliseconds { get; set; }
        
        bool DisplayDayMonYear { get; set; }

        bool DisplaySelectionBar { get; set; }
        
        PlotScrollMode PlotScrollMode { get; set; }
        
        int DecimalPlaces { get; set; }

        TrendManagementInfo TrendManagement { get; set; }

        PenManagementInfo PenManagement { get; set; }
        
        ChartViewInfo ChartView { get; set; }

        #endregion

        // Get Control
        UserControl Control { get; }
        /// <summary>
        /// The initial duration is a double in seconds here, while IViewManager keeps its default
        /// duration as whole seconds in a long.
        /// </summary>
        double InitDisplayDurationSeconds { get; set; }

        /// <summary>
        /// DataServer is an int, and callers compare it with casts of DataServerType values such as
        /// (int)DataServerType.PollHistorical.
        /// </summary>
        int DataServer { get; set; }
    }
   
    /*
     *  Interface to the Pen objects, used by most other objects to 
     *  communicate with these objects.
     */
    public interface IPen
    {
        //  formatting
        string ValueFormat { get; }        

        //  text
        string Title { get; }
        Visibility Visibility { get; set; }
        string PenColor { get; }
        string Description { get; }

        TrendStat Statistics { get; }

        int Id { get; set; }
        Visibility PenTipVisibility { get; set; }
                
        //  return the double value formatted according to the Pen's value format
        string ValueText( double value );

        //  appearance properties
        DoubleCollection DashArray { get; }
        double StrokeThickness { get; set; }
        double StrokeThicknessMaximizedDelta { get; set; }
        
        ITrendControl TrendControl { get; }

        Color Color { get; set; }
        bool Selected { get; set; }

        /// <summary>
        /// MaxValue and MinValue are whole DataPoints rather than doubles, so each keeps the point
        /// it came from, not just a number.
        /// </summary>
        DataPoint MaxValue { get; set; }
        DataPoint MinValue { get; set; }

        /// <summary>
        /// IsMaxZoom and IsMinZoom recur on IPen, IView and IViewManager, so each layer can report
        /// its zoom limits.
        /// </summary>
        bool IsMaxZoom { get; }
        bool IsMinZoom { get; }
    }
    
    /*
     *  Interface to the Manager objects, used by most other objects to 
     *  communicate with these objects.
     */
    public interface IView
    {
        void Resize();
        Visibility Visibility { get; set; }
        /// <summary>
        /// Receives status changes from a trend control, given the sending control and the change
        /// details.
        /// </summary>
        void TrendControlStatusChangeEvent( ITrendControl source, TrendControlStatusChangeInfo trendControlStatusChangeInfo );
        PanelLayoutMode LayoutMode { get; set; }
        /// <summary>
        /// Redraw takes a ChartRedrawReason plus an untyped info object whose content depends on
        /// the reason, and returns a bool.
        /// </summary>
        bool Redraw(ChartRedrawReason reason, object info);
        bool IsMaxZoom { get; }
        bool IsMinZoom { get; }
    }
    
    /// <summary>
    /// Serves data points per trend, keyed by trend name, and inherits the start, stop, pause and
    /// resume lifecycle.
    /// </summary>
    public interface IDataManager : IRuntimeStateMachine
    {
        event TrendDelegates.DataPointUpdateEventHandler NewData;
        event TrendDelegates.DataManagerActivityEventHandler DataManagerActivity;

        /// <summary>
        /// Each query fills a DataPoints buffer supplied by the caller for a start tick and span
        /// and returns a TrendStat, so the caller owns and can reuse the buffer.
        /// </summary>
        TrendStat DataPoints(string trendName, DataPoints dataPointsToFill, long startTicks, long timeSpanTicks);
        TrendStat UnreadDataPoints(string trendName, DataPoints dataPointsToFill, long startTicks, long timeSpanTicks);

        /// <summary>
        /// This overload adds a ref DataPoint, letting the data manager both read and replace the
        /// point the caller passes in.
        /// </summary>
        TrendStat DataPoints(string trendName, DataPoints dataPointsToFill, long startTicks, long timeSpanTicks, ref DataPoint startDataPoint);
        /// <summary>
        /// Returns index bounds for a tick range instead of filling a buffer.
        /// </summary>
        StartEndIndexes DataPointsInTickRange(string trendId, long startTick, long durationTicks);
        DataPoint LastDataPoint(string trendName, long startTicks, long timeSpanTicks);

        DataPoints TrendData(string trendName);
        /// <summary>
        /// Initialize receives the IViewManager, while IViewManager.Initialize receives the
        /// IDataManager, so the two are wired to each other.
        /// </summary>
        void Initialize(string dataSource, IViewManager viewManager);
        bool IsActive { get; }
        bool TrendExists(String trendName);
        ITrendData Trend(String trendName);
        ITrendData CreateTrend(Pen pen, Object tag);
        bool Remove(String trendId);
        void RemoveAllTrends();
        
        string Resource { get; set; }

        System.Collections.Generic.List<Server> Servers{get;set;}

        DataPoint AbsoluteLastDataPoint { get; }
        DataPoint AbsoluteFirstDataPoint { get; }
        /// <summary>
        /// Hooks history subscriptions to a chart panel's activity; ITrendData declares the
        /// per-trend counterpart.
        /// </summary>
        void ConnectHistorySubscriptionsToChartActivity(ChartPanel source, IViewManager viewManager);
        double DisplayWidth { get; set; }
        double DisplayHeight { get; set; }

        void UpdatePauseBuffers(bool fillBuffersWithTrendData);
        System.Collections.Generic.Dictionary<string, Subscription> Subscriptions { get; set; }

        TrendStat HistoryDataPoints(string trendName, DataPoints dataPointsToFill, long startTicks, long timeSpanTicks);

        DataPoint AbsoluteFirstDataPointRealBuffer { get; }

        DataPoint GetOneDataPointFromTimeTicks(string trendName, DateTime theTime);

        void CleanHistoricalBuffer();

        /// <summary>
        /// This function before the client is closing.
        /// </summary>
        void CreateSnapShot();

    }
    
    /// <summary>
    /// Holds the visible time window in ticks and the display ranges, and shares the runtime
    /// lifecycle with the data manager.
    /// </summary>
    public interface IViewManager : IRuntimeStateMachine
    {
        double LegendOpacity { get; set; }

        Brush Stroke { get; set; }

        Brush LegendBrush { get; set; }

        long StartTicks { get; set; }
        
        long DurationTicks { get; set; }

        void Resize();
        double ZoomFactor { get; set; }

        bool IsMaxZoom { get; }
        bool IsMinZoom { get; }

        /// <summary>
        /// Initialize receives the control, the data manager and the pen and panel lists together,
        /// so all four must exist before the view manager can be set up.
        /// </summary>
        void Initialize(ITrendControl trendControl, IDataManager dataManager, IList<Pen> pens, IList<PanelBase> panels);

        Brush Fill { get; set; }

        Brush GridlineBrush { get; set; }

        DataPoint LastDataPoint { get; set; }
        DataPoint FirstDataPoint { get; set; }
        void MoveToLastDataPoint();
        bool PinToLastDataPoint { get; set; }
        /// <summary>
        /// EndTicks has no setter, so the window end moves only through StartTicks, DurationTicks
        /// or SetDurationAndStart.
        /// </summary>
        long EndTicks { get; }
        void SetDurationAndStart(long startTicks, long durationTicks);
        /// <summary>
        /// Converts a position given as a fraction of the x-axis into a tick count; pad is the same
        /// parameter that IChartView.ShowSelectionLine takes.
        /// </summary>
        long PercentXAxisToTick(double percentOfXAxis, double pad);
        long MidpointTicks { get; set; }
        void MoveToFirstDataPoint();        

        double MinYDisplayValue { get; set; }
        double MaxYDisplayValue { get; set; }
        double MinXDisplayValue { get; set; }
        double MaxXDisplayValue { get; set; }

        double DisplayWidth { get; set; }
        double DisplayHeight { get; set; }

        double XMin { get; set; }
        double XMax { get; set; }
        double YMin { get; set; }
        double YMax { get; set; }

        long DefaultDurationSeconds { get; set; }

        // can split the display area in multiple panels
        PanelLayoutMode PanelLayoutMode { get; set; }
        int NumberOfPanels { get; }
        double TopOfPanel(int index);

        double RefreshInterval { get; set; }

        RequestManager HisRequestManager { get; set; }
        RangeSliderView RangeSliderView { get; set; }

        //Update Historical Data View when havong got data from server
        void HistoricalViewUpdate();

        /// <summary>
        /// StartGetHistoricalData takes a start and an end tick, unlike the start-plus-duration
        /// pairs used by the other window members.
        /// </summary>
        void StartGetHistoricalData(long startTicks, long endTicks);
        void HistoricalUpdateViewAndBar(bool busyindicatorvalue);
        void ViewUpdateForLocalCache(TrendLocalCacheData _TrendLocalCacheData);

        void RestoreViewDefault();

        List<ChartPanelView> ChartPanels { get; }
        /// <summary>
        /// HasHistoricalDataPens is settable, so the owner can record whether any pen draws
        /// historian data.
        /// </summary>
        bool HasHistoricalDataPens { get; set; }

        void ViewUpdateForHistoricalPoll();

        void UpdateLiveDataViewOneTime();
    }
    
    /// <summary>
    /// UpdateText sets raw text with a brush and the trend control, while Update builds the callout
    /// from a DataPoint, its IPen and a chart panel view.
    /// </summary>
    public interface IDataPointCallout
    {
        double Height { get; set; }
        double Width { get; set; }

        void UpdateText( string text, Point pt, Brush brush, ITrendControl tx );
        void Update(DataPoint dp, IPen pen, Point pt, ChartPanelView chartPanelView);

        /// <summary>
        /// SetValue matches DependencyObject.SetValue, so callers can set dependency properties
        /// through the interface.
        /// </summary>
        void SetValue(DependencyProperty dp, object value);
        Visibility Visibility { get; set; }
    }

    /// <summary>
    /// NewTrendData is the per-trend event, while IDataManager.NewData uses the same delegate type
    /// for the whole manager.
    /// </summary>
    public interface ITrendData : IRuntimeStateMachine
    {
        event TrendDelegates.DataPointUpdateEventHandler NewTrendData;

        String Id { get; set; }
        TrendType Type { get; set; }

        DataPointItem LastDataPoint { get; set; }
        double LastDataPointValue { get; set; }

        /// <summary>
        /// Add takes a TrendUpdateModes value; the subscriptions in this program call it with
        /// Append.
        /// </summary>
        void Add(DataPointItem item, TrendUpdateModes trendUpdateMode);
        void AddTag(string tag, string expression, string area, string group);
        void AddGroup(string group);
        TrendStat Statistics { get; }

        void AddActivityUpdateHandlerToHistorySubscriptions(ChartPanel source, IViewManager viewManager);
    }

    /// <summary>
    /// Status is settable as well as readable, and ServerStateChange carries state change
    /// notifications to listeners.
    /// </summary>
    public interface IRuntimeStateMachine
    {
        event TrendDelegates.RuntimeMachineStatusEventHandler ServerStateChange;
        void Start();
        void Stop();
        void Pause();
        void Resume();

        RuntimeMachineStatus Status{get;set;}
    }

    /// <summary>
    /// Initialize receives the ITrendData that simulated points are meant for.
    /// </summary>
    public interface ISimulatedData
    {
        void Initialize(ITrendData trend);
        void AddData();
    }
    
    public interface IEditor
    {
        void Show(ITrendControl trend, IDataManager dm, IViewManager viewManager, FrameworkElement parent);
    }
    
    /// <summary>
    /// Adds to ISubscription the oldest and latest historian times and a block size given as a
    /// TimeSpan.
    /// </summary>
    public interface IHistoricalDataSubscription: ISubscription
    {
        System.DateTime OldestHistoricalDataPoint{get;set;}
        System.DateTime LatestHistoricalDataPoint{get;set;}
        System.TimeSpan HistoricalDataBlockSize { get; set; }
    }

    /// <summary>
    /// Show comes with a default and a modal overload; Closed is raised through
    /// TrendDelegates.DialogClosedEventHandler.
    /// </summary>
    public interface IDialog
    {
        void Show(FrameworkElement parent);
        void Show(FrameworkElement parent, bool isModal);
        event TrendDelegates.DialogClosedEventHandler Closed;
    }

    /// <summary>
    /// Offers the same start, midpoint, end and SetDurationAndStart members as IViewManager, but
    /// here EndTicks is settable.
    /// </summary>
    public interface IChartView
    {
        void HideSelectionLine();
        void ShowSelectionLine(double percentOfXAxis, double pad);
        long StartTicks { get; set; }
        long MidpointTicks { get; set; }
        long EndTicks { get; set; }
        void SetDurationAndStart(long startTicks, long durationTicks);
        double XRange { get; }
        double YRange { get; }
        double XDisplayRange { get; }
        double GetYValue(double value);

        /// <summary>
        /// Answers whether a given point falls within this view.
        /// </summary>
        bool IsDataPointVisible(DataPoint dp);
    }
}
