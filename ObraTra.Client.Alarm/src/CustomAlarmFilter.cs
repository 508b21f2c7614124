/*
 * Holds a user-defined alarm filter: a title and eight flags for acknowledged, unacknowledged,
 * active and inactive state and for low, medium, high and urgent priority. Every flag setter
 * stores the value and then raises a property change through the base class, so bound controls
 * update. The copy constructor copies the title and all eight flags, so a filter can be edited as
 * a copy without touching the source.
 */
namespace ObraTra.Client.Alarm
{
  public class CustomAlarmFilter : AlarmFilter
  {
    public CustomAlarmFilter()
    {
      m_filterType = AlarmFilterType.Custom;
    }

    /// <summary>
    /// Builds a copy; the filter type is set to Custom again rather than copied from the source.
    /// </summary>
    public CustomAlarmFilter(CustomAlarmFilter src)
    {
      m_filterType = AlarmFilterType.Custom;
      m_title = src.m_title;
      m_isAcked = src.m_isAcked;
      m_isUnacked = src.m_isUnacked;
      m_isActive = src.m_isActive;
      m_isInactive = src.m_isInactive;
      m_isLow = src.m_isLow;
      m_isMedium = src.m_isMedium;
      m_isHigh = src.m_isHigh;
      m_isUrgent = src.m_isUrgent;
    }
    // Properties
    protected bool m_isAcked;
    public bool IsAcked
    {
      get { return m_isAcked;}
      set { m_isAcked = value; OnPropertyChanged("IsAcked"); }
    }
    
    protected bool m_isUnacked;
    public bool IsUnacked
    {
      get { return m_isUnacked;}
      set { m_isUnacked = value; OnPropertyChanged("IsUnacked"); }
    }
    
    protected bool m_isActive;
    public bool IsActive
    {
      get { return m_isActive;}
      set { m_isActive = value; OnPropertyChanged("IsActive"); }
    }
    
    protected bool m_isInactive;
    public bool IsInactive
    {
      get { return m_isInactive;}
      set { m_isInactive = value; OnPropertyChanged("IsInactive"); }
    }
    
    protected bool m_isLow;
    public bool IsLow
    {
      get { return m_isLow;}
      set { m_isLow = value; OnPropertyChanged("IsLow"); }
    }
    
    protected bool m_isMedium;
    public bool IsMedium
    {
      get { return m_isMedium;}
      set { m_isMedium = value; OnPropertyChanged("IsMedium"); }
    }
    
    protected bool m_isHigh;
    public bool IsHigh
    {
      get { return m_isHigh;}
      set { m_isHigh = value; OnPropertyChanged("IsHigh"); }
    }
    
    protected bool m_isUrgent;
    public bool IsUrgent
    {
      get { return m_isUrgent;}
      set { m_isUrgent = value; OnPropertyChanged("IsUrgent"); }
    }
  }
}
