namespace ObraTra.Client.Trend
{
    using System;

    /// <summary>
    /// Handles rules and characteristics relating to the handling of excess data
    /// for a specific pen.  Overrides the TrendManagementRule for the pen data.
    /// </summary>
    public class PenManagementInfo
    {
        /// <summary>
        /// Initializes a new instance of the PenManagementInfo class
        /// </summary>
        public PenManagementInfo()
        {
        }

        /// <summary>
        /// Gets or sets the Properties for this pen management info
        /// </summary>
        private Properties _properties = new Properties(true);
        /// <summary>
        /// Registered with the property manager at construction, through Properties(true).
        /// </summary>
        public Properties Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        /// <summary>
        /// Gets or sets the soft limit relating to time
        /// </summary>
        public TimeSpan MaximumTimeSoft
        {
            get { return _maximumTimeSoft; }
            set { _maximumTimeSoft = value; }
        }

        /// <summary>
        /// Gets or sets the hard/excess limit relating to time
        /// </summary>
        public TimeSpan MaximumTimeHard
        {
            get { return _maximumTimeHard; }
            set { _maximumTimeHard = value; }
        }

        /// <summary>
        /// Gets or sets the soft limit relating to size
        /// </summary>
        private int _maximumSizeSoft = 1000;
        /// <summary>
        /// Default size limits are 1000 points soft and 1200 points hard. Both time limits default
        /// to one hour.
        /// </summary>
        public int MaximumSizeSoft
        {
            get { return _maximumSizeSoft; }
            set { _maximumSizeSoft = value; }
        }

        /// <summary>
        /// Gets or sets the hard/excess limit relating to size
        /// </summary>
        private int _maximumSizeHard = 1200;
        public int MaximumSizeHard
        {
            get { return _maximumSizeHard; }
            set { _maximumSizeHard = value; }
        }

        /// <summary>
        /// Gets or sets what should be done about the extra data which exceeds the hard limit
        /// </summary>
        private ExcessDataAction _excessDataAction;
        /// <summary>
        /// This starts at the enum's default (zero) member until it is set.
        /// </summary>
        public ExcessDataAction ExcessDataAction
        {
            get { return _excessDataAction; }
            set { _excessDataAction = value; }
        }
        
        /// <summary>
        /// Contains the time value when the soft limit is reached. Note that
        /// this is a TimeSpan, so we also need to have a start time.
        /// </summary>
        private TimeSpan _maximumTimeSoft = TimeSpan.FromHours(1);
        
        /// <summary>
        /// Contains the time value when the hard limit is reached. Note that
        /// this is a TimeSpan, so we also need to have a start time.
        /// </summary>
        private TimeSpan _maximumTimeHard = TimeSpan.FromHours(1);
    }
}
