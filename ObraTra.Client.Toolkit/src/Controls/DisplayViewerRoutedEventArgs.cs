/*
 * Carries an Area and a Display along with a routed event; the constructor sets both and only this
 * class can change them.
 */
using System.Windows;

namespace ObraTra.Client.Toolkit.Controls
{
    public class DisplayViewerRoutedEventArgs : RoutedEventArgs
    {
        public DisplayViewerRoutedEventArgs(Drawers.Data.Area area, Drawers.Data.Display display)
        {
            Area = area;
            Display = display;
        }

        public Drawers.Data.Area Area { get; private set; }
        public Drawers.Data.Display Display { get; private set; }
    }
}
