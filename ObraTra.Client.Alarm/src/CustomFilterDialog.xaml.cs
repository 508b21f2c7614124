/*
 * Draggable dialog for editing a custom alarm filter that is bound through its DataContext. OK
 * hands that filter to FilterChanged and closes only when the handler agrees. Cancel closes the
 * dialog at once.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObraTra.Client.Alarm
{
	public partial class CustomFilterDialog : UserControl
	{
    private FrameworkElementDragger m_dragger = new FrameworkElementDragger();
    
    public CustomFilterDialog()
		{
			this.InitializeComponent();

      // Lets the user move the dialog by dragging it on its parent canvas.
      m_dragger.Attach(this);
    }

    public event OnFilterChanged FilterChanged;

    private void m_customFilterOkButton_Click(object sender, RoutedEventArgs e)
    {
      // Closes when no handler is attached or the handler returns true; returning false keeps the
      // dialog open. A DataContext that is not a CustomAlarmFilter reaches the handler as null.
      if (FilterChanged == null || FilterChanged.Invoke(DataContext as CustomAlarmFilter))
        Visibility = Visibility.Collapsed;
    }

    private void m_customFilterCancelButton_Click(object sender, RoutedEventArgs e)
    {
      Visibility = Visibility.Collapsed;
    }

    public delegate bool OnFilterChanged(CustomAlarmFilter filter);
	}
}
