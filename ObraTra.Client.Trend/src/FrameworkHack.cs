using System;
using System.Windows;
using System.Windows.Controls;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// FrameworkHack
    /// 
    /// For portability between SL and WPF. WPF doesn't support FrameworkElement.Dispatcher.BeginInvoke(*Delegate*)). So instead this is called
    /// and the SL implementation defers to the Dispatcher.BeginInvoke overload, which is missing in WPF
    /// </summary>
    /// 
    internal static class FrameworkHack
    {
        /// <summary>
        /// Queues the action on the element's dispatcher and returns without waiting for it to run.
        /// </summary>
        internal static void C1BeginInvoke(this FrameworkElement elem, Action action)
        {
            elem.Dispatcher.BeginInvoke(action);
        }
    }
}
