// STAND-IN for the Silverlight Toolkit's NumericUpDown: a text box with up and down buttons that
// holds a double between Minimum and Maximum, shown with DecimalPlaces decimals. Typed text is
// applied on Enter or when the box loses focus, through the Parsing event. Only the members the
// code calls.
using System.Globalization;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace System.Windows.Controls
{
    public class NumericUpDown : UserControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(NumericUpDown), new PropertyMetadata(0.0, OnValueChanged, CoerceValue));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double), typeof(NumericUpDown), new PropertyMetadata(0.0, OnRangeChanged));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double), typeof(NumericUpDown), new PropertyMetadata(100.0, OnRangeChanged));
        public static readonly DependencyProperty DecimalPlacesProperty = DependencyProperty.Register(
            "DecimalPlaces", typeof(int), typeof(NumericUpDown), new PropertyMetadata(0, OnRangeChanged));

        private readonly TextBox text = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };

        public NumericUpDown()
        {
            RepeatButton up = new RepeatButton { Content = "\u25B2", FontSize = 7, Padding = new Thickness(2, 0, 2, 0) };
            RepeatButton down = new RepeatButton { Content = "\u25BC", FontSize = 7, Padding = new Thickness(2, 0, 2, 0) };
            // Each click steps by a fixed 1; the Toolkit control steps by its Increment property,
            // whose default is 1.
            up.Click += (s, e) => Value += 1;
            down.Click += (s, e) => Value -= 1;
            Grid buttons = new Grid();
            buttons.RowDefinitions.Add(new RowDefinition());
            buttons.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(down, 1);
            buttons.Children.Add(up);
            buttons.Children.Add(down);
            Grid root = new Grid();
            root.ColumnDefinitions.Add(new ColumnDefinition());
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            Grid.SetColumn(buttons, 1);
            root.Children.Add(text);
            root.Children.Add(buttons);
            Content = root;
            text.LostKeyboardFocus += (s, e) => ApplyText();
            text.KeyDown += (s, e) => { if (e.Key == Key.Enter) ApplyText(); };
            ShowValue();
        }

        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public int DecimalPlaces
        {
            get { return (int)GetValue(DecimalPlacesProperty); }
            set { SetValue(DecimalPlacesProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<double> ValueChanged;

        public event EventHandler<UpDownParsingEventArgs<double>> Parsing;

        private static object CoerceValue(DependencyObject d, object value)
        {
            NumericUpDown control = (NumericUpDown)d;
            return Math.Round(Math.Max(control.Minimum, Math.Min(control.Maximum, (double)value)), control.DecimalPlaces);
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericUpDown control = (NumericUpDown)d;
            control.ShowValue();
            if (control.ValueChanged != null)
                control.ValueChanged(control, new RoutedPropertyChangedEventArgs<double>((double)e.OldValue, (double)e.NewValue));
        }

        private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            NumericUpDown control = (NumericUpDown)d;
            control.CoerceValue(ValueProperty);
            control.ShowValue();
        }

        private void ShowValue()
        {
            text.Text = Value.ToString("F" + DecimalPlaces, CultureInfo.CurrentCulture);
        }

        /// <summary>Parses the typed text; the Parsing handlers may give the value instead.</summary>
        private void ApplyText()
        {
            UpDownParsingEventArgs<double> args = new UpDownParsingEventArgs<double>(text.Text);
            double parsed;
            bool valid = double.TryParse(text.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed);
            if (valid)
                args.Value = parsed;
            if (Parsing != null)
                Parsing(this, args);
            // Text that neither parses nor is taken by a handler is dropped and the old value is
            // shown again; the Toolkit control raises its ParseError event in that case, which
            // this stub lacks.
            if (args.Handled)
                Value = args.Value;
            else if (valid)
                Value = parsed;
            ShowValue();
        }
    }
}
