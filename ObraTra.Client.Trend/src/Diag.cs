/*
 * Routes diagnostic messages from anywhere in the trend client to subscribers of the static
 * StatusUpdate event, each message prefixed with a timestamp and a one-letter kind marker. Every
 * Log method first compares the private Filter, fixed at Error, with a threshold level. It then
 * builds the text and raises the event with a null sender, but only if a handler is attached.
 * Which calls raise anything therefore depends only on how DiagnosticsLevel orders Trace, Debug,
 * Exception and Error.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Browser;
using System;
using System.Globalization;

namespace ObraTra.Client.Trend {
    /// <summary>
    /// Carries the level and the already formatted message text to StatusUpdate handlers; both are
    /// fixed at construction.
    /// </summary>
    class DiagStatusUpdateEventArgs : EventArgs {
        private readonly DiagnosticsLevel level;
        private readonly string status;
        public DiagnosticsLevel Level { get { return level; } }
        public string Status { get { return status; } }
        public DiagStatusUpdateEventArgs(DiagnosticsLevel level, string status) {
            this.level = level;
            this.status = status;
        }
    }
    internal sealed class Diag {
        /// <summary>
        /// Private constructor, so the class is used only through its static members.
        /// </summary>
        private Diag() { }
        /// <summary>
        /// Add a ChartControl StatusUpdate to this event handler
        /// </summary>
        public static event EventHandler<DiagStatusUpdateEventArgs> StatusUpdate;
        /// <summary>
        /// Captured once, when the class is first used; Timestamp measures elapsed time from it.
        /// </summary>
        static readonly DateTime startTime = DateTime.Now;
        /// <summary>
        /// Gives elapsed seconds.milliseconds, then wall-clock minutes:seconds:milliseconds.
        /// Seconds is only the 0–59 component and milliseconds are not padded, so 65.007 s elapsed
        /// renders as "5.7".
        /// </summary>
        private static string Timestamp {
            get {
                DateTime now = DateTime.Now;
                TimeSpan elapsed = now - startTime;
                return elapsed.Seconds.ToString(CultureInfo.InvariantCulture) + "." + elapsed.Milliseconds.ToString(CultureInfo.InvariantCulture) + " " +
                    now.ToString("mm:ss:fff", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Raised at level Info with marker "S", although the gate compares against Trace.
        /// </summary>
        public static void LogStatus(string status) {
            if (Filter >= DiagnosticsLevel.Trace && StatusUpdate != null)
                StatusUpdate(null, new DiagStatusUpdateEventArgs(DiagnosticsLevel.Info, Timestamp + "S " + status));
        }

        public static void LogWarning(string warning) {
            if (Filter >= DiagnosticsLevel.Trace && StatusUpdate != null)
                StatusUpdate(null, new DiagStatusUpdateEventArgs(DiagnosticsLevel.Warning, Timestamp + "W " + warning));
        }

        /// <summary>
        /// Raise an error status update.
        /// </summary>
        public static void LogError(string errorMsg) {
            // Passes only when Filter is at least Error in the enum order.
            if (Filter >= DiagnosticsLevel.Error) {
                var errorMessage = Timestamp + "E " + errorMsg;
                if (StatusUpdate != null) StatusUpdate(null, new DiagStatusUpdateEventArgs(DiagnosticsLevel.Error, errorMessage));
            }
        }

        /// <summary>
        /// Raise an error status update describing an exception.
        /// </summary>
        public static void LogException(string errorMsg, Exception ex) {
            if (Filter >= DiagnosticsLevel.Exception) {
                // The pieces are joined with no separators before "Msg = " and "Stack ".
                var exceptionMessage = Timestamp + "X " + errorMsg + "Msg = " + ex.Message + "Stack " + ex.StackTrace;
                if(StatusUpdate != null) StatusUpdate(null, new DiagStatusUpdateEventArgs(DiagnosticsLevel.Error, exceptionMessage));
            }
        }

        /// <summary>
        /// Raise a debug status update.
        /// </summary>
        public static void LogDebug(string debugMsg) {
            // Gated on Debug and raised at level Debug.
            if (Filter >= DiagnosticsLevel.Debug) {
                var errorMessage = Timestamp + "E " + debugMsg;
                if(StatusUpdate != null) StatusUpdate(null, new DiagStatusUpdateEventArgs(DiagnosticsLevel.Debug, errorMessage));
            }
        }

        /// <summary>
        /// Assigned only here, so the threshold stays Error for the life of the application.
        /// </summary>
        static DiagnosticsLevel Filter = DiagnosticsLevel.Error;
    }
}
