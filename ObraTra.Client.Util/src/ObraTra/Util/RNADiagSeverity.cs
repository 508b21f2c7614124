namespace ObraTra.Util
{
    /// <summary>
    /// Severity handed to TraceAndDiagnosticsHelper with a diagnostics message.
    /// </summary>
    public enum RNADiagSeverity
    {
        Error,
        Warning
    }
}
