namespace ObraTra.Client.Trend
{
    // Summary:
    //     Provides data for the MouseWheel event.
    public class MouseWheelEventArgs : System.EventArgs
    {
        // Summary:
        //     Initializes a new instance of the MouseWheelEventArgs class.
        //
        // Parameters:
        //   delta:
        //     The amount the wheel has rotated, in multiples of 120. A positive value
        //     indicates that the wheel was rotated forward, away from the user; a negative
        //     value indicates that the wheel was rotated backward, toward the user.
        public MouseWheelEventArgs(double delta)
        {
            // Delta is set only here. The class exposes no setter for it, so it keeps its
            // constructed value.
            this.delta = delta;
        }

        // Summary:
        //     Gets the delta for mouse wheel movement.
        //
        // Returns:
        //     The delta, in multiples of 120, for mouse wheel movement.
        public double Delta
        {
            get { return delta; }
        }
        //
        // Summary:
        //     Gets or sets a value indicating whether the event has been handled.
        //
        // Returns:
        //     true to signal that event handling for this event is complete; otherwise,
        //     false.
        public bool Handled
        {
            get { return handled;}
            set { handled = value;}
        }

        /// <summary>
        /// Handled starts false and changes only through its setter, which lets a handler mark the
        /// event as dealt with.
        /// </summary>
        private double delta;
        private bool handled;
    }
}
