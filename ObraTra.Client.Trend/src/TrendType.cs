namespace ObraTra.Client.Trend
{
    /// <summary>
    /// The values are implicit and sequential, so inserting a member renumbers every member after
    /// it.
    /// </summary>
    public enum TrendType
    {
        /// <summary temp="true">
        /// Trend type is not yet set
        /// </summary>
        NotAssigned,
        /// <summary temp="true">
        /// Live data source is used for trending
        /// </summary>
        LiveData,
        /// <summary>
        /// These three members come between LiveData and HistoricalData, so HistoricalData and
        /// every member after it have moved up by three.
        /// </summary>
        VPClientLiveData,
        VPClientHistoricalData,
        VPHistorianRealTimeData,
        /// <summary temp="true">
        /// Historical data source is used for trending
        /// </summary>
        HistoricalData,
        /// <summary temp="true">
        /// Database data source is used for trending
        /// </summary>
        Database,
        /// <summary temp="true">
        /// Service data source is used for trending
        /// </summary>
        Service,
        /// <summary temp="true">
        /// Custom data source is used for trending
        /// </summary>
        Custom,
    }
}
