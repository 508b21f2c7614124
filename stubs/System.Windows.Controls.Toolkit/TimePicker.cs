// STAND-IN for the Silverlight Toolkit's TimePicker: a text box holding the time of day of a
// DateTime? Value, shown in the current culture's long time format. Typed text is applied on Enter
// or when the box loses focus; the date part of Value is kept. Only the members the code calls.
using System.Globalization;
using System.Windows.Input;

namespace System.Windows.Controls
{
    public class TimePicker : UserControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(DateTime?), typeof(TimePicker), new PropertyMetadata(null, OnValueChanged));

        private readonly TextBox text = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };

        public TimePicker()
        {
            Content = text;
            text.LostKeyboardFocus += (s, e) => ApplyText();
            text.KeyDown += (s, e) => { if (e.Key == Key.Enter) ApplyText(); };
        }

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<DateTime?> ValueChanged;

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimePicker control = (TimePicker)d;
            control.ShowValue();
            if (control.ValueChanged != null)
                control.ValueChanged(control, new RoutedPropertyChangedEventArgs<DateTime?>((DateTime?)e.OldValue, (DateTime?)e.NewValue));
        }

        private void ShowValue()
        {
            text.Text = Value.HasValue ? Value.Value.ToString("T", CultureInfo.CurrentCulture) : string.Empty;
        }

        private void ApplyText()
        {
            DateTime time;
            if (DateTime.TryParse(text.Text, CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out time))
                Value = (Value.HasValue ? Value.Value.Date : DateTime.Today) + time.TimeOfDay;
            else
                ShowValue();
        }
    }
}
