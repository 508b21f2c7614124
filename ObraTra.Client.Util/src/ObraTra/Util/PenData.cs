using System;
using System.Collections.Generic;

namespace ObraTra.Util
{
    /// <summary>
    /// One historian point. Time is in UTC DateTime ticks (100 ns units).
    /// </summary>
    public class PenDataItem
    {
        public long Time { get; set; }
        public double Value { get; set; }

        public DateTime TimeAsDateTime
        {
            get { return new DateTime(Time, DateTimeKind.Utc); }
        }
    }

    /// <summary>
    /// The points of one pen. PenID may list several pen ids separated by commas.
    /// </summary>
    public class PenDataList
    {
        public string PenID { get; set; }
        public string ServerName { get; set; }
        public string TagGroup { get; set; }
        public List<PenDataItem> Items { get; set; }
    }

    /// <summary>
    /// The JSON the historian service returns in strDatasets and strOutputData. MoreData is set
    /// while further GetHistoricalData calls have points to fetch.
    /// </summary>
    public class ReadDataResponse
    {
        public string RequestID { get; set; }
        public bool MoreData { get; set; }
        public List<PenDataList> Pens { get; set; }
    }
}
