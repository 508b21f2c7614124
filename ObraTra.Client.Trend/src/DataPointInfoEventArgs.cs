using System;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Event Arg to be used with events that provide DataPoints
    ///     Containts a data point and an error code, if no error code or no message is
    ///     specified then assumption is that no error as occurred
    /// </summary>
    public class DataPointInfoEventArgs : EventArgs
    {
        /// <summary>
        /// Name of the Trend
        /// </summary>
        public string TrendName { get; set; }

        /// <summary>
        /// Data Point
        /// </summary>
        public DataPoint DataPoint { get; set; }

        /// <summary>
        /// Error code
        /// </summary>
        public DataErrorCode Error { get; set; }

        /// <summary>
        /// Number of items
        /// </summary>
        public int Count
        {
            // Count is read-only and set only through the constructors: 1 by default, the given
            // count, or 0 in the error-only form.
            get { return _count; }
        }
        /// <summary>
        /// The constructor that takes only a point keeps this default of 1, meaning a single point.
        /// </summary>
        private int _count = 1;

        /// <summary>
        /// Error Message
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Short Error message
        /// </summary>
        public string ShortErrorMessage { get; set; }

        /// <summary>
        /// Datapoint and Error code.
        /// </summary>
        public DataPointInfoEventArgs(string trendName, DataPoint dataPoint)
        {
            DataPoint = dataPoint;
            TrendName = trendName;
            // The error is taken from the point itself, so this form requires a non-null
            // dataPoint.
            Error = dataPoint.Error;
        }

        /// <summary>
        /// Datapoint with an item count.
        /// </summary>
        public DataPointInfoEventArgs(string trendName, DataPoint dataPoint, int count)
        {
            _count = count;
            DataPoint = dataPoint;
            TrendName = trendName;
            // This form always reports NoError and ignores any error that the point may carry.
            Error = DataErrorCode.NoError;
        }

        /// <summary>
        /// Whether an error occurred.
        /// </summary>
        public bool IsError
        {
            // Any code other than NoError counts as an error.
            get { return (Error == DataErrorCode.NoError) ? false : true; }
        }

        /// <summary>
        /// DataPointInfoEventArgs
        /// </summary>
        public DataPointInfoEventArgs(string trendName, int errorCode, string shortReason, string invalidDataReason)
        {
            // An error report carries no point, which leaves DataPoint null and Count at 0.
            _count = 0;
            TrendName = trendName;
            Error = (DataErrorCode)errorCode;
            ErrorMessage = invalidDataReason;
            ShortErrorMessage = shortReason;
        }
    }
}
