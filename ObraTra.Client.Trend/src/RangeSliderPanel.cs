/*
 * A panel whose ordinal Initialize only runs the PanelBase setup; the view-manager Initialize and
 * both Resize overrides are empty, so it builds no canvas and ignores resizes.
 */
namespace ObraTra.Client.Trend
{
    using System.Windows.Controls;
    using System.Windows;

    public class RangeSliderPanel : PanelBase
    {
        public override void Initialize(ITrendControl trendControl, int ordinal)
        {
            base.Initialize(trendControl, ordinal);
        }

        public override void Initialize(IViewManager viewManager, ITrendControl trendControl)
        {
        }

        public override void Resize()
        {
        }

        public override void Resize(RedrawHint hint)
        {
        }
    }
}
