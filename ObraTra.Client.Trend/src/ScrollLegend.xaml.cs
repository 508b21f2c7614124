/*
 * Lists the trend's pen buttons in a list box and passes height and brush settings through to it.
 * The selection is tied to the chart: when the list box loses its selection while it still has
 * items, the first pen's panel view has its selected pen cleared. A click on the control's own
 * background clears the selection in the same way. The vertical scroll bar shows while the mouse
 * is over the control and hides when it leaves.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObraTra.Client.Trend
{
	public partial class ScrollLegend : UserControl
	{
		public ScrollLegend()
		{
 			InitializeComponent();
			// Once loaded, the first pen is selected so the legend opens with a selection. An
			// empty list stays unselected.
			this.Loaded += 
				(sender, e) =>
					{
						if (_listBox.Items.Count > 0)
							_listBox.SelectedIndex = 0;
					};
		}

		public double Height
		{
			get { return _listBox.Height; }
			set { _listBox.Height = value; }
		}

		public System.Windows.Media.Brush Background
		{
			get { return _listBox.Background; }
			set { _listBox.Background = value; }
		}

		public System.Windows.Media.Brush BorderBrush
		{
			get { return _listBox.BorderBrush; }
			set { _listBox.BorderBrush = value; }
		}

		public void ShowLegendItem( PenBtn item )
		{
			_listBox.ScrollIntoView( item );
		}

		public void AddItem( PenBtn item )
		{
			item.Margin = new Thickness( -3,0,0,0 );
			_listBox.Items.Add( item );
		}

		public void RemoveItem ( PenBtn item )
		{
			if ( _listBox.Items.Contains( item ) )
			{
				_listBox.Items.Remove( item );
			}
		}

		private void MouseEnter(object sender, MouseEventArgs e)
		{
			_listBox.SetValue(ScrollViewer.VerticalScrollBarVisibilityProperty,
                              ScrollBarVisibility.Visible);
			_listBox.UpdateLayout();
		}

		private void MouseLeave(object sender, MouseEventArgs e)
		{
			_listBox.SetValue(ScrollViewer.VerticalScrollBarVisibilityProperty,
                              ScrollBarVisibility.Hidden);
			_listBox.UpdateLayout();
		}

		private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				// Only a cleared selection with items present gets here. The first item is used
				// only to reach its panel view, whose selected pen is then cleared.
				if (_listBox.SelectedIndex < 0 && _listBox.Items.Count > 0)
				{
					PenBtn pen = _listBox.Items[0] as PenBtn;
					if ( pen != null )
					{
						ChartPanelView pnvw = pen.Pen.PanelView;
						pnvw.SelectedPen = null; 
					}
				}
			}
			catch ( Exception ex )
			{
				Diag.LogException( "Legend OnSelChange", ex );
			}
		}

		private void MouseLButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Acts only when the sender is this control itself. It clears the list box selection,
			// then clears the panel's selected pen through the first listed button, as
			// OnSelectionChanged does.
			if ( sender == this )
			{
				_listBox.SelectedItem = null;
				_listBox.SelectedIndex = -1;
				if (_listBox.SelectedIndex < 0 && _listBox.Items.Count > 0)
				{
					PenBtn pen = _listBox.Items[0] as PenBtn;
					if ( pen != null )
					{
						ChartPanelView pnvw = pen.Pen.PanelView;
						pnvw.SelectedPen = null; 
					}
				}
			}
		}
    }
}
