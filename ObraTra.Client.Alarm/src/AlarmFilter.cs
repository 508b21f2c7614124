/*
 * Holds a filter's display title and filter type as a bindable object. Only a change to Title
 * raises PropertyChanged, so views bound to FilterType are not told when it changes.
 */
using System.ComponentModel;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Alarm
{
    public class AlarmFilter : INotifyPropertyChanged
    {
        protected string m_title;
        protected AlarmFilterType m_filterType;

        public string Title
        {
            get
            {
                return m_title;
            }
            set
            {
                m_title = value;
                OnPropertyChanged("Title");
            }
        }

        public AlarmFilterType FilterType
        {
            get
            {
                return m_filterType;
            }
            set
            {
                m_filterType = value;
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is protected virtual so subclasses can raise notifications for their own
        /// properties. When no handler is attached, nothing happens.
        /// </summary>
        protected virtual void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
