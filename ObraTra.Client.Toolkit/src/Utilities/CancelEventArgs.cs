/*
 * Event data with a settable Cancel flag that a handler can use to signal cancellation to the code
 * raising the event.
 */
using System;

namespace ObraTra.Client.Toolkit.Utilities
{
    public class CancelEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }
}
