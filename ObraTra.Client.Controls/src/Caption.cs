using System.Windows;
using System.Windows.Media;

using ObraTra.Client.API;
using ObraTra.Client.Framework;


namespace ObraTra.Client.Controls
{
	/// <summary>
	/// This represents all of the visual text attributes that can be applied to text on single object
	/// </summary>
	public class Caption : DependencyObject
	{
		#region Text related attributes
		public FontFamily FontFamily { get; set; }
		public double FontSize { get; set; }
		public bool Bold { get; set; }
		public bool Italic { get; set; }
		public bool Underline { get; set; }
		public bool StrikeThrough { get; set; }
		public string Text { get; set; }
		public SolidColorBrush Color { get; set; }
		public SolidColorBrush BackColor { get; set; }
		public string Alignment { get; set; }
		public bool WordWrap { get; set; }
		public bool Blink { get; set; }
		#endregion

		public Caption()
		{
			// do nothing except to give this class a constructor for
			// when we instance it
		}
	}
}
