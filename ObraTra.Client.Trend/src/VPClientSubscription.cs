/*
 * Feeds one trend with live values from the host application. Initialize records the data manager,
 * refresh interval, subscription name and owning display object, and builds a
 * VPClientSubscriptionItem that receives the values. Start subscribes that item through the
 * application when it implements IObraTra, and Stop unsubscribes with the same display object and
 * name, each then calling the base class. Initialize must run before Start, since Start relies on
 * the item and parent it stores.
 */
using System;
using System.Windows;
using ObraTra.Client.API;

namespace ObraTra.Client.Trend
{
    public class VPClientSubscription : Subscription, IRuntimeStateMachine
    {
        string subscriptionName;
        TrendData trend;
        object parent;

        public TrendData TrendData
        {
            get { return trend; }
        }

        public override void AddTrend(TrendData trend)
        {
            base.AddTrend(trend);

            this.trend = trend;
        }

        public VPClientSubscription()
        {
        }

            /// <summary>
            /// Created in Initialize and handed to the application in Start as the receiver of
            /// value updates for this trend.
            /// </summary>
            VPClientSubscriptionItem vpsi;
        public override void Initialize(DataManager dataManager, String name, TrendType trendType, string app, string area, String tag, Object _tag, TrendManagementInfo trendManagmentInfo)
        {
            try
            {
                this.dataManager = dataManager;

                // The name becomes both the Resource and the subscription's own name.
                Resource = this.name = name;
                this.dataManager = dataManager;
                this.Interval = trendManagmentInfo.RefreshInterval;
                this.TrendType = trendType;
                this.subscriptionName = tag;
                this.parent = _tag;

                //for VP we use the expression for the subscription
                //since the group is always the same - the node of the client
                this.App = app;
                this.Area = area;
                // The item reads Interval in its constructor, so Interval must be assigned before
                // this line.
                vpsi = new VPClientSubscriptionItem(this, _tag);
            }
            catch (Exception ex)
            {
                Diag.LogException("Initialize VP client sub ", ex);
            }

            // This status line is written even when the block above threw and the exception was
            // logged.
            Diag.LogStatus("Added tag " + tag + " to VP  subscription");
        }

        public override void Start()
        {
            string tag = "TrendInfluent";

            // Start subscribes only when the running application implements IObraTra. Otherwise
            // it logs the failure and still continues to base.Start.
            IObraTra vp = Application.Current as IObraTra;

            if (vp != null)
            {
                if (parent != null)
                {

                    // The application receives the display object, the receiving item and the tag
                    // name; the returned flag is only logged.
                    bool bSubscribed = vp.Subscribe(parent, vpsi, subscriptionName);
                    Diag.LogStatus("Subscribing to VPLive Data " + subscriptionName + " result = " + (bSubscribed ? " Success" : "Failure"));
                }
                else
                {
                    Diag.LogError("Trend Name " + tag + " not found cannot create subscription");
                }
            }
            else
            {
                Diag.LogError("Not a Obratra environment abort subscription to VPLive Data " + subscriptionName);
            }

            // base.Start runs whether or not the subscription succeeded.
            base.Start();
        }
        public override void Stop()
        {
            IObraTra vp = Application.Current as IObraTra;

            if (vp != null)
            {
                // Unsubscribing is keyed on the display child and subscriptionName used by
                // Subscribe.
                vp.UnSubscribe(parent, subscriptionName);
                Diag.LogStatus("Un-subscribing to VPLive Data " + subscriptionName);
            }
            else
            {
                Diag.LogError("Not a Obratra environment abort un-subscription to VPLive Data " + subscriptionName);
            }
            base.Stop();
        }
    }

}
