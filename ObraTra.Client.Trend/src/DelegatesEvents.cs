/*
 * Declares the callback signatures the trend client uses for its notifications, grouped as nested
 * delegate types. Each handler takes the object that raised the change and a payload describing
 * it.
 */
using System.Net;

namespace ObraTra.Client.Trend
{
    public class Delegates
    {
        public delegate void LoadDataHandler(object sender, DownloadStringCompletedEventArgs e, object info);
    }

    public class TrendDelegates
    {
        /// <summary>
        /// Private constructor, so the class serves only as a container for these delegate types.
        /// </summary>
        private TrendDelegates()
        {
        }

        public delegate void TrendControlStatusEventHandler(ITrendControl source, TrendControlStatusChangeInfo trendUIChangeInfo);

        /// <summary>
        /// Args built from an error code leave DataPoint null and Count 0, so check IsError first.
        /// </summary>
        public delegate void DataPointUpdateEventHandler(object source, DataPointInfoEventArgs dataPointInfoEventArgs);

        public delegate void DialogClosedEventHandler(IDialog source, DialogResult result);

        public delegate void DialogSyncEventHandler(IDialog source, DialogInfo info);

        public delegate void RuntimeMachineStatusEventHandler(object source, RuntimeMachineStateChangeInfo info);

        public delegate void StateChangeEventHandler(IRuntimeStateMachine source, StateChangeInfo info);

        public delegate void DataManagerActivityEventHandler(IDataManager source, DataManagerActivityInfo info);

        public delegate void ChartPanelActivityEventHandler(ChartPanel source, ChartPanelActivityInfo info);

        public delegate void ServerChangeEventHandler(IDataManager source, ServerChangeInfo info);

    }
}
