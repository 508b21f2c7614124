/*
 * Holds the live state of one trend: its subscriptions, the group and tag names forwarded to them,
 * running min/max statistics, and a small start/stop/pause state machine. Every Add overload turns
 * incoming items into DataPoint objects, updates the statistics, hands the data to the
 * DataManager, then raises NewTrendData. State changes go through one private setter that logs the
 * transition and raises ServerStateChange. The refresh timer is started or stopped between the
 * intermediate state and the final one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using ObraTra.Client.Framework;
using ObraTra.Util;

namespace ObraTra.Client.Trend
{
    public class TrendData : ITrendData, IRuntimeStateMachine
    {
        #region Notification Delegates
        /// <summary>
        /// Raised after data reaches the DataManager, with the DataManager as sender.
        /// GenerateInvalidDataError also raises it, with an error code in place of a point.
        /// </summary>
        public event TrendDelegates.DataPointUpdateEventHandler NewTrendData;
        /// <summary>
        /// Raised on every state assignment, including the intermediate Starting, Stopping, Pausing
        /// and Resuming states.
        /// </summary>
        public event TrendDelegates.RuntimeMachineStatusEventHandler ServerStateChange;
        #endregion

        #region Local data
        /// <summary>
        /// AddSubscription keeps duplicates out. AddGroup and AddTag reach only the subscriptions
        /// present at call time, because AddSubscription does not replay earlier groups or tags.
        /// </summary>
        private List<Subscription> subscriptions = new List<Subscription>();
        private List<string> _groups = new List<string>();
        private List<string> _tags = new List<string>();

        /// <summary>
        /// Never reassigned, so UpdateStatistics on the instance path always runs with Normal;
        /// whether it changes anything rests on how Normal compares with Enhanced.
        /// </summary>
        private TrendDetailMode DetailMode = TrendDetailMode.Normal;
        #endregion

        #region Public properties
        public string Id { get; set; }
        #endregion

        #region History Browser
        /// <summary>
        /// Wires only subscriptions flagged SupportHistoryData, checked by bit mask so other flags
        /// may be set too. Handlers are added with +=, so calling this twice subscribes each one
        /// twice.
        /// </summary>
        public void AddActivityUpdateHandlerToHistorySubscriptions(ChartPanel source, IViewManager viewManager)
        {
            foreach (Subscription subscription in subscriptions)
            {
                if ((subscription.Options & SubscriptionOptions.SupportHistoryData) == SubscriptionOptions.SupportHistoryData)
                {
                    source.ChartPanelActivity += subscription.ChartPanelActivity;
                    viewManager.ServerStateChange += new TrendDelegates.RuntimeMachineStatusEventHandler(subscription.ViewManagerServerStateChange);
                }
            }
        }
        #endregion

        #region Subscription handling
        /// <summary>
        /// Checks Contains first, so removing an absent subscription does nothing.
        /// </summary>
        public void RemoveSubscription(Subscription subscription)
        {
            if (subscriptions.Contains(subscription)) {
                subscriptions.Remove(subscription);
            }
        }

        public void AddSubscription(Subscription subscription)
        {
            if (!subscriptions.Contains(subscription)) {
                subscriptions.Add(subscription);
            }
        }
        #endregion

        #region Group identifier management
        /// <summary>
        /// The group is recorded once, but it is forwarded to every subscription on each call, even
        /// when it was already known.
        /// </summary>
        public void AddGroup(string group)
        {
            if (!_groups.Contains(group)) {
                _groups.Add(group);
            }
            foreach (Subscription subscription in subscriptions) {
                subscription.AddGroup(group);
            }
        }
        #endregion

        #region Tag expression management
        /// <summary>
        /// Works like AddGroup: the tag name is stored once, while tag, expression, area and group
        /// go to every current subscription on each call.
        /// </summary>
        public void AddTag(string tag, string expression, string area, string group)
        {
            if (!_tags.Contains(tag)) {
                _tags.Add(tag);
            }
            foreach (Subscription subscription in subscriptions) {
                subscription.AddTag(tag, expression, area, group);
            }
        }
        #endregion

        #region Initialization
        /// <summary>
        /// Id and Name both start as name. Add(DataPoint) passes Name to the DataManager while
        /// events carry Id, so changing one later makes them differ.
        /// </summary>
        public TrendData(DataManager dataManager, string name, TrendType trendType)
        {
            Id = Name = name;
            _dataManager = dataManager;
            Type = trendType;
            statistics = new TrendStat(name, dataManager);
        }
        #endregion

        #region Data handling
        /// <summary>
        /// A null list only logs an error. Each item is converted to update the statistics, then
        /// the original list goes to the DataManager, and one event reports the last converted
        /// point and the count. An empty list still raises the event, with a null point and a count
        /// of 0. Unlike Add(DataPoint), these list overloads ignore SilentOverlay for both
        /// statistics and notification.
        /// </summary>
        public void Add(List<PenDataItem> items, TrendUpdateModes trendUpdateMode)
        {
            if (items != null) {
                DataPoint data = null;
                foreach (PenDataItem item in items) {
                    data = new DataPoint(item);
                    UpdateStatistics(data);
                }	
                _dataManager.AddDataPoints(items, this, trendUpdateMode);

                // notify listeners of new data
                if (NewTrendData != null) {
                    NewTrendData(_dataManager, new DataPointInfoEventArgs(Id, data, items.Count));
                }
            }
            else {
                Diag.LogError("Attempt to add null list of data point items");
            }
        }

        /// <summary>
        /// Same flow as the PenDataItem list overload.
        /// </summary>
        public void Add(List<DataPointItem> items, TrendUpdateModes trendUpdateMode)
        {
            if (items != null) {
                DataPoint data = null;
                foreach (DataPointItem item in items) {
                    data = new DataPoint(item);
                    UpdateStatistics(data);
                }	
                _dataManager.AddDataPoints(items, this, trendUpdateMode);

                // notify listeners of new data
                if (NewTrendData != null) {
                    NewTrendData(_dataManager, new DataPointInfoEventArgs(Id, data, items.Count));
                }
            }
            else {
                Diag.LogError("Attempt to add null list of data point items");
            }
        }
        /// <summary>
        /// The single-item overloads wrap the item in a DataPoint and defer to Add(DataPoint).
        /// </summary>
        public void Add(LiveDataItem item, TrendUpdateModes trendUpdateMode)
        {
            Add(new DataPoint(item), trendUpdateMode);
        }
        public void Add(DataPointItem item, TrendUpdateModes trendUpdateMode)
        {
            Add(new DataPoint(item), trendUpdateMode);
        }

        public void Add(PenDataItem item, TrendUpdateModes trendUpdateMode)
        {
            Add(new DataPoint(item), trendUpdateMode);
        }
        
        /// <summary>
        /// Passes the error code as an int along with the short and long reasons; no data point
        /// reaches the DataManager.
        /// </summary>
        public void GenerateInvalidDataError(DataErrorCode errorCode, string shortReason, string reason)
        {
            // notify listeners of new data
            if(NewTrendData != null ) {
                NewTrendData(_dataManager, new DataPointInfoEventArgs(Id, (int) errorCode, shortReason, reason));
            }
        }

        /// <summary>
        /// SilentOverlay still stores the point in the DataManager but skips the statistics and the
        /// NewTrendData event. A null item also suppresses the event.
        /// </summary>
        public void Add(DataPoint item, TrendUpdateModes trendUpdateMode)
        {
            if (trendUpdateMode != TrendUpdateModes.SilentOverlay) {
                UpdateStatistics(item);
            }
            _dataManager.AddDataPoint(item, Name, trendUpdateMode);

            // notify listeners of new data
            if(trendUpdateMode != TrendUpdateModes.SilentOverlay && item != null && NewTrendData != null ) {
                NewTrendData(_dataManager, new DataPointInfoEventArgs(Id, item));
            }
        }
        #endregion

        #region Statistics handling
        /// <summary>
        /// Assigns the result back so the update holds even if TrendStat is a value type.
        /// </summary>
        private void UpdateStatistics(DataPoint item)
        {
            statistics = UpdateStatistics(statistics, item, DetailMode);
        }

        /// <summary>
        /// Acts only at Enhanced detail or above. A tie with the current extreme increases the
        /// count and replaces the stored point with the newer one. For example, with Max 5 seen
        /// twice: another 5 makes the count 3, a 7 resets the count to 1 and becomes Max, and a 3
        /// leaves both unchanged.
        /// </summary>
        public static TrendStat UpdateStatistics(TrendStat statistics, DataPoint item, TrendDetailMode detailMode)
        {
            if (detailMode >= TrendDetailMode.Enhanced) {
                if (item.Value >= statistics.Max.Value) {
                    if (item.Value > statistics.Max.Value) {
                        statistics.NumberAtMaximum = 1;
                    }
                    else {
                        statistics.NumberAtMaximum++;
                    }
                    statistics.Max = item;
                }
                if (item.Value <= statistics.Min.Value) {
                    if (item.Value < statistics.Min.Value) {
                        statistics.NumberAtMinimum = 1;
                    }
                    else {
                        statistics.NumberAtMinimum++;
                    }
                    statistics.Min = item;
                }
            }
            return statistics;
        }
        #endregion

        #region Public Properties
        public DataPointItem LastDataPoint { get; set; }
        public double LastDataPointValue { get; set; }
        public TrendType Type { get; set; }
        public TrendStat Statistics
        {
            get
            {
                return statistics;
            }
        }
        public string Name { get; set; }
        public string Group { get; set; }
        #endregion

        #region Local data
        private TrendStat statistics;
        #endregion

        #region Managers
        private DataManager _dataManager;
        #endregion

        /// <summary>
        /// Forwards to every subscription in insertion order.
        /// </summary>
        public void Refresh()
        {
            foreach (Subscription subscription in subscriptions) {
                subscription.Refresh();
            }
        }

        /// <summary>
        /// The three On...Data methods throw unless a subclass overrides them.
        /// </summary>
        public virtual void OnServiceData(string data)
        {
            throw new NotImplementedException("Service data trend not supported or configured in this trend logic");
        }

        public virtual void OnDatabaseData(string data)
        {
            throw new NotImplementedException("Database data trend not supported or configured in this trend logic");
        }

        public virtual void OnCustomData(string data)
        {
            throw new NotImplementedException("Custom data trend not supported or configured in this trend logic");
        }

        #region Trend refresh timer support
        public long Interval { get; set; }
        /// <summary>
        /// Started and stopped by the state transitions below.
        /// </summary>
        private DispatcherTimer refreshTimer = new DispatcherTimer();
        #endregion

        #region IRuntimeStateMachine Members
        private RuntimeMachineStatus _state = RuntimeMachineStatus.Created;
        /// <summary>
        /// The event is raised before _state changes, so handlers that read Status see the old
        /// state. Assigning the current state again still logs and raises the event.
        /// </summary>
        private RuntimeMachineStatus state
        {
            get { return _state; }
            set
            {
                Diag.LogStatus("Trend " + Name + " " + _state.ToString() + " --> " + value.ToString());
                if (ServerStateChange != null) {
                    ServerStateChange(this, new RuntimeMachineStateChangeInfo { OldState = _state, NewState = value });
                }
                _state = value;
            }
        }

        /// <summary>
        /// Only Created, Idle and Stopped can start; a Paused trend must use Resume. Each start
        /// raises two state changes: to Starting, then to Active.
        /// </summary>
        public void Start()
        {
            if (state != RuntimeMachineStatus.Active) {
                if (state == RuntimeMachineStatus.Created || state == RuntimeMachineStatus.Idle || state == RuntimeMachineStatus.Stopped) {
                    state = RuntimeMachineStatus.Starting;
                    refreshTimer.Start();
                    state = RuntimeMachineStatus.Active;
                }
            }
        }

        /// <summary>
        /// Stops from any other state, including Created and Paused.
        /// </summary>
        public void Stop()
        {
            if (state != RuntimeMachineStatus.Stopping && state != RuntimeMachineStatus.Stopped) {
                state = RuntimeMachineStatus.Stopping;
                refreshTimer.Stop();
                state = RuntimeMachineStatus.Stopped;
            }
        }

        /// <summary>
        /// Only an Active trend can pause.
        /// </summary>
        public void Pause()
        {
            if (state != RuntimeMachineStatus.Paused && state == RuntimeMachineStatus.Active) {
                state = RuntimeMachineStatus.Pausing;
                refreshTimer.Stop();
                state = RuntimeMachineStatus.Paused;
            }
        }

        /// <summary>
        /// Only a Paused trend resumes; a Stopped or Created trend needs Start.
        /// </summary>
        public void Resume()
        {
            if (state != RuntimeMachineStatus.Active && state == RuntimeMachineStatus.Paused) {
                state = RuntimeMachineStatus.Resuming;
                refreshTimer.Start();
                state = RuntimeMachineStatus.Active;
            }
        }

        /// <summary>
        /// Setting Status names a target state, and the setter picks the action from the current
        /// state. Stopped and Paused act only on an Active trend. Active starts a Created or
        /// Stopped trend and resumes a Paused one. Created and any other value are ignored. For
        /// example, setting Stopped on a Paused trend does nothing, though calling Stop directly
        /// would stop it.
        /// </summary>
        public RuntimeMachineStatus Status
        {
            get
            {
                return state;
            }
            set
            {
                switch (value) {
                    case RuntimeMachineStatus.Created:
                        break;
                    case RuntimeMachineStatus.Stopped:

                        switch (state) {
                            case RuntimeMachineStatus.Active:
                                Stop();
                                break;
                        }
                        break;
                    case RuntimeMachineStatus.Paused:

                        switch (state) {
                            case RuntimeMachineStatus.Active:
                                Pause();
                                break;
                        }
                        break;
                    case RuntimeMachineStatus.Active:

                        switch (state) {
                            case RuntimeMachineStatus.Created:
                                Start();
                                break;
                            case RuntimeMachineStatus.Stopped:
                                Start();
                                break;
                            case RuntimeMachineStatus.Paused:
                                Resume();
                                break;
                        }
                        break;
                }
            }
        }
        #endregion
    }
}
