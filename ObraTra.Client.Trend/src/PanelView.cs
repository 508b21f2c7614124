/*
 * Gives chart panels the shared plumbing they need to live inside a trend control. One Initialize
 * overload copies a panel's canvas, ordinal, size and title. The other sets up a single panel at
 * full height with ordinal 0 and assigns no canvas. Status changes from the trend control are
 * turned into redraws, and each redraw path marks the panel dirty first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ObraTra.Client.Trend
{
    public class PanelView : ChartPanel, IView
    {
        /// <summary>
        /// Kept from whichever Initialize overload ran last, for use by derived views.
        /// </summary>
        protected ViewManager viewManager { get; set; }

        public virtual void ShowPenCallouts(double percentXAxis, double pad, ChartRedrawReason reason)
        {

        }

        #region IChartPanel

        /// <summary>
        /// Notifies this chart panel of a change in configuration
        /// </summary>
        public void TrendControlStatusChangeEvent(ITrendControl source, TrendControlStatusChangeInfo trendControlStatusChangeInfo)
        {
            // Only skin and view-state changes cause a redraw, and the change info is passed
            // through as the redraw info.
            switch (trendControlStatusChangeInfo.ChangeType)
            {
                case TrendControlStatusChangeType.Skin:
                    this.Redraw(ChartRedrawReason.SkinChange, trendControlStatusChangeInfo);
                    break;
                case TrendControlStatusChangeType.ViewState:
                    this.Redraw(ChartRedrawReason.ViewStateChange, trendControlStatusChangeInfo);
                    break;
                // Other change types are ignored.
                default:
                    break;
            }
        }

        public PanelLayoutMode LayoutMode
        {
            get
            {
                return layoutMode;
            }
            set
            {
                // Setting the mode always triggers Resize, even if the value is unchanged.
                this.layoutMode = value;
                this.Resize();
            }
        }

        public virtual void Initialize(ViewManager viewManager, IDataManager dataManager, PanelBase panel, ITrendControl trendControl)
        {
            this.dataManager = dataManager;
            this.viewManager = viewManager;
            this.trendControl = trendControl;

            // Shares chart view settings with the trend control so this panel starts with the
            // control's look.
            this.ChartView.ShallowCopy(trendControl.ChartView);
            this.PanelCanvas = panel.PanelCanvas;                
            this.Ordinal = panel.Ordinal;
            this.HeightPercent = panel.HeightPercent;
            this.DisplayHeight = panel.DisplayHeight;
            this.DisplayWidth = panel.DisplayWidth;
            this.Title = panel.Title;
        }

        /// <summary>
        /// This overload leaves PanelCanvas, Title and the display sizes unset.
        /// </summary>
        public virtual void Initialize(ViewManager viewManager, IDataManager dataManager, ITrendControl trendControl)
        {
            this.viewManager = viewManager;
            this.HeightPercent = 100;
            this.trendControl = trendControl;
            this.dataManager = dataManager;
            this.Ordinal = 0;
        }

        public virtual void Initialized()
        {

        }

        /// <summary>
        /// Calls the virtual two-argument Redraw, so a subclass override of that method runs here,
        /// after Dirty has already been set.
        /// </summary>
        public bool Redraw(ChartRedrawReason reason)
        {
            this.Dirty = true;
            return this.Redraw(reason, null);
        }

        public override bool Redraw(ChartRedrawReason reason, object info)
        {
            this.Dirty = true;
            return base.Redraw(reason, info);
        }

        #endregion

        public PanelView()
            : base()
        {

        }


        /// <summary>
        /// Both zoom limits report true by default, so a base panel always presents itself as
        /// already at its zoom limits.
        /// </summary>
        public virtual bool IsMaxZoom
        {
            get
            {
                return true;
            }
        }

        public virtual bool IsMinZoom
        {
            get
            {
                return true;
            }
        }

        #region IView implementation

        /// <summary>
        /// Explicit interface implementation that forwards straight to the inherited Visibility.
        /// </summary>
        System.Windows.Visibility IView.Visibility
        {
            get
            {
                return base.Visibility;
            }
            set
            {
                base.Visibility = value;
            }
        }

        #endregion

    }
}
