namespace ObraTra.Client.Trend
{
    /// <summary>
    /// When dialog is closed container to pass back results
    /// </summary>
    public class DialogResult
    {
        /// <summary>
        /// Result
        /// </summary>
        public int Result { get; set; }
    }
}
