namespace ObraTra.Client.Trend
{
    /// <summary>
    /// The view of a DataPanel (named by DataPanel.ViewClassTypeName): a DataPanel is a chart
    /// panel, so its view draws its pens as a chart panel view does.
    /// </summary>
    public class DataPanelView : ChartPanelView
    {
    }
}
