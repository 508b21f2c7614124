using System;
using System.Windows;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Raises Moved for each wheel turn over an element, with the delta in wheel steps (WPF's 120
    /// is one step). A handler that sets Handled ends the element's wheel event.
    /// </summary>
    public class MouseWheelHelper
    {
        public MouseWheelHelper(UIElement element)
        {
            element.MouseWheel += (sender, e) =>
            {
                MouseWheelEventArgs args = new MouseWheelEventArgs(e.Delta / 120.0);
                if (Moved != null)
                    Moved(this, args);
                e.Handled = args.Handled;
            };
        }

        public event EventHandler<MouseWheelEventArgs> Moved;
    }
}
