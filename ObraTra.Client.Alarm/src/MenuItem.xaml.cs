/*
 * Row of the filter menu with a title, a check mark and, for custom filters, a panel of edit and
 * delete buttons. Each property reads and writes the named parts of its layout directly. IsCustom
 * is the visibility of the button panel. Checked is whether the check mark's stroke is not
 * transparent.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Resources;

namespace ObraTra.Client.Alarm
{
	public partial class MenuItem : UserControl
	{
    public MenuItem()
		{
			// Required to initialize variables
			InitializeComponent();
		}

    public Brush Background
    {
      get{ return m_rootPanel.Background; }
      set{ m_rootPanel.Background = value; }
    }

    public bool IsCustom
    {
      get { return (m_customButtons.Visibility == Visibility.Visible) ; }
      set { m_customButtons.Visibility = (value == true? Visibility.Visible : Visibility.Collapsed); }
    }

    /// <summary>
    /// Reading assumes the stroke is a SolidColorBrush, which holds when the stroke is set by these
    /// setters with solid brushes.
    /// </summary>
    public bool Checked
    {
      get { return (((m_checkMark.Stroke as SolidColorBrush).Color != Colors.Transparent)); }
      // A checked mark takes the text colour, so it matches the current Foreground.
      set { m_checkMark.Stroke = (value == true? m_text.Foreground : new SolidColorBrush(Colors.Transparent)); }
    }

    public Brush Foreground
    {
      get { return m_text.Foreground; }
      // Also recolours the check mark, which makes it visible again; assign Checked after
      // Foreground.
      set { m_checkMark.Stroke = value;
            m_text.Foreground = value;
          }
    }

    public string Text
    {
      get { return m_text.Text; }
      set { m_text.Text = value; }
    }
	}
}
