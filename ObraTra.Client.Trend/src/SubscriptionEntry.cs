namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Contains a (dynamically loaded) representation of a subscription, from metadata to optionally
    /// an instance of the Subscription class loaded into memory
    /// </summary>
    public class SubscriptionEntry
    {
        private string _resource;

        /// <summary>
        /// Gets or sets the user or UI defined properties of the subscription entry, which are a collection of key/value pairs
        /// </summary>
        private Properties _properties = new Properties(true);
        public Properties Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }

        /// <summary>
        /// Gets or sets the type of trend this represents
        /// </summary>
        private TrendType _tt = ObraTra.Client.Trend.TrendType.VPClientLiveData;
        /// <summary>
        /// New entries default to live data, so SupportsHistoricalData is false until this changes.
        /// </summary>
        public TrendType TrendType
        {
            get { return _tt; }
            set { _tt = value; }
        }

        /// <summary>
        /// Gets or sets the name of the class type name to which this subscription maps
        /// </summary>
        private string _classTypeName = "ObraTra.Client.Trend.VPClientSubscription";
        /// <summary>
        /// Together with Assembly, this names the type used for this subscription. The default
        /// points to the live client subscription.
        /// </summary>
        public string ClassTypeName
        {
            get
            {
                return _classTypeName;
            }
            set
            {
                _classTypeName = value;
            }
        }

        /// <summary>
        /// Gets or sets the assembly in which the subscription resides
        /// </summary>
        private string _assembly = "ObraTra.Client.Trend.dll";
        public string Assembly
        {
            get
            {
                return _assembly;
            }
            set
            {
                _assembly = value;
            }
        }

        /// <summary>
        /// Gets or sets the resource used to obtain the attributes for this subscription entry
        /// </summary>
        public string Resource
        {
            get { return _resource; }
            set { _resource = value; }
        }

        /// <summary>
        /// Gets or sets the server set used by this subscription entry
        /// </summary>
        private string _serverSet = "Default";
        /// <summary>
        /// Pen.HasServerInSet matches on this exact string. The default is "Default".
        /// </summary>
        public string ServerSet
        {
            get { return _serverSet; }
            set { _serverSet = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this subscription entry supports historical data
        /// </summary>
        public bool SupportsHistoricalData
        {
            get
            {
                // Only these two trend types count as historical. This is the same set that
                // Pen.HasHistoricalData accepts.
                return _tt == ObraTra.Client.Trend.TrendType.VPClientHistoricalData || _tt == ObraTra.Client.Trend.TrendType.HistoricalData;
            }
        }

        /// <summary>
        /// Gets or sets the instance of the subscription which can be instantiated separately - i.e. not always
        /// </summary>
        public ISubscription Instance { get; set; }
    }
}
