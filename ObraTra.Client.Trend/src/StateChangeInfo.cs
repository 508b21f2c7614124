namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Structure to hold the details of a state changes that happens
    /// </summary>
    public struct StateChangeInfo
    {
        /// <summary>
        /// State that the StateMachine was in
        /// </summary>
        public RuntimeMachineStatus OldState { get; set; }
        /// <summary>
        /// State that StateMachine is currently in
        /// </summary>
        public RuntimeMachineStatus NewState { get; set; }
    }
}
