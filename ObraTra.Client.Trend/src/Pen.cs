using System;
using System.Windows;
using System.Windows.Media;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;
using System.Globalization;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Establishes a connection to a specific data input source such as FactoryTalkHistorian or Live150
    /// </summary>
    public class Pen
    {
        #region Private data

        private Properties _properties;
        private List<SubscriptionEntry> _subscriptions;
        private ChartViewInfo _chartViewInfo;
        private TrendType _trendType;
        private PenMarker _penMarker;
        private PenType _penType;
        private int _maxMarkers;
        private int _compressionStart;
        private string _customMarkerText;
        private Brush _fill;
        private double _max;
        private double _min;
        private LineStyle _lineStyle;
        private double _opacity;
        private int _resolution;
        private string _valueFormat;
        private Visibility _penTipVisibility;
        private string _app;
        private string _description;
        private PenManagementInfo _penManagement;
        private string _expression;
        private TrendManagementInfo _trendManagement;
        private string _tag;

        #endregion

        #region All public properties

        /// <summary>
        /// Gets or sets the user or UI defined properties of the pen, which are a collection of key/value pairs
        /// </summary>
        public Properties Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        /// <summary>
        /// Gets or sets a reference to the subscription which provides the data for this pen
        /// </summary>
        public List<SubscriptionEntry> Subscriptions
        {
            get { return _subscriptions; }
            set { _subscriptions = value; }
        }

        /// <summary>
        /// Assigns the created instance of the subscription with the corresponding subscription entry
        /// </summary>
        /// <param name="subscriptionEntry">The subscription entry for the subscription instance</param>
        /// <param name="subscription">The instance of the subscription</param>
        /// <returns>True if the subscription entry was actually assigned or false if the subscription entry is not a part of this pen</returns>
        public bool AssignSubscriptionInstance(SubscriptionEntry subscriptionEntry, ISubscription subscription)
        {
            // SubscriptionEntry does not override Equals, so Contains and IndexOf match by
            // reference. Only the same instance that was added to this pen is found.
            if (_subscriptions.Contains(subscriptionEntry))
            {
                int index = _subscriptions.IndexOf(subscriptionEntry);
                _subscriptions[index].Instance = subscription;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets or sets the ChartView info, used to define parameters which are specific
        /// to a pen's display in a chart
        /// </summary>
        public ChartViewInfo ChartView
        {
            get { return _chartViewInfo; }
            set { _chartViewInfo = value; }
        }

        /// <summary>
        /// Gets or sets the TrendType, which describes how to request the data for this pen (historical data, current trend data, etc)
        /// </summary>
        public TrendType TrendType
        {
            get { return _trendType; }
            set { _trendType = value; }
        }

        /// <summary>
        /// Gets or sets the way the markers are drawn
        /// </summary>
        public PenMarker PenMarker
        {
            get { return _penMarker; }
            set { _penMarker = value; }
        }

        /// <summary>
        /// Gets or sets the pen type (trend or event pen) for this pen
        /// </summary>
        public PenType PenType
        {
            get { return _penType; }
            set { _penType = value; }
        }

        /// <summary>
        /// Gets or sets the maximum number of markers that should appear
        /// </summary>
        public int MaxMarkers
        {
            get { return _maxMarkers; }
            set { _maxMarkers = value; }
        }

        /// <summary>
        /// Gets or sets the compression start setting, which is used to decide at which zoom level the 
        /// pen's data will be compressed
        /// </summary>
        public int Compression
        {
            get { return _compressionStart; }
            set { _compressionStart = value; }
        }

        /// <summary>
        /// Gets or sets the custom marker text, which is the text to display
        /// if a custom marker is selected for this pen's data points
        /// </summary>
        public string CustomMarkerText
        {
            get { return _customMarkerText; }
            set { _customMarkerText = value; }
        }

        /// <summary>
        /// Gets or sets the visibility of the pen, either collapsed or visible
        /// </summary>
        public Visibility Visibility { get; set; }

        /// <summary>
        /// Gets or sets the fill of this pen, whether the trend is drawn as a filled trend,
        /// and if so, with what fill characteristics (color, gradients, patterns, etc.)
        /// </summary>
        public Brush Fill
        {
            get { return _fill; }
            set { _fill = value; }
        }

        /// <summary>
        /// Gets or sets the YMax - top of Y-axis scale - for this pen
        /// </summary>
        public double YMax
        {
            get { return _max; }
            set { _max = value; }
        }

        /// <summary>
        /// Gets or sets the YMin - bottom of Y-axis scale - for this pen
        /// </summary>
        public double YMin
        {
            get { return _min; }
            set { _min = value; }
        }

        /// <summary>
        /// Gets or sets the style of line for this trend (solid, dot, dash)
        /// </summary>
        public LineStyle LineStyle
        {
            get { return _lineStyle; }
            set { _lineStyle = value; }
        }

        /// <summary>
        /// Gets or sets the opacity of the pen data
        /// </summary>
        public double Opacity
        {
            get { return _opacity; }
            set { _opacity = value; }
        }

        /// <summary>
        /// Gets or sets the resolution of a trend, if this pen represents trend data, and
        /// is defined in milliseconds (the trend period)
        /// </summary>
        public int Resolution
        {
            get { return _resolution; }
            set { _resolution = value; }
        }

        /// <summary>
        /// Gets or sets the data format e.g. for Axis display
        /// </summary>
        public string ValueFormat
        {
            get { return _valueFormat; }
            set { _valueFormat = value; }
        }

        /// <summary>
        /// Gets or sets the visibility of the powerball drawn at the end of this trend
        /// </summary>
        public Visibility PenTipVisibility
        {
            get { return _penTipVisibility; }
            set { _penTipVisibility = value; }
        }

        /// <summary>
        /// Gets or sets the stroke thickness of the lines
        /// </summary>
        public double StrokeThickness { get; set; }

        /// <summary>
        /// Gets or sets the color of the pen
        /// </summary>
        public System.Windows.Media.Color Color { get; set; }

        /// <summary>
        /// Gets or sets the color of the compressed data points
        /// </summary>
        public System.Windows.Media.Color CompressedDataColor { get; set; }

        /// <summary>
        /// Gets or sets a value indicating how to connect the data points in the trend (should be set by the subscription)
        /// </summary>
        public DataPointConnection DataPointConnection { get; set; }

        /// <summary>
        /// Gets the Id, which is completely determined by the expression and the trend type 
        /// (the pen's id is really just this)
        /// </summary>
        public string Id
        {
            // Two pens with the same expression and trend type get the same Id. A null Expression
            // concatenates as empty.
            get { return Expression + TrendType.ToString(); }
        }

        /// <summary>
        /// Gets a value indicating whether the pen supports historical data
        /// </summary>
        public bool HasHistoricalData
        {
            get
            {
                // Returns true on the first historical entry. It reads Subscriptions directly, so
                // that list must not be null; the constructor sets it.
                foreach (SubscriptionEntry subscriptionEntry in Subscriptions)
                {
                    switch (subscriptionEntry.TrendType)
                    {
                        case ObraTra.Client.Trend.TrendType.VPClientHistoricalData:
                            return true;

                        case ObraTra.Client.Trend.TrendType.HistoricalData:
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the given server is a part of one of the subscriptions associated with this pen
        /// </summary>
        /// <param name="serverSet">The name of the server set to be checked, e.g. Default or the UUID of a server in a server group</param>
        /// <returns>True if the server's name is in the server name list for any of the subscriptions associated with this pen</returns>
        public bool HasServerInSet(string serverSet)
        {
            // Exact, case-sensitive comparison against each entry's ServerSet. An empty list gives
            // false.
            foreach (SubscriptionEntry subscriptionEntry in Subscriptions)
            {
                if (subscriptionEntry.ServerSet == serverSet)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets or sets the title, which is, by default, used along with the description from the DAT file to describe the data of this pen
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the group, a string, which if formatted as XML, this will represent a hierarchical title in the legend
        /// (though this scheme no longer the only criterion for organizing and grouping the legend, it can still apply)
        /// </summary>
        public string Group { get; set; }

        /// <summary>
        /// Gets or sets the area, i.e. the plant area or the area that this data covers or applies to (used for organization, 
        /// though no longer the primary criterion)
        /// </summary>
        public string Area { get; set; }

        /// <summary>
        /// Gets or sets the application path, which usually is where this pen's tag is located in a hierarchical list of tags
        /// that are outside the server
        /// </summary>
        public string App
        {
            get { return _app; }
            set { _app = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the pen is filled
        /// </summary>
        public bool Filled { get; set; }

        /// <summary>
        /// Gets a string representing the color of the pen for XML serialization
        /// </summary>
        public string PenColor
        {
            get
            {
                return Color.ToString();
            }
        }

        /// <summary>
        /// Gets a string representing the color of the data points that should be compressed in the trend display
        /// </summary>
        public string CompressedDataPenColor
        {
            get
            {
                return CompressedDataColor.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the pen's description
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Gets or sets the PenManagement, an object that handles 
        /// data when soft limits are reached
        /// </summary>
        public PenManagementInfo PenManagement
        {
            get { return _penManagement; }
            set { _penManagement = value; }
        }

        /// <summary>
        /// Gets or sets an escaped version of the expression (the expression to be
        /// send to the server - this identifies the data series for the pen) for 
        /// the purposes of storing this as an attribute in a DAT file, which is in XML,
        /// using this means that quotes and ampersands don't break the XML
        /// </summary>
        public string EscapedExpression
        {
            // Regex.Escape escapes regex metacharacters and whitespace, and Unescape reverses
            // this, so setting and then getting round-trips the text.
            get { return _expression == null ? null : Regex.Escape(_expression); }
            set { _expression = Regex.Unescape(value); }
        }

        /// <summary>
        /// Gets or sets the Expression, the expression used to identify the data of this pen
        /// (assuming it is paired with a server, similar to a mapping).  The expression
        /// could be used to represent a Value Quality Timestamp (VQT) or a finite expression
        /// for an equation, for example.
        /// </summary>
        public string Expression
        {
            get { return _expression; }
            set { _expression = value; }
        }

        public string ParsedExpression { get; set; }

        /// <summary>
        /// Gets or sets the TrendManagementInfo, used to deal with situations when
        /// the trend gets too long
        /// </summary>
        public TrendManagementInfo TrendManagement
        {
            get { return _trendManagement; }
            set { _trendManagement = value; }
        }

        /// <summary>
        /// Gets or sets an XML escaped version of the TAG, for purposes of placing the Tag 
        /// in an attribute when working with XML (such as a DAT file)
        /// </summary>
        public string EscapedTag
        {
            // Same escape and unescape round trip as EscapedExpression, applied to the tag.
            get { return _tag == null ? null : Regex.Escape(_tag); }
            set { _tag = Regex.Unescape(value); }
        }

        /// <summary>
        /// Gets or sets the TAG, i.e. the real time point that this object represents
        /// </summary>
        public string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the Pen class
        /// </summary>
        public Pen()
        {
            // the properties object registers itself with the properties module
            // automatically on instantiation
            _properties = new Properties(true);
            // This starts empty. Entries are added later and bound to instances through
            // AssignSubscriptionInstance.
            _subscriptions = new List<SubscriptionEntry>();
            _chartViewInfo = new ChartViewInfo();
            // Pens request historical data unless they are told otherwise.
            _trendType = ObraTra.Client.Trend.TrendType.HistoricalData; // sensible default, I think for most cases
            _maxMarkers = 100; // default, not sure what to choose
            _compressionStart = 500;
            _customMarkerText = "x";
            // The default fill is translucent green, independent of the Opacity property below.
            _fill = new SolidColorBrush(Colors.Green) { Opacity = 0.73 }; // default
            // NaN limits mean no fixed Y scale has been set for this pen.
            _max = double.NaN;
            _min = double.NaN;
            _lineStyle = LineStyle.Solid;
            _opacity = 0.5;
            // The resolution is in milliseconds, so the default is one sample period per second.
            _resolution = 1000;
            _valueFormat = ".####";
            _app = "$App";
            _description = "<Description not entered>";
        }

        /// <summary>
        /// Gets the text to display when a data point's value is displayed
        /// </summary>
        /// <param name="value">the value of the data point in question</param>
        /// <returns>the text to display, formatted according to configuration</returns>
        public string ValueText(double value)
        {
            // The decimal format string (read only for the Decimal format) is built on each call from
            // the current DecimalPlaces, so later changes are shown: 3 places give "0.000".
            return UIUtility.DisplayValueAsText(value, ChartView.ValueDisplayFormat, "0." + new string('0', ChartView.DecimalPlaces), ChartView.CutoverToExpValue, ChartView.CustomTimeFormat);
        }

        /// <summary>
        /// Gets or sets the chart panel this pen is associated with
        /// </summary>
        private int _chartPanel;
        /// <summary>
        /// Index of the chart panel this pen is drawn in. The default is 0.
        /// </summary>
        public int ChartPanel
        {
            get
            {
                return _chartPanel;
            }
            set
            {
                _chartPanel = value;
            }
        }
    }
}
