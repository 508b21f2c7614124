// STAND-IN for the Silverlight Toolkit's UpDownParsingEventArgs<T>: what an up-down control hands
// its Parsing handlers when typed text is applied. A handler that sets Handled gives the Value used.
namespace System.Windows.Controls
{
    public class UpDownParsingEventArgs<T> : RoutedEventArgs
    {
        public UpDownParsingEventArgs(string text)
        {
            Text = text;
        }

        /// <summary>The text typed.</summary>
        public string Text { get; private set; }

        /// <summary>The value parsed from Text; a handler may set another.</summary>
        public T Value { get; set; }
    }
}
