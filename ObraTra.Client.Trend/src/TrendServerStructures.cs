using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Windows;

namespace ObraTra.Client.Trend
{
    #region Message
    /// <summary>
    /// History Item Structure
    /// </summary>
    [DataContract(Name = "hi")]
    public class HistoryItem
    {
        /// <summary>
        /// Trend Name
        /// </summary>
        [DataMember(Name = "n")]
        public string Name { get; set; }

        /// <summary>
        /// Old Trend format modifier
        /// </summary>
        [DataMember(Name = "m")]
        public string Modifier { get; set; }

        /// <summary>
        /// Maximum
        /// </summary>
        [DataMember(Name = "max")]
        public double Maximum { get; set; }

        /// <summary>
        /// Minimum
        /// </summary>
        [DataMember(Name = "min")]
        public double Minimum { get; set; }

        /// <summary>
        /// DataStreamType
        /// </summary>
        [DataMember(Name = "t")]
        public HistoryDataStreamType DataStreamType { get; set; }

        /// <summary>
        /// SimulationStreamType in case the data stream is simulation
        /// </summary>
        [DataMember(Name = "st")]
        public SimulationStreamType SimulationStreamType { get; set; }

        /// <summary>
        /// Collection of simulation parameters each in the form of key=value
        /// </summary>
        [DataMember(Name = "sp")]
        public List<SimulationParameter> SimulationParameters { get { return _simulationParameters; } }

        /// <summary>
        /// Collection of Values Returned from Historian
        /// </summary>
        [DataMember(Name = "v")]
        public List<DataPointItem> Values { get { return _values; } }

        /// <summary>
        /// Both collections are created up front and have no setter, so callers add to them rather
        /// than replace them.
        /// </summary>
        private List<SimulationParameter> _simulationParameters = new List<SimulationParameter>();
        private List<DataPointItem> _values = new List<DataPointItem>();
    }


    /// <summary>
    /// Data Point Info
    /// </summary>
    [DataContract(Name = "dpi")]
    public class DataPointItem
    {
        /// <summary>
        /// Value
        /// </summary>
        [DataMember(Name = "v")]
        public string Value { get; set; }

        /// <summary>
        /// Time
        /// </summary>
        [DataMember(Name = "t")]
        public DateTime Timestamp { get; set; }


        /// <summary>
        /// Get the Data Point Value as a double value
        /// </summary>
        public double DoubleValue
        {
            get
            {
                // This converts on every read using invariant culture. A null Value gives 0, and
                // text that is not a number throws FormatException.
                return Convert.ToDouble(Value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// DataErrorCode
        /// </summary>
        [DataMember(Name = "e")]
        public DataErrorCode ErrorCode { get; set; }

        /// <summary>
        /// Default constructor for serializer.
        /// </summary>
        public DataPointItem()
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        public DataPointItem(DateTime time, double value)
        {
            Timestamp = time;
            // Storing the value as invariant text makes DoubleValue read it back the same way
            // whatever the client culture is.
            Value = value.ToString(CultureInfo.InvariantCulture);
            ErrorCode = DataErrorCode.NoError;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DataPointItem(DateTime time, string value, DataErrorCode errorCode)
        {
            Timestamp = time;
            Value = value;
            ErrorCode = errorCode;
        }

    }
    #endregion

    #region LiveData
    /// <summary>
    /// LiveData Messages
    /// </summary>
    [DataContract(Name = "ld")]
    public class LiveData
    {
        private string _name;
        private string _group;
        private int _status;
        /// <summary>
        /// The server time is kept as raw text and is not parsed here.
        /// </summary>
        private string _now;

        /// <summary>
        /// Name of the resource
        /// </summary>
        [DataMember(Name = "n")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Name of the Group whose datapoints are being returned
        /// </summary>
        [DataMember(Name = "g")]
        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }

        /// <summary>
        /// Provides the results of the action/task and if that involves Error condition - the error message is specified 
        /// </summary>
        [DataMember(Name = "s")]
        public int Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Server Timestamp
        /// </summary>
        [DataMember(Name = "t")]
        public string Now
        {
            get { return _now; }
            set { _now = value; }
        }

        /// <summary>
        /// List of the dataitems for the group
        /// </summary>
        [DataMember(Name = "i")]
        public List<LiveDataItem> Items { get { return _items; } }
        /// <summary>
        /// The list exists from construction, so an empty live message gives an empty Items rather
        /// than null.
        /// </summary>
        private List<LiveDataItem> _items = new List<LiveDataItem>();
    }
    #endregion LiveData

    #region LiveDataItem
    /// <summary>
    /// Data item inside LiveData
    /// </summary>
    [DataContract(Name = "di")]
    public class LiveDataItem
    {
        private string _itemName;
        private string _value;
        private string _ts;

        /// <summary>
        /// Datapoint Name
        /// </summary>
        [DataMember(Name = "n")]
        public string Name
        {
            get { return _itemName; }
            set { _itemName = value; }
        }

        /// <summary>
        /// Value
        /// </summary>
        [DataMember(Name = "v")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Timestamp at which this value was changed
        /// </summary>
        [DataMember(Name = "t")]
        public string Timestamp
        {
            get { return _ts; }
            set { _ts = value; }
        }

        /// <summary>
        /// History of Values
        /// </summary>
        [DataMember(Name = "h")]
        public List<LiveDataHistoryItem> History { get { return _history; } }
        private List<LiveDataHistoryItem> _history = new List<LiveDataHistoryItem>();
    }
    #endregion LiveDataItem

    /// <summary>
    /// Data item item for LiveData
    /// </summary>
    [DataContract(Name = "hi")]
    public class LiveDataHistoryItem
    {
        private string _name;
        private string _value;
        private string _ts;

        /// <summary>
        /// Datapoint Name
        /// </summary>
        [DataMember(Name = "n")]
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Value
        /// </summary>
        [DataMember(Name = "v")]
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Timestamp at which this value was changed
        /// </summary>
        [DataMember(Name = "t")]
        public string TS
        {
            get { return _ts; }
            set { _ts = value; }
        }
    }

    #region HistoryGroup
    /// <summary>
    /// History Group Structure
    /// </summary>
    [DataContract(Name = "hg")]
    public class HistoryGroup
    {
        /// <summary>
        /// Duration
        /// </summary>
        [DataMember(Name = "dur")]
        public long Duration { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [DataMember(Name = "n")]
        public string Name { get; set; }

        /// <summary>
        /// Items that belong to this group
        /// </summary>
        [DataMember(Name = "i")]
        public List<HistoryItem> Items { get { return _items; } }
        /// <summary>
        /// This is created eagerly so that groups can be filled without a null check.
        /// </summary>
        private List<HistoryItem> _items = new List<HistoryItem>();
        
        /// <summary>
        /// Children of the Group
        /// </summary>
        [DataMember(Name = "c")]
        public List<HistoryGroup> Children { get { return _children; } }
        /// <summary>
        /// Children make the groups a tree, and each child can hold its own items and children.
        /// </summary>
        private List<HistoryGroup> _children = new List<HistoryGroup>();
    }
    #endregion

    #region HistoryEnumSet
    /// <summary>
    /// Descriptor of enumeration set
    /// </summary>
    [DataContract(Name = "hes")]
    public class HistoryEnumSet
    {
        /// <summary>
        /// Name of the Enum Set
        /// </summary>
        [DataMember(Name = "n")]
        public string Name { get; set; }

        /// <summary>
        /// Individual item lists. Each item list has a name of its enumeration type
        /// </summary>
        [DataMember(Name = "i")]
        private List<HistoryItems> _items = new List<HistoryItems>();

        /// <summary>
        /// Items contained in the set
        /// </summary>
        public List<HistoryItems> Items { get { return _items; } }
    }

    /// <summary>
    /// Enumeration set for text
    /// </summary>
    [DataContract(Name = "he")]
    public class HistoryItems
    {
        /// <summary>
        /// Name of the enumeration set
        /// </summary>
        [DataMember(Name = "n")]
        public string Name { get; set; }

        /// <summary>
        /// Type of the enumeration. ex: Intent, Class, State etc
        /// </summary>
        [DataMember(Name = "et")]
        public string EnumerationType { get; set; }

        /// <summary>
        /// Value description pairs
        /// </summary>
        private List<HistoryEnumItem> _items = new List<HistoryEnumItem>();

        /// <summary>
        /// Value and Description Pairs
        /// </summary>
        [DataMember(Name = "i")]
        public List<HistoryEnumItem> Items { get { return _items; } }
    }

    /// <summary>
    /// Enumeration item with value and description
    /// </summary>
    [DataContract(Name = "hei")]
    public class HistoryEnumItem
    {
        /// <summary>
        /// Numeric value of the attribute
        /// </summary>
        [DataMember(Name = "n")]
        public string Name { get; set; }

        /// <summary>
        /// Description of the attribute. 
        /// </summary>        
        [DataMember(Name = "v")]
        public string Value { get; set; }
    }
    #endregion

    #region PenMessages
    /// <summary>
    /// PenBoot
    /// </summary>
    [DataContract(Name = "pb")]    
    public class PenBoot
    {
        /// <summary>
        /// Client Name
        /// </summary>
        [DataMember(Name = "n")]
        public string Name { get; set; }
    }

    /// <summary>
    /// Pen - describes a pen just like the web service
    /// </summary>
    [DataContract(Name = "p")]
    public struct PenData
    {
        /// <summary>
        /// Name
        /// </summary>
        [DataMember(Name = "n")]
        public string Name { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember(Name = "d")]
        public string Description { get; set; }

        /// <summary>
        /// Max
        /// </summary>
        [DataMember(Name = "x")]
        public double Maximum { get; set; }

        /// <summary>
        /// Min
        /// </summary>
        [DataMember(Name = "i")]
        public double Minimum { get; set; }

        /// <summary>
        /// StrokeThickness
        /// </summary>
        [DataMember(Name = "st")]
        public double StrokeThickness { get; set; }

        /// <summary>
        /// StrokeThicknessMaximizedDelta
        /// </summary>
        [DataMember(Name = "stm")]
        public double StrokeThicknessMaximizedDelta { get; set; }

        /// <summary>
        /// Color
        /// </summary>
        [DataMember(Name = "c")]
        public string Color { get; set; }

        /// <summary>
        /// Tag
        /// </summary>
        [DataMember(Name = "t")]
        public string Tag { get; set; }

        /// <summary>
        /// DataRate
        /// </summary>
        [DataMember(Name = "r")]
        public int DataRate { get; set; }

        /// <summary>
        /// Dashes
        /// </summary>
        [DataMember(Name = "da")]
        public double[] Dashes { get; set; }
    }

    #endregion

    #region Group

    /// <summary>
    /// Group
    /// </summary>
    [DataContract(Name = "g")]
    public struct GroupData
    {
        /// <summary>
        /// Name
        /// </summary>
        [DataMember(Name = "n")]
        public string Name { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description{ get; set; }
    }

    /// <summary>
    /// Group
    /// </summary>
    [DataContract(Name = "m")]
    public struct GroupMembership
    {
        /// <summary>
        /// User
        /// </summary>
        [DataMember(Name = "u")]
        public string User { get; set; }
        /// <summary>
        /// Group
        /// </summary>
        [DataMember(Name = "g")]
        public string Group { get; set; }
    }

    /// <summary>
    /// Duration Message
    /// </summary>
    [DataContract(Name = "d")]
    public class Duration : Msg
    {
        /// <summary>
        /// Area
        /// </summary>
        [DataMember(Name = "a")]
        public string Area { get; set; }

        /// <summary>
        /// Model
        /// </summary>
        [DataMember(Name = "m")]
        public string Model { get; set; }

        /// <summary>
        /// Tag
        /// </summary>
        [DataMember(Name = "t")]
        public string Tag { get; set; }

        /// <summary>
        /// Start
        /// </summary>
        [DataMember(Name = "s")]
        public DateTime Start { get { return _start; } set { _start = value; } }
        /// <summary>
        /// Start and End both default to the UTC time of construction, which gives a zero-length
        /// span until they are set. Milliseconds are carried separately in StartMilliseconds and
        /// EndMilliseconds.
        /// </summary>
        private DateTime _start = DateTime.Now.ToUniversalTime();

        /// <summary>
        /// StartMilliseconds
        /// </summary>
        [DataMember(Name = "sms")]
        public int StartMilliseconds { get; set; }

        /// <summary>
        /// End
        /// </summary>
        [DataMember(Name = "e")]
        public DateTime End { get { return _end; } set { _end = value; } }
        private DateTime _end = DateTime.Now.ToUniversalTime();

        /// <summary>
        /// EndMilliseconds
        /// </summary>
        [DataMember(Name = "ems")]
        public int EndMilliseconds { get; set; }
    }
    #endregion

    /// <summary>
    /// Structure of the group time span, stored in seconds.
    /// </summary>
    public struct GroupTimeSpan
    {
        /// <summary>
        /// Start time
        /// </summary>
        public long StartDate { get; set; }
        /// <summary>
        /// Start time ms
        /// </summary>
        public int StartMS { get; set; }
        /// <summary>
        /// End time
        /// </summary>
        public long EndDate { get; set; }
        /// <summary>
        /// End time ms
        /// </summary>
        public int EndMS { get; set; }
    }
}
