namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Structure to hold the status changes of the DataManager
    /// </summary>
    public struct RuntimeMachineStateChangeInfo
    {
        /// <summary>
        /// Old state of the DataManager
        /// </summary>
        public RuntimeMachineStatus OldState { get; set; }
        /// <summary>
        /// New state of the DataManager
        /// </summary>
        public RuntimeMachineStatus NewState { get; set; }
    }
}
