/*
 * Holds the settings of one button or indicator state: the value written or matched for it, plus
 * its colors, pattern, caption font and text, image and blink flags. The members are plain
 * auto-properties rather than registered dependency properties.
 */
using System.Windows;
using System.Windows.Media;
using ObraTra.Client.Controls;

namespace ObraTra.Client.Controls
{
    public class State : DependencyObject
    {
        public State()
        {
        }

        public string StateId { get; set; }
        /// <summary>
        /// Kept as text; InterlockedButton parses it as an invariant-culture integer for its down
        /// state.
        /// </summary>
        public string Value { get; set; }
        public SolidColorBrush BackColor { get; set; }
        public SolidColorBrush BorderColor { get; set; }
        public SolidColorBrush BorderColorL { get; set; }
        public SolidColorBrush BorderColorH { get; set; }
        public SolidColorBrush PatternColor { get; set; }
        public string PatternStyle { get; set; }
        public bool Blink { get; set; }

        public FontFamily CaptionFontFamily { get; set; }
        public double CaptionFontSize { get; set; }
        public bool CaptionBold { get; set; }
        public bool CaptionItalic { get; set; }
        public bool CaptionUnderline { get; set; }
        public bool CaptionStrikeThrough { get; set; }
        public string CaptionText { get; set; }
        public SolidColorBrush CaptionColor { get; set; }
        public SolidColorBrush CaptionBackColor { get; set; }
        public string CaptionAlignment { get; set; }
        public bool CaptionWordWrap { get; set; }
        public bool CaptionBlink { get; set; }

        public string ImageName { get; set; }
        public string ImageAlignment { get; set; }
        public bool ImageScaled { get; set; }
        public bool ImageBlink { get; set; }
    }
} //End State Class
