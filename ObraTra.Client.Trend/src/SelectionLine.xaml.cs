/*
 * A selection line with top and bottom markers, placed on a chart canvas. Top and Left set its
 * Canvas position, Stroke paints the line and both markers, and LineStyle becomes a dash pattern
 * for the line.
 */
namespace ObraTra.Client.Trend
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Ink;
	using System.Windows.Media;
	using System.Windows.Media.Animation;

	public partial class SelectionLine : UserControl
	{
		private LineStyle _lineStyle = LineStyle.Solid;

		/// <summary>
		/// The grid is 4 units shorter than the reported height. Setting 100 gives a 96-unit grid,
		/// and reading it back returns 100.
		/// </summary>
		public double Height
		{
			get { return _grid.Height + 4;  }
			set { _grid.Height = value - 4; }
		}
		public Brush Stroke
		{
			get { return _line.Fill; }
			// The line is a Rectangle, so the brush goes to Fill.
			set { _line.Fill = _bottomMarker.Fill = _topMarker.Fill = value; }
		}

		public double Top
		{
			get { return (double) GetValue(Canvas.TopProperty); }
			set { SetValue(Canvas.TopProperty, value); }
		}
		public double Left
		{
			get { return (double) GetValue(Canvas.LeftProperty); }
			set { SetValue(Canvas.LeftProperty, value); }
		}
		public double Thickness
		{
			get { return _line.StrokeThickness; }
			set { _line.StrokeThickness = value; }
		}
		public LineStyle LineStyle
		{
			get { return _lineStyle; }
			set
			{
				_lineStyle = value;
				_line.StrokeDashArray = UIUtility.DashArray(value);
			}
		}
		public Canvas ParentChartPanel { get; set; }

		public SelectionLine()
		{
 			InitializeComponent();
		}
	}
}
