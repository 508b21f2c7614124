/*
 * Lets the user drag this panel around, and closes it on a button click. On closing it hides the
 * linked selection rectangle by setting its opacity to zero and stores the panel's canvas position
 * in Position.
 */
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows;
using ObraTra.Client.Util;

namespace ObraTra.Client.Alarm
{
    public partial class AlarmDetailDialog : UserControl
    {
        public Rectangle SelectionRectangle { get; set; }
        public Point Position { get; set; }
        FrameworkElementDragger m_dragger = new FrameworkElementDragger();

        public AlarmDetailDialog()
        {
            InitializeComponent();
            m_dragger.Attach(this);
            
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Collapsed;
            if (SelectionRectangle != null)
            {
                SelectionRectangle.Opacity = 0;
            }
            // Reads the attached Canvas.Left and Canvas.Top values that the dragger moves, so
            // Position holds where the panel was when it closed.
            Position = new Point((double)GetValue(Canvas.LeftProperty), (double)GetValue(Canvas.TopProperty));
        }


    }
}
