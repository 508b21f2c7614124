namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Implementation of when the custom dialog is getting sync details
    /// </summary>
    public class DialogInfo
    {
        /// <summary>
        /// Info
        /// </summary>
        public object Info { get; set; }
    }

}
