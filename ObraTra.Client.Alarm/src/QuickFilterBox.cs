/*
 * Debounces typing in a text box into one filter notification. Each text change restarts a 500 ms
 * dispatcher timer, and only when it fires with no newer change is the current text raised through
 * QuickFilterChanged. The focus handlers swap a placeholder text from the resources in and out,
 * and that placeholder is reported as an empty filter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace ObraTra.Client.Alarm
{
    public partial class QuickFilterBox : UserControl
    {
        private const Int32         m_quickFilterInterval = 500;

        public delegate void OnQuickFilterChanged ( string quickFilter );
        public event OnQuickFilterChanged           QuickFilterChanged;

        /// <summary>
        /// Creates a new instance of the QuickFilterBox
        /// </summary>
        public QuickFilterBox ()
        {
            InitializeComponent ();
            m_quickFilterTimer.Interval = TimeSpan.FromMilliseconds ( m_quickFilterInterval );
            m_quickFilterTimer.Tick += new EventHandler ( OnQuickFilterTick );
        }

        private DispatcherTimer     m_quickFilterTimer = new DispatcherTimer ();
        private void OnQuickFilterTick ( Object sender, EventArgs e )
        {
            // Stopping the timer here makes each burst of typing yield a single event. The lock is
            // taken on the timer object, which both handlers share.
            lock ( m_quickFilterTimer ) { m_quickFilterTimer.Stop (); }
            String quickFilter = String.Empty;

            // Text equal to the placeholder counts as no filter, so an unfocused empty box reports
            // String.Empty rather than the placeholder text.
            if (( m_quickFilterText.Text.Length > 0 )&&( !m_quickFilterText.Text.Equals ( Resource.ResourceManager.GetString ( "quickFilterStub" ))))
            {
                quickFilter = m_quickFilterText.Text;
            }

            if ( !ReferenceEquals ( QuickFilterChanged, null ))
            { QuickFilterChanged ( quickFilter ); }
        }

        private void m_quickFilterText_TextChanged ( object sender, TextChangedEventArgs e )
        {
            lock ( m_quickFilterTimer )
            {
                // Stopping and then starting restarts the countdown. For example, keys pressed at
                // 0, 200 and 400 ms give one tick at about 900 ms.
                if ( m_quickFilterTimer.IsEnabled ) { m_quickFilterTimer.Stop (); }
                m_quickFilterTimer.Start ();   
            }
        }

        private void m_quickFilterText_GotFocus ( object sender, RoutedEventArgs e )
        {
            TextBox textBox = sender as TextBox;
            // Only the placeholder is cleared, so text the user typed survives a refocus.
            if ( textBox.Text.Equals ( Resource.ResourceManager.GetString ( "quickFilterStub" )))
            { textBox.Text = String.Empty; }
            m_quickFilterText.Foreground = new SolidColorBrush ( Colors.Black );
        }

        private void m_quickFilterText_LostFocus ( object sender, RoutedEventArgs e )
        {
            // Only an empty box gets the grey placeholder. A box with typed text keeps its black
            // foreground.
            if ( m_quickFilterText.Text.Length == 0 )
            {
                m_quickFilterText.Text       = Resource.ResourceManager.GetString ( "quickFilterStub" );
                m_quickFilterText.Foreground = new SolidColorBrush ( Colors.LightGray );
            }
        }
    }
}
