/*
 * Models one alarm row for a bound list view. It also provides a converter that picks a brush from
 * the row's acknowledgement and priority, and a collection that can hold back change
 * notifications. Setting IsActive or IsAcked also announces a change to This, so bindings that
 * take the whole item re-evaluate. ParseSource fills the area, server and alarm names from Source.
 * Callers wrap bulk edits in SuspendUpdates and ResumeUpdates, and views then receive the queued
 * events in order.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Data;
using System.Globalization;
using ObraTra.Client.Framework;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;


namespace ObraTra.Client.Alarm
{
    public class AlarmSummaryItem : INotifyPropertyChanged
    {

        private bool m_isActive;
        private bool m_isAcked;
        private string m_message;

        protected void NotifyPropetyChanged(string propertyName)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public DateTime LastUpdateTime
        {
            get
            {
                return _lastUpdateTime;
            }
            set
            {
                _lastUpdateTime = value;
                NotifyPropetyChanged("LastUpdateTime");
            }
        }
        /// <summary>
        /// Returns the item itself so a binding can hand the whole object to a converter such as
        /// AckedToBrushConverter. The "This" notifications make that binding refresh.
        /// </summary>
        public AlarmSummaryItem This
        {
            get
            {
                return this;
            }
        }
        /// <summary>
        /// Packs two flags into one number: 1 for active and 2 for acked. Active and acked gives 3,
        /// acked only gives 2, and neither gives 0. No change notification is raised for State.
        /// </summary>
        public int State
        {
            get
            {
                return (m_isActive?1:0) + (m_isAcked?2:0);
            }
        }
        public bool IsActive
        {
            get
            {
                return m_isActive;
            }
            set
            {
                m_isActive = value;
                NotifyPropetyChanged("IsActive");
                NotifyPropetyChanged("This");
            }
        }
        public bool IsAcked
        {
            get
            {
                return m_isAcked;
            }
            set
            {
                m_isAcked = value;
                NotifyPropetyChanged("IsAcked");
                NotifyPropetyChanged("This");
            }
        }
        public string Message
        {
            get
            {
                return m_message;
            }
            set
            {
                m_message = value;
                NotifyPropetyChanged("Message");
            }
        }
        /// <summary>
        /// These auto-properties raise no PropertyChanged, so bound views see them only as they
        /// were when the binding was made.
        /// </summary>
        public bool IsInScope { get; set; }
        public DateTime ActiveTime { get; set; }
        private DateTime _lastUpdateTime;
        public uint Severity { get; set; }
        public long Cookie { get; set; }
        public string Source { get; set; }
        public string AreaName { get; set; }
        public string ServerName { get; set; }
        public string AlarmName { get; set; }
        public string ConditionName { get; set; }
        public int Priority { get; set; }
        public double CurrentValue { get; set; }
        public double ExceededLimit { get; set; }
        public string AlarmClass { get; set; }

        /// <summary>
        /// Splits Source on colons. For example, "A1:S1:Tank:Level" gives AreaName "A1", ServerName
        /// "S1" and AlarmName "Tank:Level", because parts after the second are joined again with
        /// colons. A null Source, or one with fewer parts, leaves the missing fields unchanged.
        /// </summary>
        public void ParseSource()
        {
            {
                if (Source != null)
                {
                    string[] sArray = Source.Split(':');
                    if (sArray.Length > 0)
                    {
                        AreaName = sArray[0];
                    }
                    if (sArray.Length > 1)
                    {
                        ServerName = sArray[1];
                    }
                    if (sArray.Length > 2)
                    {
                        // Resets the name before appending, so a repeated call does not add onto
                        // the previous value.
                        AlarmName = String.Empty;
                        for (int i = 2; i < sArray.Length; ++i)
                        {
                            if (i != 2)
                            {
                                AlarmName += ":";
                            }
                            AlarmName += sArray[i];
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Expects the bound value to be an AlarmSummaryItem. Acked items get black for Low, Medium or
    /// High priority and white for any other priority, while unacked items get a transparent brush.
    /// </summary>
    public sealed class AckedToBrushConverter : IValueConverter
    {
        Object IValueConverter.Convert(Object value,
                  Type targetType, Object parameter, CultureInfo culture)
        {
            AlarmSummaryItem item = (AlarmSummaryItem)value;
            if (item.IsAcked)
            {
                if (item.Priority == (int)Priorities.Low || item.Priority == (int)Priorities.Medium || item.Priority == (int)Priorities.High)
                {
                    return new SolidColorBrush(Colors.Black);
                }
                else
                {
                    return new SolidColorBrush(Colors.White);
                }
            }
            else
            {
                return new SolidColorBrush(Colors.Transparent);
            }
        }
        Object IValueConverter.ConvertBack(Object value,
                      Type targetType, Object parameter, CultureInfo culture)
        {
            // The conversion works one way only.
            throw new System.NotImplementedException();
        }
    }

    public class AlarmSummaryItemObservableCollection : ObservableCollection<AlarmSummaryItem>
    {
        /// <summary>
        /// After this call, collection change events are queued instead of raised.
        /// </summary>
        public void SuspendUpdates()
        {
            lock (m_suspendedEvents)
            {
                m_suspended = true;
            }
        }
        /// <summary>
        /// Clears the flag, then replays the queued events oldest first through the base class,
        /// removing each one after it is raised. The lock keeps new events from joining the queue
        /// while it drains.
        /// </summary>
        public void ResumeUpdates()
        {
            lock (m_suspendedEvents)
            {
                m_suspended = false;
                while (m_suspendedEvents.Count > 0)
                {
                    base.OnCollectionChanged(m_suspendedEvents[0]);
                    m_suspendedEvents.RemoveAt(0);
                }
            }
        }


        /// <summary>
        /// While suspended, each event joins the queue. Once the queue grows past the cap, the
        /// oldest event is dropped, so at most 65535 events are kept.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (m_suspended)
            {
                lock (m_suspendedEvents)
                {
                    m_suspendedEvents.Add(e);
                    if (m_suspendedEvents.Count > m_maxSuspendedEvents)
                    {
                        m_suspendedEvents.RemoveAt(0);
                    }
                }
            }
            else
            {
                base.OnCollectionChanged(e);
            }
        }

        private const int m_maxSuspendedEvents = 65535;
        private bool m_suspended = false;
        private List<NotifyCollectionChangedEventArgs> m_suspendedEvents = new List<NotifyCollectionChangedEventArgs>();
    }
}
