using System;
using System.Collections.Generic;
using System.Globalization;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Represents datapoint data (as distinct from the presentation on the chart or list)
    /// </summary>
    public class DataPoint
    {
        #region Implicit converters

        /// <summary>
        /// Gets a string representation of the time
        /// </summary>
        public string TimeString
        {
            // Invariant culture keeps this text the same whatever the browser's regional settings
            // are.
            get { return Time.ToString(CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Gets a string representation of the value
        /// </summary>
        public string ValueString
        {
            get { return Value.ToString(CultureInfo.InvariantCulture); }
        }

        #endregion

        /// <summary>
        /// Define the datapoint's time
        /// </summary>
        private DateTime _time = DateTime.Now;

        /// <summary>
        /// Initializes a new instance of the DataPoint class
        /// </summary>
        public DataPoint()
        {
        }

        /// <summary>
        /// Initializes a new instance of the DataPoint class
        /// </summary>
        /// <param name="dataPointItem">A data point item retrieved as results from a query</param>
        public DataPoint(DataPointItem dataPointItem)
        {
            // Query results carry their own error code, which is kept with the point. The other
            // constructors leave Error at its default.
            Time = dataPointItem.Timestamp;
            Error = dataPointItem.ErrorCode;
            // Invariant culture makes a payload such as "1.5" parse the same under any locale.
            Value = Convert.ToDouble(dataPointItem.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Initializes a new instance of the DataPoint class
        /// </summary>
        /// <param name="liveDataItem">A live data item retrieved from an online server</param>
        public DataPoint(LiveDataItem liveDataItem)
        {
            // Live timestamps arrive in a form that must be parsed. Invariant culture fixes the
            // date layout expected.
            Time = Convert.ToDateTime(liveDataItem.Timestamp, CultureInfo.InvariantCulture);
            Value = Convert.ToDouble(liveDataItem.Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Initializes a new instance of the DataPoint class
        /// </summary>
        /// <param name="datalogItem">PenDataItem represents the API's representation of a datapoint</param>
        public DataPoint(ObraTra.Util.PenDataItem datalogItem)
        {
            // The API time is converted to local time before it is stored.
            Time = datalogItem.TimeAsDateTime.ToLocalTime();
            // No format provider is passed here, so this value is parsed with the current culture.
            Value = Convert.ToDouble(datalogItem.Value);
        }

        /// <summary>
        /// Initializes a new instance of the DataPoint class
        /// </summary>
        /// <param name="time">A data point's time stamp</param>
        /// <param name="dataPointValue">A data point's value</param>
        public DataPoint(DateTime time, double dataPointValue)
        {
            Time = time;
            Value = dataPointValue;
        }

        /// <summary>
        /// Initializes a new instance of the DataPoint class
        /// </summary>
        /// <param name="time">A data point's time stamp</param>
        public DataPoint(DateTime time)
        {
            Time = time;
            // A point built from a time alone carries zero as its value.
            Value = 0.0;
        }

        /// <summary>
        /// Gets or sets the Error status (in case live data got data but with an error)
        /// </summary>
        public DataErrorCode Error { get; set; }

        /// <summary>
        /// Gets or sets the data point's time stamp
        /// </summary>
        public DateTime Time
        {
            get { return _time; }

            set { _time = value; }
        }

        /// <summary>
        /// Gets or sets the data point's value
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// Finda the data point closest to the date time given
        /// </summary>
        /// <param name="dateTime">The date time for which the the closest data point will be found</param>
        /// <param name="dataPoints">The prepopulated collection of data points which is being searched</param>
        /// <returns>The closest data point, or null if no data point is within the expected range</returns>
        public static DataPoint FindNearest(DateTime dateTime, IList<DataPoint> dataPoints)
        {
            // This searches the whole list with no distance limit, so the nearest point is always
            // returned once the list has points. The binary search needs the list sorted by
            // ascending Time.
            return FindNearest(dateTime, dataPoints, 0, dataPoints.Count - 1, long.MaxValue);
        }

        /// <summary>
        /// Recursive binary search over the inclusive range low..high. An exact match returns that
        /// point. When the range empties, the two neighbours around the insertion position are
        /// compared, and the closer one is returned if it is within tolerance ticks, otherwise
        /// null.
        /// </summary>
        public static DataPoint FindNearest(DateTime dateTime, IList<DataPoint> dataPoints, int low, int high, long tolerance)
        {
            if (dataPoints.Count < 1) return null;
            if (low > high)
            {
                // Once the range is empty, low is the insertion position. low - 1 is the point
                // just before it, or index 0 when the time precedes every point.
                DataPoint lowen = low == 0 ? dataPoints[low] : dataPoints[low - 1];
                if (low > dataPoints.Count - 1) low = dataPoints.Count - 1;
                DataPoint highen = dataPoints[low];
                var lowDelta = Math.Abs((lowen.Time.Ticks - dateTime.Ticks));
                var highDelta = Math.Abs((highen.Time.Ticks - dateTime.Ticks));
                // On equal distances the earlier candidate wins.
                if (lowDelta > highDelta)
                {
                    if (highDelta <= tolerance) return highen;
                    else return null;
                }
                else 
                {
                    if (lowDelta <= tolerance) return lowen;
                    else return null;
                }
            }
            // For example, low 0 and high 9 give mid 4. The half that cannot contain the time is
            // dropped on each call.
            int mid = (low + high) / 2;
            if (dateTime.Ticks < dataPoints[mid].Time.Ticks)
            {
                return FindNearest(dateTime, dataPoints, low, mid - 1, tolerance);
            }
            else if (dateTime.Ticks > dataPoints[mid].Time.Ticks)
            {
                return FindNearest(dateTime, dataPoints, mid + 1, high, tolerance);
            }
            return dataPoints[mid];
        }

        /// <summary>
        /// Finda the (closest data point index, up to 1 tick of the given time
        /// </summary>
        /// <param name="ticks">The time in ticks for which a data point index will be found</param>
        /// <param name="dataPoints">The prepopulated collection of data points which is being searched</param>
        /// <returns>The closest data point index, or -1 if no data point is within the expected range</returns>
        public static int FindNearestIndexLower(long ticks, IList<DataPoint> dataPoints)
        {
            // Ticks are DateTime's 100-nanosecond units counted from year 1.
            DateTime dt = new DateTime(ticks);
            return FindNearestIndexLower(dt, dataPoints);
        }

        /// <summary>
        /// Finda the data point index closest to the date time given
        /// </summary>
        /// <param name="dt">The date time for which the the closest data point index will be found</param>
        /// <param name="dataPoints">The prepopulated collection of data points which is being searched</param>
        /// <returns>The closest data point index, or -1 if no data point is within the expected range</returns>
        public static int FindNearestIndexLower(DateTime dt, IList<DataPoint> dataPoints)
        {
            // long.MaxValue as tolerance accepts a point at any distance, so -1 only comes back
            // for an empty list.
            return FindNearestIndexLower(dt, dataPoints, 0, dataPoints.Count - 1, long.MaxValue);
        }

        /// <summary>
        /// Finda the data point index closest to the date time given
        /// </summary>
        /// <param name="dt">The date time for which the the closest data point index will be found</param>
        /// <param name="dataPoints">The prepopulated collection of data points which is being searched</param>
        /// <returns>The closest data point index, or -1 if no data point is within the expected range</returns>
        public static int FindNearestIndexHigher(DateTime dt, IList<DataPoint> dataPoints)
        {
            return FindNearestIndexHigher(dt, dataPoints, 0, dataPoints.Count - 1, long.MaxValue);
        }

        /// <summary>
        /// Finda the data point index closest to the date time given
        /// </summary>
        /// <param name="dt">The date time for which the the closest data point index will be found</param>
        /// <param name="dataPoints">The prepopulated collection of data points which is being searched</param>
        /// <param name="low">The left side of the range of data to search</param>
        /// <param name="high">The right side (inclusive) of the range of data to search</param>
        /// <returns>The closest data point index, or -1 if no data point is within the expected range</returns>
        public static int FindNearestIndexHigher(DateTime dt, IList<DataPoint> dataPoints, int low, int high, long tolerance)
        {
            // An empty list returns -1 before any index is read.
            if (dataPoints.Count < 1) return -1;
            if (low > high)
            {
                // The candidate at the insertion position, clamped to the last index.
                int highen = low < dataPoints.Count ? low : dataPoints.Count - 1;
                long highDelta = (dataPoints[highen].Time.Ticks - dt.Ticks);
                if (highDelta < 0) highDelta = -highDelta;
                // The tolerance is in ticks and compared with the absolute distance.
                if (highDelta > tolerance) return -1;
                return highen;
            }
            int mid = (low + high) / 2;
            if (dt.Ticks < dataPoints[mid].Time.Ticks)
            {
                return FindNearestIndexHigher(dt, dataPoints, low, mid - 1, tolerance);
            }
            else if (dt.Ticks > dataPoints[mid].Time.Ticks)
            {
                return FindNearestIndexHigher(dt, dataPoints, mid + 1, high, tolerance);
            }
            return mid;
        }

        /// <summary>
        /// Finda the data point index closest to the date time given
        /// </summary>
        /// <param name="dt">The date time for which the the closest data point index will be found</param>
        /// <param name="dataPoints">The prepopulated collection of data points which is being searched</param>
        /// <param name="low">The left side of the range of data to search</param>
        /// <param name="high">The right side (inclusive) of the range of data to search</param>
        /// <returns>The closest data point index, or -1 if no data point is within the expected range</returns>
        public static int FindNearestIndexLower(DateTime dt, IList<DataPoint> dataPoints, int low, int high, long tolerance)
        {
            if (dataPoints.Count < 1) return -1;
            if (low > high)
            {
                // The candidate just before the insertion position, or 0 when the time precedes
                // every point.
                int lowen = low == 0 ? low : low - 1;
                if (lowen > dataPoints.Count - 1) low = dataPoints.Count - 1;
                long lowDelta = (dataPoints[lowen].Time.Ticks - dt.Ticks);
                if (lowDelta < 0) lowDelta = -lowDelta;
                // The tolerance is in ticks. A point farther away than that gives -1.
                if (lowDelta > tolerance) return -1;
                return lowen;
            }
            int mid = (low + high) / 2;
            if (dt.Ticks < dataPoints[mid].Time.Ticks)
            {
                return FindNearestIndexLower(dt, dataPoints, low, mid - 1, tolerance);
            }
            else if (dt.Ticks > dataPoints[mid].Time.Ticks)
            {
                return FindNearestIndexLower(dt, dataPoints, mid + 1, high, tolerance);
            }
            return mid;
        }
    }
}
