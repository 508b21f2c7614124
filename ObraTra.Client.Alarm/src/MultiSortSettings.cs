/*
 * Sort settings with up to three ranked pairs of sort field and sort order, plus an IsEnabled
 * flag. Every field and order setter raises PropertyChanged with its property name, so two-way
 * bindings in a settings view stay in step. IsEnabled is a plain stored flag, and its setter
 * raises no notification. Each pair defaults to the zero value of its enum until it is set.
 */
using System;
using System.ComponentModel;

namespace ObraTra.Client.Alarm
{
  public class MultiSortSettings : INotifyPropertyChanged
  {
    #region Properties
    //IsEnabled----------------------------------------------------
    private bool m_isEnabled;
    public bool IsEnabled
    {
      get { return m_isEnabled; }
      set { m_isEnabled = value; }
    }

    //SortField1----------------------------------------------------
    private SortFields m_sortField1;
    /// <summary>
    /// Primary sort key; SortField2 and SortField3 follow in rank, each with the order of the same
    /// number.
    /// </summary>
    public SortFields SortField1
    {
      get { return m_sortField1; }
      set { m_sortField1 = value; OnPropertyChanged("SortField1"); }
    }

    //SortOrder1----------------------------------------------------
    private SortOrders m_sortOrder1;
    public SortOrders SortOrder1
    {
      get { return m_sortOrder1; }
      set { m_sortOrder1 = value; OnPropertyChanged("SortOrder1"); }
    }

    //SortField2----------------------------------------------------
    private SortFields m_sortField2;
    public SortFields SortField2
    {
      get { return m_sortField2; }
      set { m_sortField2 = value; OnPropertyChanged("SortField2"); }
    }

    //SortOrder2----------------------------------------------------
    private SortOrders m_sortOrder2;
    public SortOrders SortOrder2
    {
      get { return m_sortOrder2; }
      set { m_sortOrder2 = value; OnPropertyChanged("SortOrder2"); }
    }

    //SortField3----------------------------------------------------
    private SortFields m_sortField3;
    public SortFields SortField3
    {
      get { return m_sortField3; }
      set { m_sortField3 = value; OnPropertyChanged("SortField3"); }
    }

    //SortOrder3----------------------------------------------------
    private SortOrders m_sortOrder3;
    public SortOrders SortOrder3
    {
      get { return m_sortOrder3; }
      set { m_sortOrder3 = value; OnPropertyChanged("SortOrder3"); }
    }

    #endregion

    #region INotifyPropertyChanged
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Copying the event is not needed here because handlers are only attached and raised on the UI
    /// thread; the null check skips raising when nothing is bound.
    /// </summary>
    protected virtual void OnPropertyChanged(String propName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propName));
    }
    #endregion
  }
}
