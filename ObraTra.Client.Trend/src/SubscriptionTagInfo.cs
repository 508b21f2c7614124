namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Holds the tag, expression, area and group of a subscription
    /// </summary>
    public class SubscriptionTagInfo
    {
        /// <summary>
        /// Plain holder. All fields are null until set.
        /// </summary>
        public string Tag { get; set; }

        public string Expression { get; set; }

        public string Area { get; set; }

        public string Group { get; set; }
    }
}
