/*
 * Holds fixed interface settings: scroll bar sizes, a smooth scrolling step, double-click time and
 * distance limits, a search reset delay and link colours.
 */
namespace ObraTra.Client.Toolkit.Utilities
{
    using System.Windows.Media;

    internal class SystemInformation
    {
        public const int VerticalScrollBarWidth = 18;
        public const int HorizontalScrollBarHeight = 18;

        public const double SmoothScrollStep = 0.15;

        public const int DoubleClickTime = 400;
        public const double DoubleClickDistance = 4.0;

        public const int AutoSearchResetDelay = 400;

        public static readonly Color LinkColor = Colors.Blue;
        public static readonly Color VisitedLinkColor = Colors.Purple;
    }
}
