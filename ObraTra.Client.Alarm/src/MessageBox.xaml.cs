/*
 * Draggable message dialog. Show places the text, makes the dialog visible, lays it out and
 * centres it on a canvas point. OK collapses it.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObraTra.Client.Alarm
{
	public partial class MessageBox : UserControl
	{
    private FrameworkElementDragger m_dragger = new FrameworkElementDragger();
    
    public MessageBox()
		{
			this.InitializeComponent();
      
      m_dragger.Attach(this);
    }

    private void m_okButton_Click(object sender, RoutedEventArgs e)
    {
      Visibility = Visibility.Collapsed;
    }

    public void Show(string message, Point center)
    {
      m_message.Text = message;

      Visibility = Visibility.Visible;
      // Layout must run first so ActualWidth and ActualHeight hold the new size. For example, a
      // 200 by 100 box centred on (400, 300) gets Left 300 and Top 250.
      UpdateLayout();
      SetValue(Canvas.TopProperty, center.Y - ActualHeight / 2.0);
      SetValue(Canvas.LeftProperty, center.X - ActualWidth / 2.0);
    }

	}
}
