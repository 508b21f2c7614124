/*
 * Shows Status entries newest first in the List control. AddStatusItem and the Write*Message
 * helpers insert at index 0 of an observable collection bound as ItemsSource. Each change to the
 * collection shows the watermark only while the list is empty. Entries are removed with Ctrl+A
 * then Delete, or with an item's delete button. Error entries animate until the item is clicked.
 */
namespace ObraTra.Client.Toolkit.Controls
{
  #region Using Directives

  using System;
  using System.Collections.ObjectModel;
  using System.ComponentModel;
  using System.Windows;
  using System.Windows.Automation;
  using System.Windows.Automation.Peers;
  using System.Windows.Automation.Provider;
  using System.Windows.Controls;
  using System.Windows.Input;
  using System.Windows.Media.Animation;
  using System.Collections.Specialized;

  #endregion

  public partial class StatusBar : UserControl
  {
    #region Class Variables

    private ObservableCollection<Status> m_statusList;
    private DateTime m_lastTime;

    #endregion

    #region Constructor

    /// <summary>
    /// Everything after the design-mode check runs only at run time; in the designer m_statusList
    /// stays null and no handlers are attached.
    /// </summary>
    public StatusBar()
    {
      // Required to initialize variables
      InitializeComponent();

      // Check if in Design mode, and if so return
      if (DesignerProperties.GetIsInDesignMode(this)) return;
      
      m_statusList = new ObservableCollection<Status>();
      m_statusList.CollectionChanged+=new NotifyCollectionChangedEventHandler(CollectionChanged);
      List.ItemsSource = m_statusList;
      // This starts at DateTime.MinValue, so the first click can never fall inside the 300 ms
      // double-click window.
      m_lastTime = new DateTime();
      List.MouseWheel += new MouseWheelEventHandler(List_MouseWheel);
      List.KeyDown +=new KeyEventHandler(List_KeyDown);
    }
    #endregion

    void List_KeyDown(object sender, KeyEventArgs e)
    {
      // Ctrl+A selects every item by adding each one to SelectedItems, and Delete removes all
      // selected entries.
      if (e.Key == Key.A && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
      {
        foreach (object s in List.Items)
        {
          List.SelectedItems.Add(s);
        }
      }
      else if (e.Key == Key.Delete)
      {
        DeleteAllSelected();
      }
    }

    /// <summary>
    /// Each wheel event becomes one small vertical scroll step through the automation scroll
    /// pattern, and a peer is created if none exists. A negative Delta scrolls down. The event is
    /// marked handled either way.
    /// </summary>
    private void List_MouseWheel(object sender, MouseWheelEventArgs e)
    {
      AutomationPeer peer = FrameworkElementAutomationPeer.FromElement(sender as UIElement);
      peer = peer == null ? FrameworkElementAutomationPeer.CreatePeerForElement(sender as UIElement) : peer;

      IScrollProvider scroll = peer.GetPattern(PatternInterface.Scroll) as IScrollProvider;
      if (scroll != null)
      {
        int delta = Math.Sign(e.Delta);
        ScrollAmount change = (delta < 0) ? ScrollAmount.SmallIncrement : ScrollAmount.SmallDecrement;
        if (scroll.VerticallyScrollable)
        {
          scroll.Scroll(ScrollAmount.NoAmount, change);
        }
      }

      e.Handled = true;
    }

    #region Event Handlers

    private void CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (StatusWatermark != null)
      {
        if (m_statusList.Count == 0)
        {
          StatusWatermark.Visibility = Visibility.Visible;
        }
        else
        {
          StatusWatermark.Visibility = Visibility.Collapsed;
        }
      }
    }

    /// <summary>
    /// Error entries start StoryBoardError on the item element, and any other entry stops it.
    /// Passing true to Begin makes the storyboard controllable, so a later Stop on the same element
    /// can halt it.
    /// </summary>
    private void ItemLoaded(object sender, RoutedEventArgs e)
    {
      FrameworkElement element = sender as FrameworkElement;
      // WPF keeps the item's storyboard as a resource and runs it on the item.
      Storyboard sb = element.TryFindResource("StoryBoardError") as Storyboard;

      Status status = (Status)element.DataContext;
      if (status.Type == MessageType.Error)
      {
        sb.Begin(element, true);
      }
      else
      {
        sb.Stop(element);
      }
    }

    private void DeleteAllSelected()
    {
      // Removing an entry from the bound collection also drops it from SelectedItems, so index 0
      // moves on with each pass until the selection is empty.
      while (List.SelectedItems.Count > 0)
      {
        m_statusList.Remove((Status)List.SelectedItems[0]);
      }
    }
    /// <summary>
    /// Entries in the current selection are removed first. Then only the first entry whose ID
    /// equals the clicked button's Tag is removed.
    /// </summary>
    private void DeleteStatusItem(object sender, RoutedEventArgs e)
    {
      DeleteAllSelected();
      Button button = (Button)sender;
      for (int i = 0; i < m_statusList.Count; i++)
      {
        Status s = m_statusList[i];
        if (s.ID.CompareTo(button.Tag) == 0)
        {
          m_statusList.Remove(s);
          break;
        }
      }
    }

    #endregion

    #region Public Methods

    // Insert status item to the top of the status list
    public void AddStatusItem(Status status)
    {
      if (status != null)
      {
        m_statusList.Insert(0, status);
      }
    }

    #endregion

    #region Handy Utility Methods

    private void WriteMessage(MessageType type, string message, object details)
    {
      m_statusList.Insert(0, new Status(type, message, details));
    }
    public void WriteInfoMessage(string message, object details = null)
    {
      WriteMessage(MessageType.Information, message, details);
    }
    public void WriteWarningMessage(string message, object details = null)
    {
      WriteMessage(MessageType.Warning, message, details);
    }
    public void WriteErrorMessage(string message, object details = null)
    {
      WriteMessage(MessageType.Error, message, details);
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// A click stops the item's error animation and removes ItemLoaded from the element's Loaded
    /// event.
    /// </summary>
    private void ItemSelected(object sender, MouseButtonEventArgs e)
    {
      FrameworkElement element = sender as FrameworkElement;
      Storyboard sb = element.TryFindResource("StoryBoardError") as Storyboard;
      sb.Stop(element);
      element.Loaded -= new RoutedEventHandler(ItemLoaded);
    }
    /// <summary>
    /// A click counts as a double-click when it comes at most 300 ms after the previous one.
    /// m_lastTime updates on every click, so clicks at 0, 200 and 400 ms open the dialog twice.
    /// </summary>
    private void DoubleClickHandler(object sender, MouseButtonEventArgs e)
    {
      DateTime currentTime = System.DateTime.Now;
      if (currentTime.Subtract(m_lastTime).TotalMilliseconds <= 300)
      {
        Status s = (Status)List.SelectedItem;
        if (s != null)
        {
          // The dialog shows Details when it is set, and otherwise the Message text.
          object message = s.Details != null ? s.Details : s.Message;
          DialogBox dlg = new DialogBox(message, s.Type, DialogBoxButtons.Ok);
          dlg.CenterOnScreen();
          dlg.ShowModal();
        }
      }
      m_lastTime = currentTime;
    }
    #endregion
  }
}
