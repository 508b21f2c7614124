/*
 * Pop-up menu that lists alarm filters plus a final "add filter" entry and reports the user's
 * choice through the FilterSelect, FilterEdit and FilterDelete events. Show builds one MenuItem
 * per filter, lays them out, gives all titles the same width and places the menu at a canvas
 * point. Hide detaches every handler that CreateMenuItem attached and empties the panel. Show adds
 * to the panel without clearing it, so each Show must follow a Hide. Leaving the menu with the
 * mouse hides it only after the pointer has entered it once.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows.Media;

namespace ObraTra.Client.Alarm
{
	public partial class FilterMenu : UserControl
	{
    /// <summary>
    /// Upper bound, in pixels, on the shared title width set by AlignMenuItems.
    /// </summary>
    private const double m_maxMenuTitleLength = 300.0;

    public FilterMenu()
		{
			// Required to initialize variables
			InitializeComponent();
		}

    /// <summary>
    /// The item whose filter is the same object as currentFilter is drawn checked. Custom filters
    /// show edit and delete buttons. The add entry is neither checked nor custom.
    /// </summary>
    public void Show(Dictionary<string, AlarmFilter> filters, AlarmFilter currentFilter, Point leftTop)
    {
      foreach (AlarmFilter filter in filters.Values)
      {
        m_filtersPanel.Children.Add(CreateMenuItem(filter.Title, (currentFilter == filter), filter.FilterType == AlarmFilterType.Custom));
      }

      // The add entry is always last and always present, so the panel is never empty after Show.
      m_filtersPanel.Children.Add(CreateMenuItem(Resource.ResourceManager.GetString("filterAdd"), false, false));

      Visibility = Visibility.Visible;
      UpdateLayout();

      // Measures ActualWidth of the titles, which the layout above has given them.
      AlignMenuItems();
      SetValue(Canvas.TopProperty, leftTop.Y);
      SetValue(Canvas.LeftProperty, leftTop.X);
    }

    public void Hide()
    {
      MouseLeave -= this.OnMouseLeave;
      Visibility = Visibility.Collapsed;

      foreach (MenuItem item in m_filtersPanel.Children)
      {
        item.MouseEnter -= FilterMenuItem_MouseEnter;
        item.MouseLeave -= FilterMenuItem_MouseLeave;
        item.MouseLeftButtonDown -= FilterMenuItem_MouseLeftButtonDown;
        item.m_editButton.Click -= m_editFilterButton_Click;
        item.m_deleteButton.Click -= m_deleteFilterButton_Click;
      }

      m_filtersPanel.Children.Clear();
    }

    private MenuItem CreateMenuItem(string title, bool isChecked, bool isCustom)
    {
      // Foreground is assigned before Checked because the Foreground setter also recolours the
      // check mark. Checked then leaves the mark visible or turns it transparent.
      MenuItem item = new MenuItem { Background = new SolidColorBrush(Colors.White), Foreground = new SolidColorBrush(Colors.Black), Text = title, Checked = isChecked, IsCustom = isCustom };
      item.MouseEnter += FilterMenuItem_MouseEnter;
      item.MouseLeave += FilterMenuItem_MouseLeave;
      item.MouseLeftButtonDown += FilterMenuItem_MouseLeftButtonDown;
      item.m_editButton.Click += m_editFilterButton_Click;
      item.m_deleteButton.Click += m_deleteFilterButton_Click;

      return item;
    }

    private void m_editFilterButton_Click(object sender, RoutedEventArgs e)
    {
      // The owning MenuItem is found by walking up from the button through two StackPanels, so
      // this depends on that exact nesting in the MenuItem layout.
      if (FilterEdit != null)
        FilterEdit((((sender as Button).Parent as StackPanel).Parent as StackPanel).Parent as MenuItem);
    }

    private void m_deleteFilterButton_Click(object sender, RoutedEventArgs e)
    {
      if (FilterDelete != null)
        FilterDelete((((sender as Button).Parent as StackPanel).Parent as StackPanel).Parent as MenuItem);
    }

    /// <summary>
    /// Gives every title the width of the widest one, capped at m_maxMenuTitleLength. For example,
    /// titles of 120 and 340 pixels both become 300.
    /// </summary>
    private void AlignMenuItems()
    {
      double maxWidth = 0;

      foreach (MenuItem item in m_filtersPanel.Children)
      {
        if (item.m_text.ActualWidth > maxWidth)
        {
          maxWidth = item.m_text.ActualWidth;
        }
      }

      if (maxWidth > m_maxMenuTitleLength)
      {
        maxWidth = m_maxMenuTitleLength;
      }

      foreach (MenuItem item in m_filtersPanel.Children)
      {
        item.m_text.Width = maxWidth;
      }
    }

    private void FilterMenuItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // The menu is hidden before FilterSelect fires. The clicked item has been removed from the
      // panel by then but is still passed to the handler.
      Hide();

      if (FilterSelect != null)
        FilterSelect(sender as MenuItem);
    }

    private void FilterMenuItem_MouseEnter(object sender, MouseEventArgs e)
    {
      MenuItem item = sender as MenuItem;
      // Hover highlight; MouseLeave puts back the white background from CreateMenuItem.
      item.Background = new SolidColorBrush(Color.FromArgb(255, 210, 217, 223));
    }

    private void FilterMenuItem_MouseLeave(object sender, MouseEventArgs e)
    {
      MenuItem item = sender as MenuItem;
      item.Background = new SolidColorBrush(Colors.White);
    }

    private void OnMouseEnter(object sender, MouseEventArgs e)
    {
      // Subscribes the leave handler only after the pointer has entered, so a menu shown away from
      // the pointer stays open. Hide removes this subscription again.
      MouseLeave += this.OnMouseLeave;
    }

    private void OnMouseLeave(object sender, MouseEventArgs e)
    {
      Hide();
    }

    // Events -------------------------------------------------------

    #region OnFilterEdit

    public delegate void OnFilterEdit(MenuItem menuItem);

    public event OnFilterEdit FilterEdit;

    #endregion

    #region OnFilterDelete

    public delegate void OnFilterDelete(MenuItem menuItem);

    public event OnFilterDelete FilterDelete;

    #endregion

    #region OnFilterSelect

    public delegate void OnFilterSelect(MenuItem menuItem);

    public event OnFilterSelect FilterSelect;

    #endregion
  }
}
