/*
 * ChartPanel that keeps the base background drawing but draws no major chart lines at all.
 */
using System.Windows;
using System.Windows.Controls;

namespace ObraTra.Client.Trend
{
	public class BlankPanel : ChartPanel
	{
        public override void DrawBackground(RedrawHint hint)
		{
			base.DrawBackground(hint);
		}
		
		public override void DrawMajorChartLines(RedrawHint hint, Canvas glyphsCanvas, double top, double left, double height, double width, double scaleX, double scaleY)
		{
		}
	}
}
