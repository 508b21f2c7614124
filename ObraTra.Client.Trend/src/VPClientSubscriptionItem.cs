/*
 * Receives live value batches from the host application and turns each into a trend point. A
 * good-quality value is parsed to a double and appended, but no sooner than the owning
 * subscription's interval after the last appended point; a bad-quality value raises a data error
 * and repeats the last good value stamped with the current time. Nothing is added when the trend
 * control uses the polled historian server.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using ObraTra.Client.API;

namespace ObraTra.Client.Trend
{
    public class VPClientSubscriptionItem : Control, ITagValueUpdateSubscriber
    {
        VPClientSubscription subscription;
        //Trend to be updated
        Trend _trendcontrol;
        /// <summary>
        /// Set only when a point is appended, so the sampling gap is measured from the last point
        /// actually plotted.
        /// </summary>
        ObraTraDataItem lastGoodItem;
        TimeSpan _samplingInterval;
        DateTime _lastCollectedValue = DateTime.Now;


        public VPClientSubscriptionItem(VPClientSubscription subscription, Object _tag)
        {
            this.subscription = subscription;
            // Interval is read once here as milliseconds; an Interval of 1000 gives a one-second
            // sampling gap.
            _samplingInterval = TimeSpan.FromMilliseconds(subscription.Interval);
            //inject the contro calling the event
            _trendcontrol = _tag as Trend;
        }
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {

            // distribute the real time data to only client side
            if (_trendcontrol.DataServer != (int)DataServerType.PollHistorical)
            {
                //Need to know the format of item Value 
                ObraTraDataItem item = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
                try
                {
                    double value;

                    // Only quality 192 is treated as usable; any other value goes to the
                    // BadQualityOPC branch.
                    if (item.Quality == 192)
                    {
                        //server Status value must be double
                        if (!ObraTraDataItem.ParseTagValue(item, out value))
                        {
                            string ds = "OnDataChanged cannot convert double for "
                                + item.ItemName + ":" +
                                (item.Value == null ? "Null value" : item.Value.ToString());
                            subscription.TrendData.GenerateInvalidDataError(DataErrorCode.DataConversionError, "Conversion", ds);
                        }
                        else
                        {
                            //only allow the updates if the sample rate has been satisfied
                            if (lastGoodItem == null || (item.TS - lastGoodItem.TS) >= _samplingInterval)
                            {
                                // With a one-second gap and a last good time of 10:00:00.000, an
                                // item at 10:00:00.600 is dropped and one at 10:00:01.000 is
                                // appended; its timestamp is converted to local time.
                                subscription.TrendData.Add(new DataPoint(item.TS.ToLocalTime(), value), TrendUpdateModes.Append);
                                lastGoodItem = item;
                            }
                        }

                    }
                    else
                    {
                        subscription.TrendData.GenerateInvalidDataError(DataErrorCode.BadQualityOPC, "Quality", "Bad Quality on live data item " + item.ItemName);

                        if (lastGoodItem != null)
                        {
                            if (ObraTraDataItem.ParseTagValue(lastGoodItem, out value))
                            {
                                // The repeat point is stamped with DateTime.Now, which is already
                                // local time, and lastGoodItem is left unchanged, so the sampling
                                // gap still counts from the last real value.
                                subscription.TrendData.Add(new DataPoint(DateTime.Now, value), TrendUpdateModes.Append);
                            }
                        }

                    }
                }
                catch (Exception ex)
                {
                    Diag.LogException("Error in " + item.ItemName + " OnValueChanged ", ex);
                }
            }
        }
        #region ITagValueUpdateSubscriber Members

        public bool IsRequireConnection
        {
            get
            {
                // Always reports that a connection is required, and assignments are ignored.
                return true;
            }
            set
            {
            }
        }
        #endregion
    }
}
