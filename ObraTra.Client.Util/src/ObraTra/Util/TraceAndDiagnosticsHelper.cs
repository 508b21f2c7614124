/*
 * Sends every logging call to Trace.WriteLine and ignores severity, so trace and diagnostics
 * messages end up in the same buffered output.
 */
namespace ObraTra.Util
{
    public static class TraceAndDiagnosticsHelper
    {
        public static void LogMessage(string strMessage, RNADiagSeverity severity)
        {
            Trace.WriteLine(strMessage);
        }

        public static void LogMessageToTraceLog(string strMessage)
        {
            Trace.WriteLine(strMessage);
        }

        public static void LogMessageToDiagnosticsLog(string strMessage, RNADiagSeverity severity)
        {
            Trace.WriteLine(strMessage);
        }
    }
}
