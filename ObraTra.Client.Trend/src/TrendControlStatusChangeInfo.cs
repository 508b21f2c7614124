using System.Windows.Input;

namespace ObraTra.Client.Trend
{
    #region Trend Control Actions

    /// <summary>
    /// UI Change Information
    /// </summary>
    public class TrendControlStatusChangeInfo
    {
        /// <summary>
        /// Change type
        /// </summary>
        public TrendControlStatusChangeType ChangeType { get; set; }
        /// <summary>
        /// Actions to be taken to correct status
        /// </summary>
        public TrendControlStatusActions Actions { get; set; }

        /// <summary>
        /// ChromeVisibility
        /// </summary>
        public System.Windows.Visibility ChromeVisibility { get; set; }

        /// <summary>
        /// ViewState
        /// </summary>
        public ControlViewState ViewState { get; set; }

        /// <summary>
        /// ZoomFactor
        /// </summary>
        public double ZoomFactor { get; set; }

        /// <summary>
        /// MoveDirection
        /// </summary>
        public TrendControlMoveDirections MoveDirection { get; set; }

        /// <summary>
        /// Key
        /// </summary>
        public Key Key { get; set; }
    }

    #endregion
}
