using System;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// PropertyChangedEventArgs
    /// </summary>
    public class PropertyChangedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Gets or sets the new value.
        /// </summary>
        /// <value>
        /// The new value.
        /// </value>
        public T NewValue { get; set; }

        /// <summary>
        /// Gets or sets the old value.
        /// </summary>
        /// <value>
        /// The old value.
        /// </value>
        public T OldValue { get; set; }
    }
}
