namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Contains a start and an end index, indicating a range, corresponding to data points
    /// in a series
    /// </summary>
    public struct StartEndIndexes
    {
        /// <summary>
        /// Start and End are indexes into a data point series. Both default to 0.
        /// </summary>
        public int Start { get; set; }

        public int End { get; set; }
    }
}
