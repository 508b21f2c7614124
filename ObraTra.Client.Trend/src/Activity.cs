namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Structure to hold the information for ChartPanelActivityDelegate call
    /// </summary>
    public struct ChartPanelActivityInfo
    {
        /// <summary>
        /// Action of the Chartpanel
        /// </summary>
        public ChartPanelAction Action { get; set; }
        /// <summary>
        /// OldValue1
        /// </summary>
        public object OldValue1 { get; set; }
        /// <summary>
        /// OldValue2
        /// </summary>
        public object OldValue2 { get; set; }
        /// <summary>
        /// NewValue1
        /// </summary>
        public object NewValue1 { get; set; }
        /// <summary>
        /// Newvalue2
        /// </summary>
        public object NewValue2 { get; set; }

        /// <summary>
        /// Default overridden method.
        /// </summary>
        public override bool Equals(object obj)
        {
            // These overrides forward to the base ValueType behaviour, so equality compares field
            // values.
            return base.Equals(obj);
        }

        /// <summary>
        /// Default overridden method.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// This carries the payload of the DataManagerActivityEventHandler. TrendId names the trend
    /// that the action concerns.
    /// </summary>
    public class DataManagerActivityInfo
    {
        public DataManagerAction Action { get; set; }
        public object OldValue { get; set; }
        public object NewValue { get; set; }
        public string TrendId { get; set; }
    }
}
