/*
 * Holds the display settings of a trend chart, each with a default value and a flag that records
 * whether it was assigned through its public setter. ShallowCopy runs ShallowCopyA, ShallowCopyB
 * and ShallowCopyC, and each of them fills every setting whose flag is still clear from another
 * instance, so values set here win and the rest are inherited. The three parts cover separate
 * settings, so their order does not change the result. Properties, GridlineColor, LegendFont and
 * LegendFontSize have no flag and are never copied. Reference values such as brushes are copied by
 * reference, so source and target then share the same objects.
 */
using System;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Globalization;

namespace ObraTra.Client.Trend
{
	public class ChartViewInfo
	{
		/// <summary>
		/// Has no set flag and is not part of ShallowCopy; each instance starts with its own new
		/// Properties(true).
		/// </summary>
		private Properties _properties = new Properties(true);
		public Properties Properties {get{return _properties;} set{_properties = value;}}
		/// <summary>
		/// Axis range defaults: X spans 0 to 100 and Y spans 0 to 1 until set or copied.
		/// </summary>
		private double _XMin = 0;
		private double _XMax = 100;
		/// <summary>
		/// Each flag named with Set or Changed turns true in the matching public setter and is
		/// never cleared by this class; while it is false, ShallowCopy overwrites the value from
		/// the source.
		/// </summary>
		private bool _XMinSet = false;
		private bool _XMaxSet = false;
		private double _YMin = 0;
		private double _YMax = 1;
		private bool _YMinSet = false;
		private bool _YMaxSet = false;
		/// <summary>
		/// Fields without an initializer, such as this one, _legendPosition and
		/// _legendDisplayFormat, start at their type's default value, which for Visibility is
		/// Visible.
		/// </summary>
		private Visibility _legendVisibility;
		private bool _legendVisibilitySet = false;
		/// <summary>
		/// Defaults to 20 legend items.
		/// </summary>
		private int _maxVislbeLegendItems = 20;
		private bool _maxVislbeLegendItemsSet = false;
		private int _maxLegendTextLength;
		private bool _maxLegendTextLengthSet = false;
		private LegendPosition _legendPosition;
		private bool _legendPositionSet = false;
		private NameFormat _legendDisplayFormat;
		private bool _legendDisplayFormatSet = false;
		/// <summary>
		/// Defaults to 2000.
		/// </summary>
		private double _refreshInterval = 2000;
		private bool _refreshIntervalSet = false;
		private bool _ShowYScaleAsPcnt = false;
		private bool _ShowYScaleAsPcntSet = false;
		/// <summary>
		/// Defaults to giving each pen its own Y scale.
		/// </summary>
		private YScaleOption _YScaleOption = YScaleOption.EachOnIndependantScale;
		private bool _YScaleOptionSet = false;
		private string _YScaleBasePen = "";
		private bool _YScaleBasePenSet = false;
		/// <summary>
		/// Major and minor gridline brushes start as two separate gray brush instances, so changing
		/// one brush object leaves the other alone.
		/// </summary>
		private Brush _minorgridlineBrush = new SolidColorBrush(Colors.Gray);
		private Brush _majorgridLineBrush = new SolidColorBrush(Colors.Gray);
		private bool _minorgridLineBrushSet = false;
		private bool _majorgridLineBrushSet = false;
		/// <summary>
		/// Cutover default is 1,000,000, held as a long.
		/// </summary>
		private long _cutOverToExpValue = 1000000;
		private bool _cutOverToExpValueSet = false;
		private NumberFormat _valueDisplayFormat = NumberFormat.Decimal;
		private string _customValueDisplayFormat = "";
		private bool _valueDisplayFormatSet = false;
		private bool _customValueDisplayFormatSet = false;
		private int _decimalPlaces = 2;
		private bool _decimalPlacesSet = false;
		private Brush _fill = new SolidColorBrush(Colors.Transparent);
		private bool _fillSet = false;
		private double _legendOpacity = 1;
		private bool _legendOpacitySet = false;
		private Brush _stroke = new SolidColorBrush(Colors.Black);
		private bool _strokeSet = false;
		private Brush _Xlegendbrush = new SolidColorBrush(Colors.Black);
		private Brush _Ylegendbrush = new SolidColorBrush(Colors.Black);
		private bool _XlegendBrushSet = false;
		private bool _YlegendBrushSet = false;
		private int _XlegendFontSize = 12;
		private int _YlegendFontSize = 12;
		private bool _XlegendFontSizeChanged = false;
		private bool _YlegendFontSizeChanged = false;
		private MinMaxSource _minMaxSource;
		private bool _minMaxSourceChanged = false;
		/// <summary>
		/// Major gridlines default to 0.25 thickness and minor ones to 0.125, half as thick.
		/// </summary>
		private double _majorXGridlineThickness = 0.25;
		private double _majorYGridlineThickness = 0.25;
		private double _minorXGridlineThickness = 0.125;
		private double _minorYGridlineThickness = 0.125;
		private bool _majorXGridlineThicknessChanged = false;
		private bool _majorYGridlineThicknessChanged = false;
		private bool _minorXGridlineThicknessChanged = false;
		private bool _minorYGridlineThicknessChanged = false;
		private LineStyle _majorXGridLineStyle = LineStyle.Solid;
		private LineStyle _majorYGridlineStyle = LineStyle.Solid;
		private LineStyle _minorXGridlineStyle = LineStyle.Solid;
		private LineStyle _minorYGridlineStyle = LineStyle.Solid;
		private bool _majorXGridLineStyleChanged = false;
		private bool _majorYGridlineStyleChanged = false;
		private bool _minorXGridlineStyleChanged = false;
		private bool _minorYGridlineStyleChanged = false;
		/// <summary>
		/// By default the X axis has 4 major gridlines and no minor ones, and the Y axis has
		/// neither.
		/// </summary>
		private int _numXAxisMajorGridlines = 4;
		private int _numYAxisMajorGridlines = 0;
		private bool _numXAxisMajorGridlinesChanged = false;
		private bool _numYAxisMajorGridlinesChanged = false;
		private int _numXAxisMinorGridlines = 0;
		private int _numYAxisMinorGridlines = 0;
		private bool _numXAxisMinorGridlinesChanged = false;
		private bool _numYAxisMinorGridlinesChanged = false;
		private TimeFormat _timeDisplayFormat;
		private bool _timeDisplayFormatSet = false;
		private string _customTimeFormat = "";
		private bool _customTimeFormatSet = false;
		private PlotScrollMode _plotScrollMode;
		private bool _plotScrollModeSet = false;
		private bool _displayMilliseconds;
		private bool _displayMillisecondsSet = false;
		private bool _displaySelectionBar;
		private bool _displaySelectionBarSet = false;
		private bool _displayDayMonYear;
		private bool _displayDayMonYearSet = false;
		/// <summary>
		/// Has no flag, and GridlineColor is not touched by ShallowCopy.
		/// </summary>
		private Brush _gridLineColor = new SolidColorBrush(Colors.Gray); 
		/// <summary>
		/// DisplayStart defaults to the local time at which this instance was constructed, and
		/// DisplayDuration to 30 seconds.
		/// </summary>
		private DateTime _displayStart = DateTime.Now;
		private bool _displayStartSet = false;
		private TimeSpan _displayDuration = TimeSpan.FromSeconds(30);
		private bool _displayDurationSet = false;
		/// <summary>
		/// The legend font and its size have no flags and are not copied by ShallowCopy.
		/// </summary>
		private FontFamily _legendFont = new FontFamily("Arial");
		private int _legendFontSize = 12;
		/// <summary>
		/// Each flagged setter stores the value and raises its flag even when the new value equals
		/// the current one, so assigning a default still counts as set and blocks inheritance.
		/// </summary>
		public double YMin{get {return _YMin;} set { _YMin = value; _YMinSet = true;}}
		public double YMax{get {return _YMax;} set { _YMax = value; _YMaxSet = true;}}
		public double XMin{get {return _XMin;} set { _XMin = value; _XMinSet = true;}}
		public double XMax{get {return _XMax;} set { _XMax = value; _XMaxSet = true;}}
		public Visibility LegendVisibility{get {return _legendVisibility;} set { _legendVisibility = value; _legendVisibilitySet = true;}}		
		public int MaxVisibleLegendItems{get {return _maxVislbeLegendItems;} set { _maxVislbeLegendItems = value; _maxVislbeLegendItemsSet = true;}}
		public int MaxLegendTextLength{get {return _maxLegendTextLength;} set { _maxLegendTextLength = value; _maxLegendTextLengthSet = true;}} 
		public LegendPosition LegendPosition{get {return _legendPosition;} set { _legendPosition = value; _legendPositionSet = true;}}	
		public NameFormat LegendDisplayFormat{get {return _legendDisplayFormat;} set { _legendDisplayFormat = value; _legendDisplayFormatSet = true;}} 	
		public double RefreshInterval{get {return _refreshInterval;} set { _refreshInterval = value; _refreshIntervalSet = true;}}	
		public bool ShowYScaleAsPercent{get {return _ShowYScaleAsPcnt;} set { _ShowYScaleAsPcnt = value; _ShowYScaleAsPcntSet = true;}}	 
		public YScaleOption YScaleOption{get {return _YScaleOption;} set { _YScaleOption = value; _YScaleOptionSet = true;}}	
		public string YScaleBasePen{get {return _YScaleBasePen;} set { _YScaleBasePen = value; _YScaleBasePenSet = true;}}	 
		public Brush MinorGridlineBrush{get {return _minorgridlineBrush;} set { _minorgridLineBrushSet = true; _minorgridlineBrush = value;}}
		public Brush MajorGridlineBrush{get {return _majorgridLineBrush;} set { _majorgridLineBrushSet = true; _majorgridLineBrush = value;}}
		public long CutoverToExpValue{get {return _cutOverToExpValue;} set { _cutOverToExpValue = value; _cutOverToExpValueSet = true;}}
		public NumberFormat ValueDisplayFormat{get {return _valueDisplayFormat;} set { _valueDisplayFormatSet = true; _valueDisplayFormat = value;}}
		public string CustomValueDisplayFormat{get {return _customValueDisplayFormat;} set { _customValueDisplayFormatSet = true; _customValueDisplayFormat = value;}}
		public int DecimalPlaces{get {return _decimalPlaces;} set { _decimalPlaces = value; _decimalPlacesSet = true;}}
		public Brush Fill{get {return _fill;} set { _fill = value; _fillSet = true;}}
		public double LegendOpacity{get {return _legendOpacity;} set { _legendOpacitySet = true; _legendOpacity = value;}}
		public Brush Stroke{get {return _stroke;} set { _strokeSet = true; _stroke = value;}}
		public Brush XLegendBrush{get {return _Xlegendbrush;} set { _XlegendBrushSet = true; _Xlegendbrush = value;}}
		public Brush YLegendBrush{get {return _Ylegendbrush;} set { _YlegendBrushSet = true; _Ylegendbrush = value;}}
		public int XLegendFontSize{get {return _XlegendFontSize;} set { _XlegendFontSize = value; _XlegendFontSizeChanged = true;}}
		public int YLegendFontSize{get {return _YlegendFontSize;} set { _YlegendFontSize = value; _YlegendFontSizeChanged = true;}}
		public MinMaxSource MinMaxSource{get {return _minMaxSource;} set { _minMaxSource = value; _minMaxSourceChanged = true;}} 
		public double MajorXGridlineThickness{get {return _majorXGridlineThickness;} set { _majorXGridlineThickness = value; _majorXGridlineThicknessChanged = true;}}
		public double MajorYGridlineThickness{get {return _majorYGridlineThickness;} set { _majorYGridlineThickness = value; _majorYGridlineThicknessChanged = true;}}
		public double MinorXGridlineThickness{get {return _minorXGridlineThickness;} set { _minorXGridlineThickness = value; _minorXGridlineThicknessChanged = true;}}
		public double MinorYGridlineThickness{get {return _minorYGridlineThickness;} set { _minorYGridlineThickness = value; _minorYGridlineThicknessChanged = true;}}
		public LineStyle MajorXGridlineStyle{get {return _majorXGridLineStyle;} set { _majorXGridLineStyle = value; _majorXGridLineStyleChanged = true;}}
		public LineStyle MajorYGridlineStyle{get {return _majorYGridlineStyle;} set { _majorYGridlineStyle = value; _majorYGridlineStyleChanged = true;}}
		public LineStyle MinorXGridlineStyle{get {return _minorXGridlineStyle;} set { _minorXGridlineStyle = value; _minorXGridlineStyleChanged = true;}}
		public LineStyle MinorYGridlineStyle{get {return _minorYGridlineStyle;} set { _minorYGridlineStyle = value; _minorYGridlineStyleChanged = true;}}
		public int NumXAxisMajorGridlines{get {return _numXAxisMajorGridlines;} set { _numXAxisMajorGridlines = value; _numXAxisMajorGridlinesChanged = true;}}
		public int NumYAxisMajorGridlines{get {return _numYAxisMajorGridlines;} set { _numYAxisMajorGridlines = value; _numYAxisMajorGridlinesChanged = true;}}
		public int NumXAxisMinorGridlines{get {return _numXAxisMinorGridlines;} set { _numXAxisMinorGridlines = value; _numXAxisMinorGridlinesChanged = true;}}
		public int NumYAxisMinorGridlines{get {return _numYAxisMinorGridlines;} set { _numYAxisMinorGridlines = value; _numYAxisMinorGridlinesChanged = true;}}
		public TimeFormat TimeDisplayFormat{get {return _timeDisplayFormat;} set { _timeDisplayFormatSet = true; _timeDisplayFormat = value;}}
		public string CustomTimeFormat{get {return _customTimeFormat;} set { _customTimeFormatSet = true; _customTimeFormat = value;}}
		public PlotScrollMode PlotScrollMode{get {return _plotScrollMode;} set { _plotScrollMode = value; _plotScrollModeSet = true;}}
		public bool DisplayMilliseconds{get {return _displayMilliseconds;} set {_displayMilliseconds = value;_displayMillisecondsSet = true;}}
		public bool DisplaySelectionBar{get {return _displaySelectionBar;} set {_displaySelectionBar = value;_displaySelectionBarSet = true;}}
		public bool DisplayDayMonYear{get {return _displayDayMonYear;} set {_displayDayMonYear = value;_displayDayMonYearSet = true;}}		
		/// <summary>
		/// Unlike the settings around it, this setter raises no flag.
		/// </summary>
		public Brush GridlineColor{get {return _gridLineColor;} set {_gridLineColor = value;}}
		public DateTime DisplayStart{get {return _displayStart;}set {_displayStart = value;_displayStartSet = true;}}
		/// <summary>
		/// The getter converts the start to UTC and formats it with the invariant culture; the
		/// setter parses with the invariant culture and converts to local time. A string with no
		/// offset parses as Unspecified, which ToLocalTime treats as UTC, so reading and then
		/// writing the string returns the same instant but drops sub-second parts. An unparsable
		/// string throws FormatException before the field is assigned, so the field and its flag
		/// keep their old state.
		/// </summary>
		public string DisplayStartString{get {return _displayStart.ToUniversalTime().ToString(CultureInfo.InvariantCulture);}set {_displayStart = Convert.ToDateTime(value, CultureInfo.InvariantCulture).ToLocalTime();_displayStartSet = true;}}
		public TimeSpan DisplayDuration{get {return _displayDuration;}set {_displayDuration = value;_displayDurationSet = true;}}
		/// <summary>
		/// Seconds view of DisplayDuration: the default reads 30, and writing 90 stores one and a
		/// half minutes and raises the same flag as DisplayDuration.
		/// </summary>
		public double DisplayDurationSeconds{get {return _displayDuration.TotalSeconds;}set { _displayDuration = TimeSpan.FromSeconds(value);_displayDurationSet = true;}}
		public FontFamily LegendFont{get{return _legendFont;} set{_legendFont = value;}}
		public int LegendFontSize{get{return _legendFontSize;} set{_legendFontSize = value;}}
		/// <summary>
		/// Copies gridline counts and styles, the legend and stroke brushes, legend opacity,
		/// gridline brushes, decimal places, fill and value formats for each one not yet set. The
		/// eight count and style values are written straight to their fields, so their flags stay
		/// clear and a later copy can replace them again. The rest go through the public setters,
		/// which raise their flags, so a later copy leaves them alone. A null source throws as soon
		/// as any checked flag is clear.
		/// </summary>
		public void ShallowCopyA(ChartViewInfo chartViewInfo)
		{
			if (!_numXAxisMajorGridlinesChanged)
				_numXAxisMajorGridlines = chartViewInfo.NumXAxisMajorGridlines;
			if (!_numXAxisMinorGridlinesChanged)	
				_numXAxisMinorGridlines = chartViewInfo.NumXAxisMinorGridlines;
			if (!_numYAxisMajorGridlinesChanged)
				_numYAxisMajorGridlines = chartViewInfo.NumYAxisMajorGridlines;
			if (!_numYAxisMinorGridlinesChanged)	
				_numYAxisMinorGridlines = chartViewInfo.NumYAxisMinorGridlines;
			if (!_majorXGridLineStyleChanged)	
				_majorXGridLineStyle = chartViewInfo.MajorXGridlineStyle;
			if (!_majorYGridlineStyleChanged)	
				_majorYGridlineStyle = chartViewInfo.MajorYGridlineStyle;
			if (!_minorXGridlineStyleChanged)	
				_minorXGridlineStyle = chartViewInfo.MinorXGridlineStyle;
			if (!_minorYGridlineStyleChanged)	
				_minorYGridlineStyle = chartViewInfo.MinorYGridlineStyle;
			if (!_XlegendBrushSet)
				XLegendBrush = chartViewInfo.XLegendBrush;
			if (!_YlegendBrushSet)
				YLegendBrush = chartViewInfo.YLegendBrush;
			if (!_strokeSet)	
				Stroke = chartViewInfo.Stroke;
			if (!_legendOpacitySet)	
				LegendOpacity = chartViewInfo.LegendOpacity;
			if (!_majorgridLineBrushSet)	
				MajorGridlineBrush = chartViewInfo.MajorGridlineBrush;	
			if (!_minorgridLineBrushSet)	
				MinorGridlineBrush = chartViewInfo.MinorGridlineBrush;	
			if (!_decimalPlacesSet)	
				DecimalPlaces = chartViewInfo.DecimalPlaces;	
			if (!_fillSet)	
				Fill = chartViewInfo.Fill;	
			if (!_customValueDisplayFormatSet)	
				CustomValueDisplayFormat = chartViewInfo.CustomValueDisplayFormat;
			if (!_valueDisplayFormatSet)	
				ValueDisplayFormat = chartViewInfo.ValueDisplayFormat;
		}

		/// <summary>
		/// Copies XMax, YMin, YMax, the exponent cutover, legend options, refresh interval, axis
		/// legend font sizes, MinMaxSource and the four gridline thicknesses for each one not yet
		/// set. All of them go through the public setters, so every flag checked here is true once
		/// the call returns. Example: if only YMax was set to 50, the target keeps 50 and takes
		/// XMax and YMin from the source.
		/// </summary>
		public void ShallowCopyB(ChartViewInfo chartViewInfo)
		{
			if (!_XMaxSet)	
				XMax = chartViewInfo.XMax;
			if (!_YMinSet)	
				YMin = chartViewInfo.YMin;	
			if (!_YMaxSet)	
				YMax = chartViewInfo.YMax;	
			if (!_cutOverToExpValueSet)	
				CutoverToExpValue = chartViewInfo.CutoverToExpValue;	
			if (!_legendVisibilitySet) 
				LegendVisibility = chartViewInfo.LegendVisibility;
			if (!_maxVislbeLegendItemsSet)	
				MaxVisibleLegendItems = chartViewInfo.MaxVisibleLegendItems;
			if (!_maxLegendTextLengthSet)	
				MaxLegendTextLength = chartViewInfo.MaxLegendTextLength;
			if (!_legendPositionSet)	
				LegendPosition = chartViewInfo.LegendPosition;
			if (!_legendDisplayFormatSet)	
				LegendDisplayFormat = chartViewInfo.LegendDisplayFormat;
			if (!_refreshIntervalSet)	
				RefreshInterval = chartViewInfo.RefreshInterval;
			if (!_XlegendFontSizeChanged)	
				XLegendFontSize = chartViewInfo.XLegendFontSize;
			if (!_YlegendFontSizeChanged)	
				YLegendFontSize = chartViewInfo.YLegendFontSize;
			if (!_minMaxSourceChanged)	
				MinMaxSource = chartViewInfo.MinMaxSource;
			if (!_majorXGridlineThicknessChanged)	
				MajorXGridlineThickness = chartViewInfo.MajorXGridlineThickness;	
			if (!_majorYGridlineThicknessChanged)	
				MajorYGridlineThickness = chartViewInfo.MajorYGridlineThickness;	
			if (!_minorXGridlineThicknessChanged)	
				MinorXGridlineThickness = chartViewInfo.MinorXGridlineThickness;	
			if (!_minorYGridlineThicknessChanged)	
				MinorYGridlineThickness = chartViewInfo.MinorYGridlineThickness;	
		}
		/// <summary>
		/// Copies the time window, the time formats, scroll mode, the millisecond, selection bar
		/// and date toggles, XMin and the Y-scale options for each one not yet set. XMin is copied
		/// here rather than next to XMax in ShallowCopyB, so calling only ShallowCopyB inherits
		/// just one end of the X range. Like ShallowCopyB, it assigns through the setters and
		/// raises each flag it fills.
		/// </summary>
		public void ShallowCopyC(ChartViewInfo chartViewInfo)
		{
			if (!_displayDurationSet)	
				DisplayDuration = chartViewInfo.DisplayDuration;	
			if (!_displayStartSet)	
				DisplayStart = chartViewInfo.DisplayStart;	
			if (!_timeDisplayFormatSet)	
				TimeDisplayFormat = chartViewInfo.TimeDisplayFormat;	
			if (!_customTimeFormatSet)	
				CustomTimeFormat = chartViewInfo.CustomTimeFormat;	
			if (!_plotScrollModeSet)	
				PlotScrollMode = chartViewInfo.PlotScrollMode;	
			if (!_displayMillisecondsSet)	
				DisplayMilliseconds = chartViewInfo.DisplayMilliseconds;	
			if (!_displaySelectionBarSet)	
				DisplaySelectionBar = chartViewInfo.DisplaySelectionBar;	
			if (!_displayDayMonYearSet)	
				DisplayDayMonYear = chartViewInfo.DisplayDayMonYear;	
			if (!_XMinSet)	
				XMin = chartViewInfo.XMin;		
			if (!_ShowYScaleAsPcntSet)	
				ShowYScaleAsPercent = chartViewInfo.ShowYScaleAsPercent;	
			if (!_YScaleOptionSet)	
				YScaleOption = chartViewInfo.YScaleOption;
			if (!_YScaleBasePenSet)	
				YScaleBasePen = chartViewInfo.YScaleBasePen;	
		}
		/// <summary>
		/// Since the three parts cover separate settings, their order does not matter. If this is
		/// called twice with different sources, the second source replaces only the eight gridline
		/// count and style values, because the first call raised the flag of every other value it
		/// copied.
		/// </summary>
		public void ShallowCopy(ChartViewInfo chartViewInfo)
		{
			this.ShallowCopyA(chartViewInfo);
			this.ShallowCopyB(chartViewInfo);
			this.ShallowCopyC(chartViewInfo);
		}
	}
}
