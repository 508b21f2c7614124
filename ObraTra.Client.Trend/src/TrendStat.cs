namespace ObraTra.Client.Trend
{
    using System;

    /// <summary>
    /// Describes information and statistics about a given trend
    /// </summary>
    public struct TrendStat
    {
        /// <summary>
        /// Holds the maximum data point value 
        /// </summary>
        private DataPoint max;
        /// <summary>
        /// Struct holding running extremes. A default(TrendStat) has null Max and Min and no data
        /// manager.
        /// </summary>
        public DataPoint Max
        {
            get { return max; }
            set { max = value; }
        }

        /// <summary>
        /// Holds the minimum data point value 
        /// </summary>
        private DataPoint min;
        public DataPoint Min
        {
            get
            { 
                return min;
            }

            set
            {
                min = value;
            }
        }

        /// <summary>
        /// holds the number of points at the minimum
        /// </summary>
        private int numMin;
        public int NumberAtMaximum
        {
            get { return numMax; }
            set { numMax = value; }
        }

        /// <summary>
        /// holds the number of points at the maximum
        /// </summary>
        private int numMax;
        public int NumberAtMinimum
        {
            get { return numMin; }
            set { numMin = value; }
        }

        /// <summary>
        /// holds the trendid corresponding
        /// to this stat
        /// </summary>
        private string trendId;

        /// <summary>
        /// Gets the number of data points
        /// </summary>
        public int Count
        {
            get 
            {
                // Without a data manager there is no data, so the count is 0.
                if (dataManager == null)
                {
                    return 0;
                }
                return dataManager.TrendData(trendId).Count;
            }
        }

        /// <summary>
        /// holds the data manager which provides the trend's data
        /// </summary>
        private IDataManager dataManager;

        /// <summary>
        /// Gets the last datapoint in the dataset
        /// </summary>
        public DataPoint Last
        {
            get 
            {
                if (dataManager == null || dataManager.TrendData(trendId).Count <= 0)
                {
                    // An empty or missing series returns a new point stamped with the current time
                    // and value 0, not null.
                    return new DataPoint();
                }

                // Count calls TrendData again, so the series is looked up twice here.
                return dataManager.TrendData(trendId)[Count - 1];
            }
        }

        /// <summary>
        /// Gets the First datapoint in the series
        /// </summary>
        public DataPoint First
        {
            get
            {
                if (dataManager == null || dataManager.TrendData(trendId).Count <= 0)
                {
                    return new DataPoint();
                }

                return dataManager.TrendData(trendId)[0]; 
            }
        }

        /// <summary>
        /// Initialize TrendStat with simple latst statistics
        /// </summary>
        /// <param name="trendId"></param>
        public TrendStat(string trendId)
        {
            this.trendId = trendId;
            dataManager = null;
            // Max starts at double.MinValue and Min at double.MaxValue, so any real value replaces
            // them on the first comparison.
            max = new DataPoint();
            max.Value = double.MinValue;
            min = new DataPoint();
            min.Value = double.MaxValue;
            numMax = 0;
            numMin = 0;
        }

        /// <summary>
        /// Create a TrendStat
        /// </summary>
        /// <param name="trendId"></param>
        public TrendStat(string trendId, IDataManager dataManager)
        {
            this.trendId = trendId;
            // Statistics are read live from this manager by trendId. Nothing is copied here.
            this.dataManager = dataManager;
            max = new DataPoint();
            max.Value = double.MinValue;
            min = new DataPoint();
            min.Value = double.MaxValue;
            numMax = 0;
            numMin = 0;
        }
    }
}
