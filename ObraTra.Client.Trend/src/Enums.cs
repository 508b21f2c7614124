/*
 * Named value sets shared across the trend client: chart appearance and layout choices, redraw and
 * panel action reasons, data error and message status codes, cache and data server modes, and
 * historian request and stream kinds. Most are plain ordinals, a few pin explicit numbers, and
 * DataPointConnection is a bit-flag set.
 */
using System;
using System.Runtime.Serialization;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Flags lets drawing modes combine, so ConnectedPoints | Markers is 5 and a test for Markers
    /// checks bit 4; None (0) means no bits are set.
    /// </summary>
    [Flags]
    public enum DataPointConnection
    {
        None = 0,
        ConnectedPoints = 1,
        Disconnects = 2,
        Markers = 4,
    }
    public enum MinMaxSource
    {
        Preset = 0,
        Automatic = 1,
        Custom = 2,
    }
    public enum ControlViewState
    {
        NotAssigned,
        MaximizedScaled,
        Maximized,
        FullscreenScaled,
        Fullscreen,
        Normal,
        Minimized,
    }
    public enum EngineeringUnit
    {
        KG,
        LB,
        Custom,
    }
    public enum NameFormat
    {
        Short,
        Long,
        Description,
        TitleDescription,
    }
    public enum PenTipStyle
    {
        Hidden,
        Fixed,
        FollowsCursor,
        FollowsPlot,
    }
    public enum Side
    {
        X,
        Y,
    }
    public enum ExcessDataAction
    {
        Truncate,
        CompressExtra,
        CompressAll,
    }
    public enum ChartPanelAction
    {
        DurationChange,
        StartChange,
        StartAndDurationChange,
        XMinChange,
        XMaxChange
    }
    public enum DataManagerAction
    {
        AbsoluteFirstDataPointChange,
        TrendFirstDataPointChange,
        AbsoluteLastDataPointChange,
        TrendLastDataPointChange,
        GetTrendConfiguration,
    }
    public enum ChartRedrawReason
    {
        NewData,
        SkinChange,
        ViewStateChange,
        Pan,
        Resize,
        Visible,
        Collapsed,
        PenVisibilityChanged,
        PanelLayoutChange,
        PenSelected,
        ViewManagerUpdate,
        DataManagerRangeChange,
        ShowHistoricalData,
    }
    public enum LegendPosition
    {
        Right,
        Bottom,
    }
    public enum LineStyle
    {
        Dotted = 0,
        Dashed = 1,
        Solid = 2,
        Dots_xx_xx = 3,
        Dots_xxx_x_x = 4,
        Dots_xxx__xxx = 5,
        Dots_x_x_x = 6,
        Dots_xxx_x_xxx_x = 7,
        Dots_xxx_x_x_xxx_x_x = 8,
        Dash_x_x_x = 9,
        Dash_xx_xx = 10,
        Dash_xxx_x_x = 11,
        Dash_xxx__xxx = 12,
        Dash_xxx_x_xxx_x = 13,
        Dash_xxx_x_x_xxx_x_x = 14,
        Custom = 15,
    }
    public enum DataErrorCode
    {
        NoError = 0,                
        /// <summary>
        /// Later members count up from here, so DataConversionError is 1001, BadQualityOPC 1002,
        /// DataConfigurationError 1003, NoData 1004 and ServerStatusChange 1005, while NoError
        /// stays 0.
        /// </summary>
        NoDataYet = 1000,
        DataConversionError,
        BadQualityOPC,
        DataConfigurationError,
	    NoData,
        ServerStatusChange // data error of server status in VP 
    }
    public enum CacheMode
    {
        None = 0,
        Memory = 1,
        LocalStorage = 2,
    }
    public enum DataServerType
    {
        None = 0,
        RealTime = 1,
        PollHistorical = 2,
    }
    /// <summary>
    /// Levels are spaced by 100 so a threshold can be compared numerically; Trace is declared last,
    /// but its value 600 places it between Debug (500) and All (1000).
    /// </summary>
    internal enum DiagnosticsLevel
    {
        None = 0,
        Exception = 100,
        Error = 200,
        Warning = 300,
        Info = 400,
        Debug = 500,
        All = 1000,
        Trace = 600,
    }
    public enum HistoricalRequestType
    {
        HistoricalRequest,
        InitHistoricalRequest,
        HistoricalPollRequest,
    }
    /// <summary>
    /// Serializers write the data contract name hdst for this type instead of its CLR name.
    /// </summary>
    [DataContract(Name = "hdst")]
    public enum HistoryDataStreamType
    {
        Plot,
        Discrete,
        Continuous,
        State,
        Custom,
    }
    /// <summary>
    /// Success is 0 and every other status is 1000 or above.
    /// </summary>
    public enum MsgStatus
    {
        Success = 0,
        Exception = 1000,
        Failure = 1001,
        ServerStatus = 1002,
    }
}
