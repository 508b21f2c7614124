/*
 * Small on-canvas label that shows a pen's value or free text, with a colored border and a size
 * scaled to the trend control's view state. Update takes its text, scale and stacking from a data
 * point and its pen. UpdateText and ShowTextForTime place free text at a point, and
 * ShowTextForTime can also remove the label from its parent panel after a delay. Both paths set
 * the CtrlScale transform to 3 in maximized or fullscreen view and to 1 otherwise.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace ObraTra.Client.Trend
{
	public partial class DataPointCallout : UserControl, IDataPointCallout
	{
		/// <summary>
		/// Shows or hides both the control and its PenValue text.
		/// </summary>
		public new System.Windows.Visibility Visible { get{ return this.Visibility; } set{ this.Visibility = value; PenValue.Visibility = value; } }
		public double FontSize { get{ return PenValue.FontSize; } set{ PenValue.FontSize = value; } }
		public FontFamily FontFamily { get{ return PenValue.FontFamily; } set{ PenValue.FontFamily = value; } }

		/// <summary>
		/// Applies only to the _border element, not to the whole control.
		/// </summary>
		public double Opacity { get{ return _border.Opacity; } set{ _border.Opacity = value; } }
		public new string Text { get{ return PenValue.Text; } set{ PenValue.Text = value; } }
		public PenView.NumericToString StringMapper { get; set; }
		public string StringMapperKey { get; set; }

		public DataPointCallout()
		{
			InitializeComponent();
		}

		public void ShowTextForTime(string text, Point pt, System.Windows.Media.Brush brush, ITrendControl tx, double displayTime)
		{
			UpdateText(text, pt, brush, tx);
			// displayTime is in seconds; zero or a negative value leaves the callout in place
			// until something else removes it.
			if (displayTime > 0)
			{
				DispatcherTimer closeTimer = new DispatcherTimer();
				closeTimer.Interval = TimeSpan.FromSeconds(displayTime);
				// Runs once: the timer stops on its first tick and removes the callout only if its
				// parent is a Panel; otherwise the callout stays.
				closeTimer.Tick += new EventHandler((object sender, EventArgs e) => {
					closeTimer.Stop();
					Panel parent = this.Parent as Panel;
					if (parent != null)
						parent.Children.Remove(this);
				});
				closeTimer.Start();
			}
		}

		public void Update(DataPoint dp, IPen pen, Point pt, ChartPanelView chartPanelView)
		{
			this.Visibility = pen.Visibility;
			// Unless both a mapper and a key are present, the text comes from pen.ValueText, with
			// the parsed expression appended after " - " when the panel's DataPointCalloutStyle is
			// on; with both present, the mapper turns the value into text.
			if (StringMapper == null || StringMapperKey == null)
			{
				if (chartPanelView.DataPointCalloutStyle)
				{
					PenView penView = pen as PenView;
					string valueAsString = pen.ValueText(dp.Value) + " - " + (penView.Pen.ParsedExpression).ToString();
					PenValue.Text = valueAsString;
				}else
					PenValue.Text = pen.ValueText(dp.Value);
			}
			else
				PenValue.Text = StringMapper(this.StringMapperKey, dp.Value);
			// Selection doubles the view-state scale: a selected pen in fullscreen gives 3 × 2 =
			// 6, and an unselected pen in normal view stays at 1.
			double scale = ((pen.Selected)? 2.0 : 1.0);
			_border.BorderBrush = new SolidColorBrush(pen.Color); 
			if (pen.TrendControl.ViewState == ControlViewState.Maximized ||
				pen.TrendControl.ViewState == ControlViewState.Fullscreen)
			{
				CtrlScale.ScaleX = CtrlScale.ScaleY = 3;
			} 
			else 
			{
				CtrlScale.ScaleX = CtrlScale.ScaleY = 1;
			}
			CtrlScale.ScaleX *= scale;
			CtrlScale.ScaleY *= scale;
			// Selected callouts stack at Z 10, above unselected ones at 0; UpdateText uses 11 so
			// its callout sits above both.
			if(pen.Selected)
				SetValue(Canvas.ZIndexProperty, 10);
			else
				SetValue(Canvas.ZIndexProperty, 0);
		}

		public void UpdateText(string text, Point pt, System.Windows.Media.Brush brush, ITrendControl tx)
		{
			if (tx.ViewState == ControlViewState.Maximized ||
				tx.ViewState == ControlViewState.Fullscreen)
			{
				CtrlScale.ScaleX = CtrlScale.ScaleY = 3;
			} 
			else 
			{
				CtrlScale.ScaleX = CtrlScale.ScaleY = 1;
			}
			// These attached Canvas properties only place the control when its parent is a Canvas.
			this.SetValue(Canvas.TopProperty, pt.Y);
			this.SetValue(Canvas.LeftProperty, pt.X);
			this.SetValue(Canvas.ZIndexProperty, 11);
			PenValue.Text = text;
			_border.BorderBrush = brush;
		}

		/// <summary>
		/// The explicit interface members forward to the control's own size, visibility and
		/// SetValue.
		/// </summary>
		double IDataPointCallout.Height { get{ return this.Height; } set{ this.Height = value; } }
		double IDataPointCallout.Width { get{ return this.Width; } set{ this.Width = value; } }

		void IDataPointCallout.SetValue(DependencyProperty property, object value)
		{
			this.SetValue(property, value);
		}

		System.Windows.Visibility IDataPointCallout.Visibility { get{ return this.Visibility; } set{ this.Visibility = value; } }
	}
}
