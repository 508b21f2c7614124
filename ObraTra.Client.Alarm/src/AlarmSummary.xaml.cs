/*
 * Shows a live list of alarms in a grid and keeps it current by polling a SOAP alarm service. On
 * load the control sizes its grid and wires the dialog and menu events. It then builds the service
 * client from the hosting page's address and starts a timer. Each tick sends one asynchronous
 * request, and the completion handler merges the returned events into m_items and m_presentedItems
 * before restarting the timer. Incoming events are matched to existing items by cookie, or by
 * source and condition name, and items that become acknowledged and inactive or leave scope are
 * dropped. The current filter, a quick-filter text and up to three sort keys decide which items
 * appear and in what order, and changing any of them rebuilds the presented collection from
 * m_items.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Animation;
using ObraTra.Client.Framework;
using ObraTra.Alarm;
using System.Text;
using System.Globalization;
using System.Windows.Controls.Primitives;
using System.Windows.Browser;
using System.Collections.ObjectModel;

namespace ObraTra.Client.Alarm
{
    public partial class AlarmSummary : UserControl, IComparer<AlarmSummaryItem>, IDisposable
    {
        /// <summary>
        /// When true at load, the control disables itself and skips the event wiring, the web
        /// client and the timer, so it never polls and shows an empty grid.
        /// </summary>
        public bool WallPaper
        {
            get
            {
                return (bool)GetValue(WallPaperProperty);
            }
            set
            {
                SetValue(WallPaperProperty, value);
            }
        }
        /// <summary>
        /// Registered without metadata, so the default is false. The value is read only inside the
        /// once-only branch of UserControl_Loaded, so changing it later has no effect.
        /// </summary>
        public static readonly DependencyProperty WallPaperProperty =
            DependencyProperty.Register("WallPaper", typeof(bool), typeof(AlarmSummary), null);

        /// <summary>
        /// Upper bound on m_items, enforced after each merge by removing from the end. Because
        /// AddNewItem only ever inserts at index 0, the end holds the earliest-added items.
        /// </summary>
        const int m_maxItems = 4096;
        /// <summary>
        /// A received batch with more events than this is queued in m_suspendedEvents instead of
        /// being merged at once. HandleAlarmEvents also detaches the grid for any list above it.
        /// For example, a batch of 300 is queued, while a batch of 200 is merged immediately.
        /// </summary>
        const int m_eventPipelineThreshold = 256;
        /// <summary>
        /// Cap on the grid's collection, trimmed from the end, so the items sorted last are the
        /// ones dropped.
        /// </summary>
        const int m_maxPresentedItems = 2000;

        bool m_initialized;
        bool m_disposed;
        /// <summary>
        /// Pause between the completion of one poll and the start of the next. The tick stops the
        /// timer and the completion handler restarts it, so this is not a fixed request rate.
        /// </summary>
        int m_getUpdatesInterval = 250;  // milliseconds
        /// <summary>
        /// Every tracked alarm, whatever the filter says. m_presentedItems holds the filtered,
        /// ordered subset that is bound to the grid.
        /// </summary>
        List<AlarmSummaryItem> m_items = new List<AlarmSummaryItem>();
        /// <summary>
        /// ApplyCurrentFilterAndSorting replaces this field with a new instance and rebinds the
        /// grid. Anything holding the old collection sees no further changes.
        /// </summary>
        ObservableCollection<AlarmSummaryItem> m_presentedItems = new ObservableCollection<AlarmSummaryItem>();
        /// <summary>
        /// Collects events from oversized batches until a batch at or below the threshold arrives,
        /// or a poll fails, and flushes them.
        /// </summary>
        AlarmEventList m_suspendedEvents = new AlarmEventList();

        WebServiceSoapClient m_alarmClient;
        string m_reportProgressIndicator = string.Empty;
        /// <summary>
        /// A random id fixed for the lifetime of the control. It is sent as the first argument of
        /// every GetUpdatesAsync call.
        /// </summary>
        string m_clientId = Guid.NewGuid().ToString();

        System.Windows.Threading.DispatcherTimer m_getUpdatesTimer = new System.Windows.Threading.DispatcherTimer();

        Dictionary<string, AlarmFilter> m_alarmFilters;
        AlarmFilter m_currentFilter;
        string m_currentQuickFilter = string.Empty;
        /// <summary>
        /// True while the filter dialog, the sort dialog or the message box is shown; click and
        /// hover handlers return early then. The alarm detail dialog is not part of this test and
        /// is checked separately where it matters.
        /// </summary>
        bool InModalState
        {
            get
            {
                return m_customFilterDialog.Visibility == Visibility.Visible ||
                    m_sortDialog.Visibility == Visibility.Visible ||
                    m_messageBox.Visibility == Visibility.Visible;
            }
        }
        /// <summary>
        /// Stays null until SubscribeToUiEvents runs. Compare and CompareItemStep read it without a
        /// null check.
        /// </summary>
        MultiSortSettings m_sortSettings;
        string m_areaPath = String.Empty;
        /// <summary>
        /// Built once from the display manager's session id and then reused. While no host supplies
        /// a display manager it stays null, each tick tries again, and requests go out without a
        /// header.
        /// </summary>
        System.ServiceModel.Channels.MessageHeader m_soapHeader;

        /// <summary>
        /// Registers the three predefined filters under their localized titles. Titles are the
        /// dictionary keys, and menu items are looked up by their text, which is why a custom
        /// filter may not take one of these names.
        /// </summary>
        public AlarmSummary()
        {
            InitializeComponent();
            m_alarmFilters = new Dictionary<string, AlarmFilter>();
            AlarmFilter filterActiveUnacked = new AlarmFilter() { FilterType = AlarmFilterType.ActiveUnacked, Title = Resource.ResourceManager.GetString("filterActiveUnacked") };
            m_alarmFilters.Add(filterActiveUnacked.Title, filterActiveUnacked);
            AlarmFilter filterActiveAcked = new AlarmFilter() { FilterType = AlarmFilterType.ActiveAcked, Title = Resource.ResourceManager.GetString("filterActiveAcked") };
            m_alarmFilters.Add(filterActiveAcked.Title, filterActiveAcked);
            AlarmFilter filterActiveAll = new AlarmFilter() { FilterType = AlarmFilterType.ActiveAll, Title = Resource.ResourceManager.GetString("filterActiveAll") };
            m_alarmFilters.Add(filterActiveAll.Title, filterActiveAll);
        }

        /// <summary>
        /// Set page size after loading
        /// </summary>
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire again when the control is re-added to the visual tree. The guard
            // keeps the grid binding, the event subscriptions and the timer handler from being
            // added twice.
            if (m_initialized)
                return;
            m_initialized = true;
            m_dataGrid.ItemsSource = m_presentedItems;
            // At this point we have the height/width of the drop down menus, so we know how much space to allocate
            // to the DataGrid
            double gridHeight = Height - m_controlRootBorder.BorderThickness.Top
                - m_controlRootBorder.BorderThickness.Bottom
                - m_statusPanel.ActualHeight - m_menuPanel.ActualHeight - m_controlRootBorder.Padding.Top - m_controlRootBorder.Padding.Bottom
                - m_statusPanel.Margin.Top - m_menuPanel.Margin.Bottom;
            // The grid gets the control's Height minus the borders, paddings, status and menu
            // panel heights and two margins. For example, with Height 400, borders 1+1, panels 20
            // and 30, paddings 2+2 and margins 4+4, the grid is 336. A negative result is clamped
            // to 0.
            m_dataGrid.Height = gridHeight > 0 ? gridHeight : 0;
            double gridWidth = Width - m_controlRootBorder.BorderThickness.Left - m_controlRootBorder.BorderThickness.Right -
                m_controlRootBorder.Padding.Left - m_controlRootBorder.Padding.Right;
            // The width follows the same pattern with the horizontal border and padding only, for
            // example 600 - 1 - 1 - 2 - 2 = 594.
            m_dataGrid.Width = gridWidth > 0 ? gridWidth : 0;
            // This must follow the width assignment, because the message column takes whatever
            // width the other columns leave.
            AdjustMessageColumnWidth();
            if (WallPaper == true)
                IsEnabled = false;
            else
            {
                // The order matters. The subscription step also creates m_sortSettings, which the
                // sort path needs, and the client must exist before the first tick calls it.
                SubscribeToUiEvents();
                InitializeWebService();
                // The initial view uses the predefined filter that shows all active, in-scope
                // alarms.
                m_currentFilter = m_alarmFilters[Resource.ResourceManager.GetString("filterActiveAll")];
                ApplyCurrentFilterAndSorting();
                // The timer starts last, so the first poll begins one interval after load with
                // everything else ready.
                InitializeTimer();
            }
        }

        /// <summary>
        /// Besides wiring the dialogs and the filter menu, this sets the initial sort to a single
        /// key: date, newest first.
        /// </summary>
        void SubscribeToUiEvents()
        {
            m_customFilterDialog.FilterChanged += new CustomFilterDialog.OnFilterChanged(m_customFilterDialog_FilterChanged);
            m_quickFilterBox.QuickFilterChanged += new QuickFilterBox.OnQuickFilterChanged(m_quickFilterBox_QuickFilterChanged);
            m_sortDialog.MultiSortChanged += new SortDialog.OnMultiSortChanged(m_sortDialog_MultiSortChanged);
            m_filterMenu.FilterEdit += new FilterMenu.OnFilterEdit(m_filterMenu_FilterEdit);
            m_filterMenu.FilterDelete += new FilterMenu.OnFilterDelete(m_filterMenu_FilterDelete);
            m_filterMenu.FilterSelect += new FilterMenu.OnFilterSelect(m_filterMenu_FilterSelect);
            m_sortSettings = new MultiSortSettings() { SortField1 = SortFields.Date, SortOrder1 = SortOrders.Desc };
        }

        void InitializeTimer()
        {
            // The tick handler is attached only here. Combined with the once-only guard in
            // UserControl_Loaded, this gives a single handler.
            m_getUpdatesTimer.Interval = TimeSpan.FromMilliseconds(m_getUpdatesInterval);
            m_getUpdatesTimer.Tick += new EventHandler(OnGetUpdatesTick);
            m_getUpdatesTimer.Start();
        }

        /// <summary>
        /// The endpoint is placed beside the hosting page. The page path without its last segment
        /// becomes a prefix between the scheme and server and "AlarmServer/Service.asmx". For
        /// example, "app/display/page.html" yields the prefix "app/display/"; a page at the root
        /// yields an empty prefix.
        /// </summary>
        void InitializeWebService()
        {
            string schemeAndServerName = HtmlPage.Document.DocumentUri.GetComponents(UriComponents.SchemeAndServer, UriFormat.UriEscaped);
            string silverlightPath = HtmlPage.Document.DocumentUri.GetComponents(UriComponents.Path, UriFormat.UriEscaped);
            string[] pathParts = silverlightPath.Split(new char[] { '/' });
            string path = string.Empty;
            // The loop stops before the last path part, dropping the page's file name, and appends
            // a slash after each part it keeps.
            for (int i = 0; i < pathParts.Length-1; i++)
                path += pathParts[i] + "/";

            BasicHttpBinding binding = ObraTra.Util.ObraTraHelperClient.GetBasicHttpBinding(HtmlPage.Document.DocumentUri.GetComponents(UriComponents.Scheme, UriFormat.UriEscaped));
            // Both message size limits are raised to the maximum so that large update batches are
            // not rejected by the binding.
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            m_alarmClient = new WebServiceSoapClient(binding,
                new EndpointAddress(String.Format(CultureInfo.InvariantCulture,
                "{0}/{1}AlarmServer/Service.asmx", schemeAndServerName, path)));
            // Uses the helper's shared cookie container, so these requests carry whatever cookies
            // that container holds.
            m_alarmClient.CookieContainer = ObraTra.Util.ObraTraHelperClient.Cookies;
            // Every GetUpdatesAsync result, success or failure, comes back through this single
            // handler.
            m_alarmClient.GetUpdatesCompleted += new EventHandler<GetUpdatesCompletedEventArgs>(OnGetUpdatesCompleted);
        }

        /// <summary>
        /// Takes the dialog's settings as they are and rebuilds the view with them.
        /// </summary>
        void m_sortDialog_MultiSortChanged(MultiSortSettings sortSettings)
        {
            m_sortSettings = sortSettings;
            ApplyCurrentFilterAndSorting();
        }

        void m_filterMenu_FilterSelect(MenuItem menuItem)
        {
            // The add entry opens the dialog for a new filter. Any other text is used as a key
            // into m_alarmFilters. A checked entry clears the current filter, and an unchecked one
            // makes it current.
            if (menuItem.Text.Equals(Resource.ResourceManager.GetString("filterAdd"), StringComparison.Ordinal))
                ShowCustomFilter(null);
            else
            {
                AlarmFilter selectedFilter = m_alarmFilters[menuItem.Text];
                m_currentFilter = menuItem.Checked ? null : selectedFilter;
                ApplyCurrentFilterAndSorting();
            }
        }

        void m_quickFilterBox_QuickFilterChanged(string quickFilter)
        {
            m_currentQuickFilter = quickFilter;
            ApplyCurrentFilterAndSorting();
        }

        /// <summary>
        /// Gives the message column the space the other columns leave. For example, a 800-wide grid
        /// with other columns of 100, 150 and 120 gives the message column 800 - 370 - 20 = 410. If
        /// the result is not positive, the column keeps its width. The message column is found by
        /// comparing headers with the localized title, ignoring case.
        /// </summary>
        void AdjustMessageColumnWidth()
        {
            double width = 0;
            DataGridColumn messageColumn = null;
            foreach (DataGridColumn col in m_dataGrid.Columns)
            {
                if ((col.Header as string).Equals(Resource.ResourceManager.GetString("colHeaderMessage"), StringComparison.InvariantCultureIgnoreCase))
                {
                    messageColumn = col;
                }
                else
                {
                    width += col.Width.Value;
                }
            }
            if (messageColumn != null)
            {
                double messageWidth = m_dataGrid.Width - width - 20;// subtract width of vertical scroll bar
                if (messageWidth > 0)
                {
                    messageColumn.Width = new DataGridLength(messageWidth);
                }
            }
        }

        /// <summary>
        /// Returns false, after showing a message centred on the control, when the title belongs to
        /// a predefined filter. Otherwise it stores the filter, replacing a custom filter of the
        /// same title, makes it current, rebuilds the view and returns true.
        /// </summary>
        bool m_customFilterDialog_FilterChanged(CustomAlarmFilter filter)
        {
            if(m_alarmFilters.ContainsKey(filter.Title))
            {
                AlarmFilter oldFilter = m_alarmFilters[filter.Title];
                if (oldFilter.FilterType != AlarmFilterType.Custom)
                {
                    m_messageBox.Show(Resource.ResourceManager.GetString("cannotUsePredefinedFilterName"),
                        new Point(ActualWidth / 2, ActualHeight / 2));
                    return false;
                }
                m_alarmFilters.Remove(filter.Title);
                m_alarmFilters.Add(filter.Title, filter);
            }
            else
            {
                m_alarmFilters.Add(filter.Title, filter);
            }
            m_currentFilter = filter;
            ApplyCurrentFilterAndSorting();
            return true;
        }

        void OnGetUpdatesTick(object sender, EventArgs e)
        {
            // Stopping first means no further tick fires while the request is pending, so at most
            // one poll is outstanding. OnGetUpdatesCompleted restarts the timer.
            m_getUpdatesTimer.Stop();
            // Headers added to OperationContext.Current apply to calls made inside the scope, so
            // the asynchronous call must stay within this using block to carry the session header.
            using (OperationContextScope scope = new OperationContextScope(m_alarmClient.InnerChannel))
            {
                if (m_soapHeader == null)
                {
                    IDisplayManagerHost displayManagerHost = Application.Current as IDisplayManagerHost;
                    if (displayManagerHost != null)
                    {
                        DisplayManager displayManager = displayManagerHost.DisplayManager;
                        m_soapHeader = ObraTra.Util.ObraTraHelperClient.GetHeader(displayManager.SessionID);
                    }
                }
                if (m_soapHeader != null)
                {
                    OperationContext.Current.OutgoingMessageHeaders.Add(m_soapHeader);
                }

                m_alarmClient.GetUpdatesAsync(m_clientId, m_areaPath);              
            }
        }

        void OnGetUpdatesCompleted(object sender, GetUpdatesCompletedEventArgs ea)
        {
            // On failure the status shows offline and any queued batch is applied now, so it is
            // not held while the service is unreachable.
            if (ea.Error != null)
            {
                m_status.Text = Resource.ResourceManager.GetString("statusOffline");
                lock (m_items)
                {
                    HandleAlarmEvents(m_suspendedEvents);
                    m_suspendedEvents.Clear();
                }
            }
            else
            {
                // A successful reply clears the offline text.
                m_status.Text = string.Empty;
                AlarmEventList alarmEvents = new AlarmEventList();
                try
                {
                    // The reply is parsed into a fresh list; a reply that fails to parse still
                    // passes on whatever was read.
                    alarmEvents.Deserialize(ea.Result);
                }
                catch (Exception)
                {
                    // A cut or corrupt batch keeps only the events read whole before the fault.
                }
                HandleReceivedAlarmEvents(alarmEvents);
            }
            // This runs on both success and failure, so polling continues after errors, until the
            // display goes. If the completion event never fires, polling stops.
            if (!m_disposed)
                m_getUpdatesTimer.Start();
        }

        /// <summary>
        /// Called when the display goes: polling stops, and a poll still under way does not start
        /// it again.
        /// </summary>
        public void Dispose()
        {
            m_disposed = true;
            m_getUpdatesTimer.Stop();
        }

        /// <summary>
        /// Large batches are parked and small ones flush the parked events first, so events are
        /// applied in the order they arrived. For example, a poll of 300 events shows "Receiving."
        /// and stores them; a following poll of 10 applies the 300 and then the 10. The count label
        /// is refreshed in both cases.
        /// </summary>
        public void HandleReceivedAlarmEvents(AlarmEventList alarmEvents)
        {
            lock (m_items)
            {
                if (alarmEvents.Count > m_eventPipelineThreshold)
                {
                    m_suspendedEvents.AddRange(alarmEvents);
                    ReportProgress("Receiving");
                }
                else
                {
                    if (m_suspendedEvents.Count > 0)
                    {
                        HandleAlarmEvents(m_suspendedEvents);
                        m_suspendedEvents.Clear();
                    }
                    HandleAlarmEvents(alarmEvents);
                    ReportProgress(string.Empty);
                }
            }
            m_alarmCount.Text = string.Format(CultureInfo.InvariantCulture,
                Resource.ResourceManager.GetString("statusEventsInView"), m_presentedItems.Count);
        }

        /// <summary>
        /// A non-empty message gets a growing run of dots on each call: one, two, three, then none,
        /// and the cycle starts over. An empty message clears the text but leaves the dot counter
        /// where it was.
        /// </summary>
        void ReportProgress(string msg)
        {
            if (msg.Length > 0)
            {
                if (m_reportProgressIndicator.Length == 3)
                    m_reportProgressIndicator = string.Empty;
                else
                    m_reportProgressIndicator += ".";
                m_progress.Text = msg + m_reportProgressIndicator;
            }
            else
                m_progress.Text = string.Empty;
        }

        /// <summary>
        /// Each event is compared with every item in m_items, and all matching items are updated.
        /// An event that matches nothing becomes a new item, after retiring any older item with the
        /// same source and condition. A sweep then drops finished or out-of-scope items, and both
        /// lists are trimmed to their caps. The callers hold the lock on m_items.
        /// </summary>
        public void HandleAlarmEvents(AlarmEventList alarmEvents)
        {
            // Detach ItemSource while performing inserts/deletes. Significantly faster.
            if (alarmEvents.Count > m_eventPipelineThreshold)
            {
                // While detached, inserts and removals in m_presentedItems do not redraw the grid.
                // The grid is rebound and the view rebuilt at the end of this method.
                m_dataGrid.ItemsSource = null;
            }
            for (int i=0; i < alarmEvents.Count; i++)
            {
                bool newOne = true;                

                // The inner loop has no break, so a single event can update several items. This
                // happens when more than one item shares the event's source and condition and the
                // event's cookie is negative.
                for (int j = 0; j < m_items.Count; j++)
                {
                    // Search for corresponding item by cookie (for normal alarms)
                    // and also source & conditionName if new event has invalid cookie (for system alarms e.g. 'Alarm Service')
                    bool isCorrespondingItem = 
                        (alarmEvents[i].Cookie == m_items[j].Cookie) || 
                        ((string.CompareOrdinal(m_items[j].Source, alarmEvents[i].Source) == 0 &&
                          string.CompareOrdinal(m_items[j].ConditionName, alarmEvents[i].ConditionName) == 0) &&
                          alarmEvents[i].Cookie < 0);

                    if (isCorrespondingItem)
                    {
                        // A null message is stored as empty, so the quick filter's Message.IndexOf
                        // always has a string to search.
                        if (alarmEvents[i].Message != null)
                        {
                            m_items[j].Message = alarmEvents[i].Message;
                        }
                        else
                        {
                            m_items[j].Message = String.Empty;
                        }

                        // State is a bit set, and the Acked, Active and InScope flags are each
                        // tested on their own.
                        if ((alarmEvents[i].State & (int)AlarmConditionState.Acked) != 0)
                        {
                            m_items[j].IsAcked = true;
                            // LastUpdateTime advances only on events that carry the Acked bit.
                            // Time is taken as a tick count; new DateTime gives an unspecified
                            // kind, which ToLocalTime treats as UTC.
                            m_items[j].LastUpdateTime = new System.DateTime(alarmEvents[i].Time).ToLocalTime();
                        }
                        else
                        {
                            m_items[j].IsAcked = false;
                        }

                        if ((alarmEvents[i].State & (int)AlarmConditionState.Active) != 0)
                        {
                            m_items[j].IsActive = true;
                        }
                        else
                        {
                            m_items[j].IsActive = false;
                        }

                        // An event without the InScope bit marks the item out of scope.
                        // Out-of-scope items are removed in the sweep below.
                        if ((alarmEvents[i].State & (int)AlarmConditionState.InScope) != 0)
                        {
                            m_items[j].IsInScope = true;
                        }
                        else
                        {
                            m_items[j].IsInScope = false;
                        }
                        // After the flags change, the item is checked again against the filters:
                        // it is shown if it now passes and is not already present, and removed if
                        // it fails. Removing an absent item does nothing.
                        if (CheckItem(m_items[j]))
                        {
                            if (!m_presentedItems.Contains(m_items[j]))
                            {
                                // Now find where to insert into the containing collection
                                AlarmSummaryItem followingItem = null;
                                foreach (AlarmSummaryItem item in m_presentedItems)
                                {
                                    // The item is inserted before the first presented item that
                                    // sorts after it. With sorting off, that is the first older
                                    // item (newest first). If no item qualifies, the item goes to
                                    // the end.
                                    if ((m_sortSettings.IsEnabled && Compare(item, m_items[j]) > 0) ||
                                        (!m_sortSettings.IsEnabled && item.LastUpdateTime < m_items[j].LastUpdateTime))
                                    {
                                        followingItem = item;
                                        break;
                                    }
                                }
                                // With sorting off and shown items at 10:05, 10:03 and 10:01, an
                                // item at 10:04 stops at 10:03 and is inserted at index 1, just
                                // before it.
                                if (followingItem != null)
                                {
                                    m_presentedItems.Insert(m_presentedItems.IndexOf(followingItem), m_items[j]);
                                }
                                else
                                {
                                    m_presentedItems.Add(m_items[j]);
                                }
                            }
                        }
                        else
                        {
                            m_presentedItems.Remove(m_items[j]);
                        }
                        newOne = false;
                    }                    
                }
                if (newOne) // check to see if we need to switch an event back on
                {
                    // An unmatched event with the same source and condition as an existing item,
                    // but a different cookie, supersedes that item. The old item is marked out of
                    // scope, taken off the grid and removed by the sweep below. For example, item
                    // 7 for a given source and condition is retired when event 9 for the same pair
                    // arrives.
                    for (int j = 0; j < m_items.Count; j++)
                    {
                        if (string.CompareOrdinal(m_items[j].Source, alarmEvents[i].Source) == 0
                            && string.CompareOrdinal(m_items[j].ConditionName, alarmEvents[i].ConditionName) == 0
                            )
                        {
                            m_items[j].IsInScope = false;
                            m_presentedItems.Remove(m_items[j]);
                        }
                    }
                    // AddNewItem ignores suppressed events, so in that case the old item is
                    // retired with nothing replacing it.
                    AddNewItem(alarmEvents[i]);
                }
            }
            for (int j = 0; j < m_items.Count; j++)
            {
                // Remove items NOT in scope or NOT active & acked
                if (((m_items[j].IsAcked && !m_items[j].IsActive) || !m_items[j].IsInScope))
                {
                    m_presentedItems.Remove(m_items[j]);
                    // Stepping j back after RemoveAt makes the loop test the element that shifted
                    // into slot j, which would otherwise be skipped.
                    m_items.RemoveAt(j);
                    j--;
                }
            }
            // Removal is from the end, which holds the earliest-added items. Trimmed items are not
            // removed from m_presentedItems here, so they can stay on screen until the next
            // rebuild.
            while (m_items.Count > m_maxItems)
            {
                m_items.RemoveAt(m_items.Count - 1);
            }
            while (m_presentedItems.Count > m_maxPresentedItems)
            {
                m_presentedItems.RemoveAt(m_presentedItems.Count - 1);
            }
            if (alarmEvents.Count > m_eventPipelineThreshold)
            {
                // ApplyCurrentFilterAndSorting then replaces this collection with a freshly
                // filtered and sorted one and binds that instead.
                m_dataGrid.ItemsSource = m_presentedItems;
                ApplyCurrentFilterAndSorting();
            }
        }

        void AddNewItem(AlarmEvent newEvent)
        {
            // A suppressed event produces no item at all, so it is neither tracked nor shown.
            if (newEvent.IsSuppressed) // Derived state
            {
                return;
            }
            // The event time becomes both LastUpdateTime and ActiveTime, converted as UTC ticks to
            // local time. Scope is set to true without testing the bit.
            AlarmSummaryItem newItem = new AlarmSummaryItem()
            {
                IsActive = (newEvent.State & (int)AlarmConditionState.Active) != 0,
                IsAcked = (newEvent.State & (int)AlarmConditionState.Acked) != 0,
                IsInScope = true, // Events don't get raised OUT of scope
                LastUpdateTime = new System.DateTime(newEvent.Time).ToLocalTime(),
                ActiveTime = new System.DateTime(newEvent.Time).ToLocalTime(),
                Cookie = newEvent.Cookie,
                Source = newEvent.Source,
                Message = newEvent.Message == null ? string.Empty : newEvent.Message,
                Severity = newEvent.Severity,
                Priority = newEvent.Priority,
                ConditionName = newEvent.ConditionName,
                CurrentValue = newEvent.CurrentValue,
                ExceededLimit = newEvent.ExceededLimit,
                AlarmClass = newEvent.AlarmClass
            };
            newItem.ParseSource();
            // Every new item goes to the front of m_items; the trimming in HandleAlarmEvents
            // relies on that order.
            m_items.Insert(0, newItem);
            if (CheckItem(newItem))
            {
                if (!m_sortSettings.IsEnabled)
                {
                    // With sorting off the newest arrival goes on top, matching the newest-first
                    // placement used for re-shown items.
                    m_presentedItems.Insert(0, newItem);
                }
                else
                {
                    AlarmSummaryItem followingItem = null;
                    foreach (AlarmSummaryItem item in m_presentedItems)
                    {
                        // The item is placed before the first shown item that sorts after it, so
                        // it lands after any items it ties with. For example, with priority
                        // ascending and shown priorities 1, 2, 2 and 3, a new 2 goes just before
                        // the 3.
                        if (Compare(item, newItem) > 0)
                        {
                            followingItem = item;
                            break;
                        }
                    }
                    if (followingItem != null)
                    {
                        m_presentedItems.Insert(m_presentedItems.IndexOf(followingItem), newItem);
                    }
                    else
                    {
                        m_presentedItems.Add(newItem);
                    }
                }
            }
        }
        /// <summary>
        /// With no filter, only scope is required. Each predefined filter also requires the item to
        /// be active, plus the stated acknowledgement state. A filter of any other type adds no
        /// condition here, not even scope. The quick filter then applies on top of all of these.
        /// </summary>
        bool CheckItem(AlarmSummaryItem item)
        {
            if (m_currentFilter != null)
            {
                if (m_currentFilter.FilterType == AlarmFilterType.ActiveUnacked)
                {
                    if (!(item.IsActive && !item.IsAcked && item.IsInScope))
                    {
                        return false;
                    }
                }
                else if (m_currentFilter.FilterType == AlarmFilterType.ActiveAcked)
                {
                    if (!(item.IsActive && item.IsAcked && item.IsInScope))
                    {
                        return false;
                    }
                }
                else if (m_currentFilter.FilterType == AlarmFilterType.ActiveAll)
                {
                    if (!(item.IsActive && item.IsInScope))
                    {
                        return false;
                    }
                }
                else if (m_currentFilter.FilterType == AlarmFilterType.Custom)
                {
                    CustomAlarmFilter customFilter = m_currentFilter as CustomAlarmFilter;
                    // Each pair of check boxes is joined by OR: the item passes if the box
                    // matching its own state is set. If both boxes of a pair are cleared, no item
                    // passes.
                    if (!((customFilter.IsAcked && item.IsAcked) || (customFilter.IsUnacked && !item.IsAcked)))
                    {
                        return false;
                    }
                    if (!((customFilter.IsActive && item.IsActive) || (customFilter.IsInactive && !item.IsActive)))
                    {
                        return false;
                    }
                    // An item passes if the box for its priority is set. When all four boxes are
                    // set, every item passes, including items whose priority is none of the four
                    // values.
                    if (!((customFilter.IsUrgent && item.Priority == (int)Priorities.Urgent) ||
                         (customFilter.IsHigh && item.Priority == (int)Priorities.High) ||
                         (customFilter.IsMedium && item.Priority == (int)Priorities.Medium) ||
                         (customFilter.IsLow && item.Priority == (int)Priorities.Low) ||
                         (customFilter.IsUrgent && customFilter.IsHigh && customFilter.IsMedium && customFilter.IsLow)))
                    {
                        return false;
                    }
                    if (!item.IsInScope)
                    {
                        return false;
                    }
                }
            }
            else
            {
                if (!item.IsInScope)
                {
                    return false;
                }
            }
            // A non-empty quick filter passes an item when the text occurs, ignoring case, in any
            // of these: its localized state word, its date and time, its message, or its priority
            // name. The item must also be in scope. The date text uses the current culture's
            // formats, and an undefined priority prints as its number.
            if (!m_currentQuickFilter.Length.Equals(0))
            {
                if (!(((item.IsActive && Resource.ResourceManager.GetString("stateActive").IndexOf(m_currentQuickFilter, StringComparison.InvariantCultureIgnoreCase) != -1) ||
                (!item.IsActive && Resource.ResourceManager.GetString("stateInactive").IndexOf(m_currentQuickFilter, StringComparison.InvariantCultureIgnoreCase) != -1) ||
                (item.LastUpdateTime.ToShortDateString() + " " + item.LastUpdateTime.ToLongTimeString()).IndexOf(m_currentQuickFilter, StringComparison.InvariantCultureIgnoreCase) != -1 ||
                item.Message.IndexOf(m_currentQuickFilter, StringComparison.InvariantCultureIgnoreCase) != -1 ||
                ((Priorities)(item.Priority)).ToString().IndexOf(m_currentQuickFilter, StringComparison.InvariantCultureIgnoreCase) != -1) && item.IsInScope))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The menu opens 4 pixels below the button's bottom-left corner, converted to canvas
        /// coordinates. A click while the menu is already open does nothing.
        /// </summary>
        void  m_filterButton_Click(object sender, RoutedEventArgs e)
        {
            if (InModalState)
                return;
            if (m_filterMenu.Visibility == Visibility.Visible)
            {                
                return;
            }
            GeneralTransform compositionMatrix = m_filterButton.TransformToVisual(m_controlRootCanvas);
            Point leftTop = compositionMatrix.Transform(new Point(0, m_filterButton.ActualHeight + 4));
            m_filterMenu.Show(m_alarmFilters, m_currentFilter, leftTop);
        }

        void ShowCustomFilter(CustomAlarmFilter filter)
        {
            if (InModalState)
                return;
            if (filter != null)
                m_customFilterDialog.DataContext = new CustomAlarmFilter(filter); // Copy so any changes don't affect original
            else
                m_customFilterDialog.DataContext = new CustomAlarmFilter() { Title = "New Custom Filter" };

            // Making the dialog visible and running UpdateLayout first gives it a measured size,
            // which PositionPopup needs to centre it.
            m_customFilterDialog.Visibility = Visibility.Visible;
            m_customFilterDialog.UpdateLayout();
            PositionPopup(m_customFilterDialog);
       }

        /// <summary>
        /// A predefined filter fails the cast to CustomAlarmFilter, so editing one opens the dialog
        /// for a new filter.
        /// </summary>
        void m_filterMenu_FilterEdit(MenuItem menuItem)
        {
            m_filterMenu.Hide();
            ShowCustomFilter(m_alarmFilters[menuItem.Text] as CustomAlarmFilter);
        }

        /// <summary>
        /// The entry is always removed from the dictionary. The view is rebuilt only when the
        /// deleted filter was the current one, which is compared by title.
        /// </summary>
        void m_filterMenu_FilterDelete(MenuItem menuItem)
        {
            m_filterMenu.Hide();
            m_alarmFilters.Remove(menuItem.Text);
            if (m_currentFilter == null || !m_currentFilter.Title.Equals(menuItem.Text))
                return;

            m_currentFilter = null;
            ApplyCurrentFilterAndSorting();
        }

        /// <summary>
        /// Rebuilds the view from scratch rather than patching it. Every item in m_items is
        /// filtered, sorted with this class as the comparer, copied into a new collection and
        /// trimmed to the cap. The grid, the filter status and the count label are then updated.
        /// Sorting is skipped only while m_sortSettings is still null.
        /// </summary>
        void ApplyCurrentFilterAndSorting()
        {
            lock (m_items)
            {
                m_presentedItems = new ObservableCollection<AlarmSummaryItem>();
                List<AlarmSummaryItem> allItems = new List<AlarmSummaryItem>();
                foreach (AlarmSummaryItem item in m_items)
                {
                    if (CheckItem(item))
                        allItems.Add(item);
                }
                if (m_sortSettings != null)
                    allItems.Sort(this);
                foreach (AlarmSummaryItem item in allItems)
                    m_presentedItems.Add(item);
                while (m_presentedItems.Count > m_maxPresentedItems)
                {
                    m_presentedItems.RemoveAt(m_presentedItems.Count - 1);
                }
            }
            m_dataGrid.ItemsSource = m_presentedItems;
            m_filterStatusText.Text = string.Format(CultureInfo.InvariantCulture,
                Resource.ResourceManager.GetString("statusFilterApplied"),
                m_currentFilter != null ? m_currentFilter.Title : "none");
            m_filterStatusCancel.Visibility = m_currentFilter == null ? Visibility.Collapsed : Visibility.Visible;
            m_alarmCount.Text = string.Format(CultureInfo.InvariantCulture,
                Resource.ResourceManager.GetString("statusEventsInView"), m_presentedItems.Count);
        }

        /// <summary>
        /// UpdateLayout runs between Show and PositionPopup so that the dialog's actual size is
        /// known when it is centred.
        /// </summary>
        void  m_sortButton_Click(object sender, RoutedEventArgs e)
        {
            if (InModalState)
                return;
            m_sortDialog.Show(m_sortSettings);
            UpdateLayout();
            PositionPopup(m_sortDialog);
        }

        /// <summary>
        /// Returns the height of the root visual's element named "_vpBanner", or 0 when there is no
        /// such user control.
        /// </summary>
        static double GetBannerHeight()
        {
            double height = 0;
            FrameworkElement rootElement = Application.Current.RootVisual as FrameworkElement;
            if (rootElement != null)
            {
                UserControl banner = rootElement.FindName("_vpBanner") as UserControl;
                if (banner != null)
                {
                    height = banner.ActualHeight;
                }
            }
            return height;
        }
        /// <summary>
        /// Show a popup in the center of the window, or near the top if it's too big
        /// </summary>
        /// <param name="popup"></param>
        /// <returns></returns>
        Point PositionPopup(UserControl popup)
        {
            double bannerheight = GetBannerHeight();
            double top = (ActualHeight - popup.ActualHeight) / 2;
            double left = (ActualWidth - popup.ActualWidth) / 2;
            GeneralTransform gt = m_controlRootCanvas.TransformToVisual(Application.Current.RootVisual);
            if ((gt.Transform(new Point(0, 0)).Y - bannerheight + top) < 0)
                top = 0;
            popup.SetValue(Canvas.TopProperty, top);
            popup.SetValue(Canvas.LeftProperty, left);
            return new Point(left, top);
        }

        /// <summary>
        /// Nulls sort first. Otherwise the three configured keys are tried in order, and the first
        /// non-zero result wins. If all three keys are None, every pair compares equal.
        /// </summary>
        public int Compare(AlarmSummaryItem x, AlarmSummaryItem y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                int firstFieldCompare = CompareItemStep(x, y, CompareSteps.First);
                if (firstFieldCompare != 0)
                {
                    return firstFieldCompare;
                }
                int secondFieldCompare = CompareItemStep(x, y, CompareSteps.Second);
                if (secondFieldCompare != 0)
                {
                    return secondFieldCompare;
                }
                else
                {
                    return CompareItemStep(x, y, CompareSteps.Third);
                }
            }
        }

        /// <summary>
        /// Reads the field and order for the given step. Ascending puts false before true for Ack
        /// and State, and older before newer for Date. Descending reverses this; for example, a
        /// date of 10:05 against 10:01 gives -1, so the newer item comes first. Message uses
        /// ordinal comparison, negated when descending, and Priority compares the numbers.
        /// </summary>
        int CompareItemStep(AlarmSummaryItem x, AlarmSummaryItem y, CompareSteps step)
        {
            SortFields thisField;
            SortOrders  thisOrder;
            switch (step)
            {
                case CompareSteps.First:
                    thisField = m_sortSettings.SortField1;
                    thisOrder = m_sortSettings.SortOrder1;
                    break;
                case CompareSteps.Second:
                    thisField = m_sortSettings.SortField2;
                    thisOrder = m_sortSettings.SortOrder2;
                    break;
                case CompareSteps.Third:
                    thisField = m_sortSettings.SortField3;
                    thisOrder = m_sortSettings.SortOrder3;
                    break;
                default:
                    throw new ArgumentException("Invalid compare step " + (int)step);
            }
            switch (thisField)
            {
                case SortFields.None:
                    return 0;
                case SortFields.Ack:
                    {
                        if (x.IsAcked == y.IsAcked)
                            return 0;
                        if (thisOrder == SortOrders.Asc && !x.IsAcked || thisOrder == SortOrders.Desc && x.IsAcked)
                            return -1;
                        else
                            return 1;
                    }
                case SortFields.State:
                    {
                        if (x.IsActive == y.IsActive)
                            return 0;
                        if (thisOrder == SortOrders.Asc && !x.IsActive || thisOrder == SortOrders.Desc && x.IsActive)
                            return -1;
                        else
                            return 1;
                    }
                case SortFields.Date:
                    {
                        if (x.LastUpdateTime == y.LastUpdateTime)
                            return 0;
                        if (thisOrder == SortOrders.Asc && x.LastUpdateTime < y.LastUpdateTime
                            || thisOrder == SortOrders.Desc && x.LastUpdateTime > y.LastUpdateTime)
                            return -1;
                        else
                            return 1;
                    }
                case SortFields.Message:
                    {
                        int msgComp = string.CompareOrdinal(x.Message, y.Message);
                        if (thisOrder == SortOrders.Asc)
                            return msgComp;
                        else
                            return -msgComp;
                    }
                case SortFields.Priority:
                    {
                        if (x.Priority == y.Priority)
                            return 0;
                        if (thisOrder == SortOrders.Asc && x.Priority < y.Priority
                            || thisOrder == SortOrders.Desc && x.Priority > y.Priority)
                            return -1;
                        else
                            return 1;
                    }
                default:
                    throw new ArgumentException("Invalid sort field" + thisField.ToString());
            }
        }

        void DataGridFrozenGrid_MouseEnter(object sender, MouseEventArgs e)
        {
            if (InModalState)
                return;
            Grid grid = sender as Grid;
            if (grid != null)
            {
                // The hover highlight is the row grid's fourth child, so this depends on the order
                // of children in the row template.
                Rectangle highlightRect = grid.Children[3] as Rectangle;
                if (highlightRect != null)
                {
                    highlightRect.Opacity = 1;
                }
            }
        }

        void DataGridFrozenGrid_MouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving clears the highlight even in a modal state, so a highlight set before a
            // dialog opened does not stick.
            Rectangle highlightRect = (sender as Grid).Children[3] as Rectangle;
            if (highlightRect != null)
            {
                highlightRect.Opacity = 0;
            }
        }

        void DataGridFrozenGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (InModalState || m_alarmDetailDialog.Visibility == Visibility.Visible)
                return;
            Grid grid = sender as Grid;
            if (grid != null)
            {
                // The fifth child is the selection marker. It is handed to the detail dialog,
                // which then shows the row's data item no wider than the grid minus 4.
                Rectangle highlightRect = grid.Children[4] as Rectangle;
                if (highlightRect != null)
                {
                    highlightRect.Opacity = 1;
                    m_alarmDetailDialog.SelectionRectangle = highlightRect;
                }
                m_alarmDetailDialog.DataContext = grid.DataContext;
                m_alarmDetailDialog.Visibility = Visibility.Visible;
                m_alarmDetailDialog.MaxWidth = m_dataGrid.Width - 4;
                m_alarmDetailDialog.UpdateLayout();
                // The dialog is placed only while its Position is still the origin, so later
                // openings keep the earlier placement.
                if (m_alarmDetailDialog.Position.X == 0 && m_alarmDetailDialog.Position.Y == 0)
                {
                    m_alarmDetailDialog.Position = PositionPopup(m_alarmDetailDialog);
                }
            }
        }

        /// <summary>
        /// Clears only the named filter; the quick filter text and the sort settings still apply to
        /// the rebuilt view.
        /// </summary>
        void OnFilterStatusCancel(object sender, MouseButtonEventArgs e)
        {
            m_currentFilter = null;
            ApplyCurrentFilterAndSorting();
        }
    }
}
