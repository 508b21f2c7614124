/*
 * Flag bits for the kinds of data a subscription supports.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Automation;
using ObraTra.Client.Util;

namespace ObraTra.Client.Trend
{
    using System;

    [Flags]
    public enum SubscriptionOptions
    {
        None = 0,
        SupportLiveData = 1,
        SupportHistoryData = 2,
        /// <summary>
        /// Equals SupportLiveData | SupportHistoryData, which is 1 + 2.
        /// </summary>
        SupportLiveAndHistoricalData = 3,
        /// <summary>
        /// Value 5 is SupportLiveData plus bit 4, which no single member names.
        /// </summary>
        SupportHistorianRealTime = 5
    }
}
