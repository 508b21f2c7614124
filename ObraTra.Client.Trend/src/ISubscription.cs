namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Marks a trend data subscription (Subscription and its VP kinds); a SubscriptionEntry holds
    /// its Instance as one.
    /// </summary>
    public interface ISubscription
    {
    }
}
