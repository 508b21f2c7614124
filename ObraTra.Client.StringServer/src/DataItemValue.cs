using System;

namespace ObraTra.Client.StringServer
{
    /// <summary>
    /// Class to contain a data item value.
    /// This calls contains attributes of a data item like quality, time stamp,
    /// value
    /// </summary>
    class DataItemValue
    {
        public DataItemValue()
        {
            // A fresh item has quality zero and a read time of DateTime.MinValue until a read
            // fills it in; Value stays null.
            ItemQuality = 0;
            TimeRead = DateTime.MinValue;
        }

        public short ItemQuality { get; set; }
        public object Value { get; set; }
        public DateTime TimeRead { get; set; }
    }
}
