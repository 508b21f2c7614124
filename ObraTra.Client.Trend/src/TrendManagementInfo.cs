namespace ObraTra.Client.Trend
{
    using System;

    /// <summary>
    /// Handles rules and characteristics relating to the handling of excess data
    /// </summary>
    public class TrendManagementInfo
    {
        /// <summary>
        /// Gets or sets the size to block data
        /// </summary>
        private int _blockSize = 50;
        /// <summary>
        /// Default block size is 50 points.
        /// </summary>
        public int BlockSize
        {
            get { return _blockSize; }
            set { _blockSize = value; }
        }

        /// <summary>
        /// Gets or sets the Properties for this trend management object
        /// </summary>
        private Properties _properties = new Properties(true);
        public Properties Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        /// <summary>
        /// Gets or sets the soft limit relating to time
        /// </summary>
        private TimeSpan _maximumTimeSoft = TimeSpan.FromHours(1);
        public TimeSpan MaximumTimeSoft
        {
            get { return _maximumTimeSoft; }
            set { _maximumTimeSoft = value; }
        }

        /// <summary>
        /// Gets or sets the hard/excess limit relating to time
        /// </summary>
        private TimeSpan _maximumTimeHard = TimeSpan.FromHours(1);
        public TimeSpan MaximumTimeHard
        {
            get { return _maximumTimeHard; }
            set { _maximumTimeHard = value; }
        }

        /// <summary>
        /// Gets or sets the interval in ms between subsequent refreshes (i.e. polling)
        /// </summary>
        private double _refreshInterval = 2000;
        /// <summary>
        /// Milliseconds between polls. The default is every 2 seconds.
        /// </summary>
        public double RefreshInterval
        {
            get { return _refreshInterval; }
            set { _refreshInterval = value; }
        }

        /// <summary>
        /// Gets or sets the hard/excess limit relating to size
        /// </summary>
        private int _maximumSizeHard = 600;
        /// <summary>
        /// Default hard limit is 600 points. The soft limit of 400 sits below it.
        /// </summary>
        public int MaximumSizeHard
        {
            get { return _maximumSizeHard; }
            set { _maximumSizeHard = value; }
        }
        
        /// <summary>
        /// Gets or sets the slightly smaller limit which applies to the middle of the series
        /// </summary>
        private int _maximumSizeSoft = 400;
        public int MaximumSizeSoft
        {
            get { return _maximumSizeSoft; }
            set { _maximumSizeSoft = value; }
        }

        /// <summary>
        /// Gets or sets the size by which to trim this trend when it exceeds the hard limit
        /// </summary>
        private int _trimSize = 100;
        /// <summary>
        /// By default, a trend over the hard limit is trimmed by 100 points.
        /// </summary>
        public int TrimSize
        {
            get { return _trimSize; }
            set { _trimSize = value; }
        }

        /// <summary>
        /// Gets or sets the warning count - number of warnings to show corresponding
        /// to reaching a soft limit
        /// </summary>
        private int _warningCount;
        /// <summary>
        /// Defaults are 0 warnings and warnings off.
        /// </summary>
        public int WarningCount
        {
            get { return _warningCount; }
            set { _warningCount = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show warnings or not
        /// </summary>
        private bool _showWarnings;
        public bool ShowWarnings
        {
            get { return _showWarnings; }
            set { _showWarnings = value; }
        }

        /// <summary>
        /// Gets or sets what should be done about the extra data which exceeds the hard limit
        /// </summary>
        private ExcessDataAction _excessDataAction;
        public ExcessDataAction ExcessDataAction
        {
            get { return _excessDataAction; }
            set { _excessDataAction = value; }
        }

        /// <summary>
        /// Initializes a new instance of the TrendManagementInfo class
        /// </summary>
        public TrendManagementInfo()
        {
        }
    }
}
