/*
 * A list item that carries a caption, size, selection, numeric value, and text and selection
 * styling. Caption, Width, Height and IsSelected raise PropertyChanged on every set, even when the
 * value is unchanged, so bound views refresh. The other properties do not notify, so changing them
 * after binding does not update the view. ToString returns Caption, so a list shown without an
 * item template displays the caption.
 */
using System.ComponentModel;
using System.Windows.Media;

namespace ObraTra.Client.Controls
{
    public class ListStateData : INotifyPropertyChanged
    {
        private string m_Caption;
        private double m_width;
        private double m_height;
        private double m_isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The defaults are an opaque black foreground given as ARGB hex text, a transparent back
        /// style, 11-point bold text in the first supported font, top-left alignment, and a white
        /// selection background with black selection text.
        /// </summary>
        public ListStateData()
        {
            ForeColor = "FF000000";
            BackStyle = "transparent";
            FontSize = 11;
            FontFamily = ControlUtilities.SUPPORT_FONT_TYPE[0];
            Alignment = "topLeft";
            Bold = true;
            Italic = false;
            Strikethrough = false;
            Underline = false;
            SelectionBackColor  = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
            SelectionForeColor  = System.Windows.Media.Colors.Black.ToString();
            Blink = false;
        }

        public string Caption
        {
            get { return m_Caption; }
            set
            {
                m_Caption = value;
                NotifyPropertyChanged("Caption");
            }
        }

        /// <summary>
        /// Plain property; setting it raises no change notification.
        /// </summary>
        public string CaptionTruncate { get; set; }

        public double Width
        {
            get { return m_width; }
            set
            {
                m_width = value;
                NotifyPropertyChanged("Width");
            }
        }

        public double Height
        {
            get { return m_height; }
            set
            {
                m_height = value;
                NotifyPropertyChanged("Height");
            }
        }

        public double IsSelected
        {
            get { return m_isSelected; }
            set
            {
                m_isSelected = value;
                NotifyPropertyChanged("IsSelected");
            } 
        }

        /// <summary>
        /// The number a list selector writes when this item is chosen, and the value matched
        /// against a control's state values.
        /// </summary>
        public double Value { get; set; }
        public double FontSize { get; set; }
        public FontFamily FontFamily { get; set; }	
        public string ForeColor { get; set; }
        public string BackColor { get; set; }	
        public string Alignment { get; set; }	
        public string BackStyle { get; set; }	
        public bool Underline { get; set; }
        public bool Bold { get; set; }	
        public bool Italic { get; set; }	
        public bool Strikethrough { get; set; }	
        public bool Blink { get; set; }	
        public SolidColorBrush SelectionBackColor { get; set; }	
        public string SelectionForeColor { get; set; }

        /// <summary>
        /// Returns null when Caption has not been set.
        /// </summary>
        public override string ToString()
        {
            return this.Caption;
        }

        /// <summary>
        /// Raises the event only when there are subscribers.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
