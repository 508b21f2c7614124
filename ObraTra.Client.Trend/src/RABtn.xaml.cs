/*
 * A button-like user control whose properties (text, brushes, gradient colors, size, margin and an
 * enabled flag) write straight onto named parts of its XAML: the text element, the border, a
 * dimming overlay and the root panel. Width, Height and Margin are also registered as dependency
 * properties on the control. Each change callback calls the matching CLR setter, which copies the
 * value to the child parts and then stores it in the framework's own Width, Height or Margin
 * property. Enabled greys the control with a half-opaque overlay and switches the cursor between
 * hand and arrow.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace ObraTra.Client.Trend
{
    public partial class RABtn : UserControl
    {
        public RABtn()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starts true, so a new button counts as enabled until Enabled is set to false.
        /// </summary>
        private bool _enabled = true;
        public bool Enabled
        {
            get { return _enabled; }
            set 
            { 
                _enabled = value;
                // An opacity of 0 leaves the button as drawn; 0.5 half-covers it so it looks
                // greyed out.
                _EnabledFilter.Opacity = value ? 0.0d : 0.5d;
                // The hand cursor shows the button can be clicked only while it is enabled.
                this.Cursor = _enabled ? Cursors.Hand : Cursors.Arrow;
                this.UpdateLayout();
            }
        }

        /// <summary>
        /// Registered under the name "Margin" on this control; its change callback sends the new
        /// value through the Margin setter below.
        /// </summary>
        public static readonly DependencyProperty MarginProperty = DependencyProperty.Register("Margin", typeof(Thickness), typeof(RABtn), new PropertyMetadata(OnMarginPropertyChanged));

        public Thickness Margin
        {
            // Reads the framework's own margin value, which is what the setter writes, not the
            // property registered above.
            get { return (Thickness)GetValue(FrameworkElement.MarginProperty); }
            set 
            {
                // The margin goes on the inner root panel, and the border and overlay widths are
                // set again to the current Width so they still line up.
                this.LayoutRoot.Margin = value;
                this._border.Width = this.Width;
                this._EnabledFilter.Width = this.Width;
                // Stored last, so the getter returns the same value the child parts received.
                SetValue(FrameworkElement.MarginProperty, value); 
            }
        }

        /// <summary>
        /// Does nothing if the object is not an RABtn or the value is not a Thickness.
        /// </summary>
        public static void OnMarginPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RABtn control = d as RABtn;
            if ((control != null) && (e.NewValue is Thickness))
            {
                control.Margin = (Thickness)e.NewValue;
            }
        }

        public Brush Foreground
        {
            get { return Txt.Foreground; }
            set 
            { 
                Txt.Foreground = value;
                this.UpdateLayout();
            }
        }

        public Brush Border
        {
            get { return _border.BorderBrush; }
            set
            {
                _border.BorderBrush = value;
                this.UpdateLayout();
            }
        }

        /// <summary>
        /// Works like Margin: a change to this property reaches the Width setter through its
        /// callback.
        /// </summary>
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(double), typeof(RABtn), new PropertyMetadata(OnWidthPropertyChanged));

        public double Width
        {
            get { return (double)GetValue(FrameworkElement.WidthProperty); }
            set 
            { 
                // Root, border and overlay all get the same width so the overlay covers exactly
                // the button; setting 80 makes all three 80 wide.
                this.LayoutRoot.Width = value;
                this._border.Width = value;
                this._EnabledFilter.Width = value;
                SetValue(FrameworkElement.WidthProperty, value); 
            }
        }

        public static void OnWidthPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RABtn control = d as RABtn;
            if ((control != null) && (e.NewValue is double))
            {
                control.Width = (double)e.NewValue;
            }
        }

        public static readonly DependencyProperty HeightProperty = DependencyProperty.Register("Height", typeof(double), typeof(RABtn), new PropertyMetadata(OnHeightPropertyChanged));

        public double Height
        {
            get { return (double)GetValue(FrameworkElement.HeightProperty); }
            set 
            {
                // Height goes to the same three parts as Width, so the overlay keeps covering the
                // whole button.
                this._border.Height = value;
                this._EnabledFilter.Height = value;
                this.LayoutRoot.Height = value;
                SetValue(FrameworkElement.HeightProperty, value); 
            }
        }

        public static void OnHeightPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RABtn control = d as RABtn;
            if ((control != null) && (e.NewValue is double))
            {
                control.Height = (double)e.NewValue;
            }
        }

        /// <summary>
        /// Text is read from and written to the Txt element directly.
        /// </summary>
        public string Text
        {
            get { return Txt.Text; }
            set { Txt.Text = value; }
        }


        /// <summary>
        /// FillStart and FillEnd read and write the colors of the startColor and endColor elements
        /// from the XAML.
        /// </summary>
        public Color FillStart
        {
            get { return this.startColor.Color; }
            set { this.startColor.Color = value; }
        }

        public Color FillEnd
        {
            get { return this.endColor.Color; }
            set { this.endColor.Color = value; }
        }

    }
}
