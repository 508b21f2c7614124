namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Structure used to pass values to the ServerChangeEventHandler method
    /// </summary>
    public struct ServerChangeInfo
    {
        /// <summary>
        /// Requestor
        /// </summary>
        public object Requestor { get; set; }

        /// <summary>
        /// New server name
        /// </summary>
        public string Cluster { get; set; }

        /// <summary>
        /// New Server.
        /// </summary>
        public Server NewServer { get; set; }

        /// <summary>
        /// Old server.
        /// </summary>
        public Server OldServer { get; set; }

        /// <summary>
        /// Reason for the change
        /// </summary>
        public string Reason { get; set; }
        /// <summary>
        /// Load Balancing Rule
        /// </summary>
        public string Rule { get; set; }
    }

    /// <summary>
    /// Structure used for Logging
    /// </summary>
    public struct ServerChangeLog
    {
        /// <summary>
        /// New Server
        /// </summary>
        public string NewServer { get; set; }
        /// <summary>
        /// Old Server
        /// </summary>
        public string OldServer { get; set; }
        /// <summary>
        /// Cluster
        /// </summary>
        public string Cluster { get; set; }
        /// <summary>
        /// Requestor
        /// </summary>
        public string Requestor { get; set; }
        /// <summary>
        /// Reason for Change
        /// </summary>
        public string Reason { get; set; }
        /// <summary>
        /// Rule that helped load balance
        /// </summary>
        public string Rule { get; set; }
    }
}
