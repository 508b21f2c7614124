// STAND-IN for the Silverlight Toolkit's BusyIndicator: a content control that lays a "please
// wait" cover over its content while IsBusy is true. Only the members the code calls.
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation/toolkit", "System.Windows.Controls")]

namespace System.Windows.Controls
{
    public class BusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            "IsBusy", typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false, OnIsBusyChanged));

        private readonly Grid root = new Grid();
        private readonly ContentPresenter presenter = new ContentPresenter();
        private readonly Border cover = new Border
        {
            Background = new SolidColorBrush(Color.FromArgb(0x80, 0xFF, 0xFF, 0xFF)),
            Visibility = Visibility.Collapsed,
            Child = new TextBlock { Text = "Please wait...", HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center }
        };

        public BusyIndicator()
        {
            presenter.SetBinding(ContentPresenter.ContentProperty, new System.Windows.Data.Binding("Content") { Source = this });
            root.Children.Add(presenter);
            root.Children.Add(cover);
            Template = null;
            AddVisualChild(root);
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        private static void OnIsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BusyIndicator indicator = (BusyIndicator)d;
            // The cover shows as soon as IsBusy turns true; the Toolkit's BusyIndicator first
            // waits for its DisplayAfter delay, a tenth of a second by default.
            indicator.cover.Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
        }

        protected override int VisualChildrenCount { get { return 1; } }

        protected override Visual GetVisualChild(int index) { return root; }

        protected override Size MeasureOverride(Size constraint)
        {
            root.Measure(constraint);
            return root.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            root.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }
    }
}
