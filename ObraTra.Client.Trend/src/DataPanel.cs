/*
 * ChartPanel whose only change is the view type name string it reports.
 */
namespace ObraTra.Client.Trend
{
	public class DataPanel : ChartPanel
	{
		public override string ViewClassTypeName{get { return "ObraTra.Client.Trend.DataPanelView";} }
	}
}
