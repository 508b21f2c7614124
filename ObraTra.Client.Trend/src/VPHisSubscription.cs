using System;
using System.Collections.Generic;
using ObraTra.Client.API;
using ObraTra.Util;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Historian Subscription for get the history collection
    /// </summary>
    public class VPHisSubscription : Subscription, IRuntimeStateMachine, IHisTagValueUpdateSubscriber
    {
        /// <summary>
        /// the tag collection name string
        /// </summary>
        string m_strSubscriptionName;
        /// <summary>
        /// the callee pointer(Assume it to be trend control)
        /// </summary>
        object m_oParent;

        /// <summary>
        /// Target for returned history. It is set by AddTrend, which must run before any response
        /// arrives.
        /// </summary>
        TrendData m_trend;

        public TrendData TrendData
        {
            get { return m_trend; }
        }

        /// <summary>
        /// Add trend colleciton information
        /// </summary>
        /// <param name="trend"></param>
        public override void AddTrend(TrendData trend)
        {
            base.AddTrend(trend);
            this.m_trend = trend;
        }
        
        public VPHisSubscription()
        {
            // Marks this subscription as a source of history-data requests.
            this.Options = SubscriptionOptions.SupportHistoryData;
        }

        /// <summary>
        /// Initlized the subscription class with the request inforamtion
        /// </summary>
        /// <param name="dataManager"></param>
        /// <param name="name"></param>
        /// <param name="trendType"></param>
        /// <param name="app"></param>
        /// <param name="area"></param>
        /// <param name="tag"></param>
        /// <param name="_tag"></param>
        /// <param name="trendManagmentInfo"></param>
        public override void Initialize(DataManager dataManager, String name, TrendType trendType, string app, string area, String tag, Object _tag, TrendManagementInfo trendManagmentInfo)
        {
            try
            {
                this.dataManager = dataManager;

                Resource = this.name = name;
                this.Interval = trendManagmentInfo.RefreshInterval;
                this.TrendType = trendType;
                this.m_strSubscriptionName = tag;
                // The tag name also becomes the subscription Id.
                this.Id = tag;
                this.m_oParent = _tag;

                //for VP i use the expression for the subscription
                //since the group is always the same - the node of the client
                this.App = app;
                this.Area = area;
            }
            catch (Exception ex)
            {
                Diag.LogException("Initialize VP Historical sub ", ex);
            }
        }

        /// <summary>
        /// This function will be called when the requested Historical Data was returned.
        /// </summary>
        /// <param name="Items"></param>
        public void OnValueChanged(List<PenDataItem> Items)
        {
            try
            {
                // The whole response batch is appended in one call. An empty response is only
                // traced and leaves the trend unchanged.
                if (Items.Count > 0)
                {
                    // first we append all the returned values to existed ones.
                    this.TrendData.Add(Items, TrendUpdateModes.Append);
                }
                else
                {
                    // There is no Point in the requested response data.
                    Trace.WriteLine("VPHisSubscription:OnValueChanged( ): No Data Points in Response Data");
                }
                
            }
            catch (Exception e)
            {
                // Exceptions are traced and swallowed so later responses are still handled.
                Trace.WriteLine("VPHisSubscription:OnValueChanged(): meet a exception" + e.ToString());
            }

        }

        /// <summary>
        /// return the tag collection name , with tag and colleciton name
        /// </summary>
        /// <returns></returns>
        public String GetSubTagInfo()
        {
            // Builds "Group&Expression" from the first tag, so at least one tag must have been
            // added.
            String TagInfo = Tags[0].Group + "&" + Tags[0].Expression;
            return TagInfo;
        }

    }
}
