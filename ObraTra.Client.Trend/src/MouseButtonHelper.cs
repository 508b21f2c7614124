using System.Windows;
using System.Windows.Input;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Double-click and click-position tests for mouse button events.
    /// </summary>
    public static class MouseButtonHelper
    {
        public static bool IsDoubleClick(object sender, MouseButtonEventArgs e)
        {
            return e.ClickCount == 2;
        }

        /// <summary>
        /// Whether the click lies in range, given as Left, Top, Right and Bottom in root visual
        /// coordinates.
        /// </summary>
        public static bool IsClickInRange(Thickness range, MouseButtonEventArgs e)
        {
            Point p = e.GetPosition(Application.Current.RootVisual);
            return p.X >= range.Left && p.X <= range.Right && p.Y >= range.Top && p.Y <= range.Bottom;
        }
    }
}
