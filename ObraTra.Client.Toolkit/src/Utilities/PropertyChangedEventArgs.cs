/*
 * Event data carrying a property's old and new values, typed by T.
 */
namespace ObraTra.Client.Toolkit.Utilities
{
    using System;

    public class PropertyChangedEventArgs<T> : EventArgs
    {
        public T NewValue { get; set; }

        public T OldValue { get; set; }
    }
}
