/*
 * Extension helpers for WPF elements: whether an element is being shown in a designer rather than
 * at run time, and its rendered ActualWidth and ActualHeight as one Size.
 */
namespace ObraTra.Client.Toolkit.Utilities
{
    using System.ComponentModel;
    using System.Windows;

    internal static class Extensions
    {
        public static bool IsInDesignMode(this DependencyObject element)
        {
            return DesignerProperties.GetIsInDesignMode(element);
        }

        public static Size ActualSize(this FrameworkElement element)
        {
            return new Size(element.ActualWidth, element.ActualHeight);
        }
    }
}
