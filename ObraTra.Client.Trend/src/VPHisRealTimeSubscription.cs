/*
 * Subscribes a trend to real-time historian values through the host application and appends each
 * arriving value as a point. Initialize stores the owning Trend control, data manager, name and
 * tag; Start and Stop subscribe and unsubscribe through IObraTra, and skip everything, base calls
 * included, when the control uses the polled historian server. OnValueChanged takes the first item
 * of each batch, and for an empty batch raises a bad-quality error and repeats the last good value
 * at the current time. Initialize must run before Start or Stop, since both read the control
 * stored there.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ObraTra.Client.API;
using ObraTra.Util;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Haivng the subscriptioninfo for getting real time historian data
    /// </summary>
    public class VPHisRealTimeSubscription : Subscription, IRuntimeStateMachine, IHisTagValueUpdateSubscriber
    {
        /// <summary>
        /// the name of VPhisRealtimesubscription
        /// </summary>
        string m_strSubscriptionName;

        //to be called
        object m_oParent;

        // the trend object to load the data 
        TrendData m_trend;

        /// <summary>
        /// the display object
        /// </summary>
        Trend m_trendcontrol;

        /// <summary>
        /// Set only after a value is appended, and its value is repeated when a batch arrives
        /// empty.
        /// </summary>
        PenDataItem m_lastGoodItem;

        /// <summary>
        /// Load the data point of trend
        /// </summary>
        public TrendData TrendData
        {
            get { return m_trend; }
        }

        /// <summary>
        /// Add trend to subscriptioninfo class
        /// </summary>
        public override void AddTrend(TrendData trend)
        {
            base.AddTrend(trend);

            this.m_trend = trend;
        }

        /// <summary>
        /// Constructor of VPHisRealTimeSubscription
        /// </summary>
        public VPHisRealTimeSubscription()
        {
            // Marks this subscription as a historian real-time source from construction on.
            this.Options = SubscriptionOptions.SupportHistorianRealTime;
        }

        /// <summary>
        /// Initialize the VPHisRealTimeSubscription 
        /// </summary>
        public override void Initialize(DataManager dataManager, String name, TrendType trendType, string app, string area, String tag, Object _tag, TrendManagementInfo trendManagmentInfo)
        {
            try
            {                
                m_oParent = _tag;
                this.m_strSubscriptionName = tag;
                this.dataManager = dataManager;

                Resource = this.name = name;
                this.Interval = trendManagmentInfo.RefreshInterval;
                this.TrendType = trendType;
                //for VP i use the expression for the subscription
                //since the group is always the same - the node of the client
                this.App = app;
                this.Area = area;
                // The parent becomes the Trend control only when it is one; otherwise this field
                // stays null while m_oParent still holds the object.
                m_trendcontrol = _tag as Trend;
            }
            catch (Exception ex)
            {
                Diag.LogException("Initialize VP Historian RealTime sub ", ex);
            }
        }


        /// <summary>
        /// This function will be called when new realtime data items come back.
        /// </summary>
        /// <param name="Items"></param>
        public void OnValueChanged(List<PenDataItem> Items)
        {
            PenDataItem _item = null;
            DateTime time;
            DateTime stamp;
            
            // An empty batch skips straight to the bad-quality branch at the end.
            if (Items.Count > 0)
            {
                try
                {
                    if (Items.Count >= 1)
                    {
                        _item = Items[0];
                    }

                    // Item time is read as DateTime ticks and converted to local time; if the
                    // first entry is null the current time is used.
                    stamp = _item != null ? new DateTime(_item.Time).ToLocalTime() : DateTime.Now;

                    // A Time of 0 or less is replaced by the current local time.
                    if (_item != null && _item.Time > 0)
                    {
                        time = stamp;
                    }
                    else
                    {
                        time = DateTime.Now;
                    }
                    if (_item != null)
                    {
                        double value = _item.Value;
                        // The value is appended as is, with no quality check, and becomes the new
                        // last good item.
                        this.TrendData.Add(new DataPoint(time, value), TrendUpdateModes.Append);
                        m_lastGoodItem = _item;
                    }
                    else
                    {
                        // Reached only when the first entry of the batch is null; the last good
                        // value is then repeated at the current time.
                        this.m_trend.GenerateInvalidDataError(DataErrorCode.BadQualityOPC, "Quality", "Bad Quality on Realtime data item ");

                        if (m_lastGoodItem != null)
                        {
                            double value = m_lastGoodItem.Value;
                            this.TrendData.Add(new DataPoint(time, value), TrendUpdateModes.Append);
                        }

                    }

                }
                catch (Exception e)
                {
                    // Failures are written to Trace and otherwise swallowed, so one bad batch does
                    // not stop later updates.
                    Trace.WriteLine("VPHisRealTimeSubscription::OnValueChanged( ): meet a exception" + e.ToString());
                }

            }
            else
            {
                this.TrendData.GenerateInvalidDataError(DataErrorCode.BadQualityOPC, "Quality", "Bad Quality on RealTime data item ");

                if (m_lastGoodItem != null)
                {
                    this.TrendData.Add(new DataPoint(DateTime.Now, m_lastGoodItem.Value), TrendUpdateModes.Append);
                }

            }
        }


        /// <summary>
        /// return the sub tag name
        /// </summary>
        /// <returns></returns>
        public String GetSubTagInfo()
        {
            // Joins the group and expression of the first tag with an ampersand, so group G and
            // expression E give G&E; it reads Tags[0], so at least one tag must be present.
            String TagInfo = Tags[0].Group + "&" + Tags[0].Expression;
            return TagInfo;
        }

        public override void Start()
        {

            // With the polled historian server selected, Start does nothing at all, not even
            // base.Start.
            if (m_trendcontrol.DataServer != (int)DataServerType.PollHistorical)
            {
                IObraTra vp = Application.Current as IObraTra;

                if (vp != null)
                {
                    if (m_oParent != null)
                    {
                        // This object, as an IHisTagValueUpdateSubscriber, is passed as the
                        // receiver of values; the returned flag is only logged.
                        bool bSubscribed = vp.FTHRealTimeSubscribe(m_oParent, this, this.m_strSubscriptionName);
                        Diag.LogStatus("Subscribing to Historian RealTime Data " + this.m_strSubscriptionName + " result = " + (bSubscribed ? " Success" : "Failure"));
                    }
                    else
                    {
                        Diag.LogError("Trend Name " + m_trendcontrol.Name + " not found cannot create subscription");
                    }
                }
                else
                {
                    Diag.LogError("Not a Obratra environment abort subscription to Historian RealTime Data " + this.m_strSubscriptionName);
                }

                base.Start();
            }
        }

        public override void Stop()
        {
            IObraTra vp = Application.Current as IObraTra;
            // Like Start, Stop does nothing, base.Stop included, when the polled historian server
            // is selected.
            if (m_trendcontrol.DataServer != (int)DataServerType.PollHistorical)
            {
                if (vp != null)
                {
                    vp.FTHRealTimeUnSubscribe(m_oParent, this.m_strSubscriptionName);
                    Diag.LogStatus("Un-subscribing to Historian RealTime Data " + this.m_strSubscriptionName);
                }
                else
                {
                    Diag.LogError("Not a Obratra environment abort un-subscription to Historian RealTime Data " + this.m_strSubscriptionName);
                }
                base.Stop();
            }

        }


    }



}
