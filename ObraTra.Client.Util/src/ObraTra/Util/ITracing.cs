namespace ObraTra.Util
{
    /// <summary>
    /// Implemented by the application to switch Trace on, and its output to the isolated-storage
    /// log. Trace reads both flags once from Application.Current.
    /// </summary>
    public interface ITracing
    {
        bool IsTracingOn { get; }
        bool IsTracingWrittenToFile { get; }
    }
}
