using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace ObraTra.Client.Controls
{
    #region ButtonState

    /// <summary>
    /// State of the button
    /// </summary>
    public class SEButtonState : DependencyObject, INotifyPropertyChanged
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public SEButtonState()
        {
            // Defaults give a readable black-on-white 12 point Arial face before any state values
            // are applied.
            Foreground = new SolidColorBrush(Colors.Black);
            Background = new SolidColorBrush(Colors.White);
            FontSize = 12;
            FontFamily = new FontFamily("Arial");
        }

        #region StateId

        /// <summary>
        /// Gets or sets the model state id
        /// </summary>
        public int StateId
        {
            // StateId is stored as given, with no range check and no notification.
            get { return m_StateId; }
            set { m_StateId = value; }
        }
        private int m_StateId;

        #endregion

        #region Foreground

        /// <summary>
        /// Gets or sets the button foreground color
        /// </summary>
        public SolidColorBrush Foreground
        {
            get { return m_Foreground; }
            set { m_Foreground = value; }
        }
        private SolidColorBrush m_Foreground;

        #endregion

        #region Background

        /// <summary>
        /// Gets or sets the button background color
        /// </summary>
        public SolidColorBrush Background
        {
            get { return m_Background; }
            set { m_Background = value; }
        }
        private SolidColorBrush m_Background;

        #endregion

        #region Caption

        /// <summary>
        /// Gets or sets button caption
        /// </summary>
        public string Caption
        {
            get
            {
                return m_caption;
            }
            set
            {
                // The setter strips a trailing carriage return before storing, so the stored
                // caption can differ from the assigned value; what happens on null depends on
                // ControlUtilities.
                m_caption = ControlUtilities.RemoveTrailingCarriageReturn(value);
                // Caption and ImageSource are the only properties that raise PropertyChanged;
                // changes to colours, font, styling or Image are not pushed to bound views and are
                // picked up only when the binding is read again.
                OnPropertyChanged(new PropertyChangedEventArgs("Caption"));
                
            }
        }
        string m_caption;

        #endregion

        #region FontSize

        /// <summary>
        /// Gets or sets the font size
        /// </summary>
        public double FontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }
        private double m_FontSize;

        #endregion

        #region FontFamily

        /// <summary>
        /// Gets or sets the FontFamily
        /// </summary>
        public FontFamily FontFamily
        {
            get { return m_FontFamily; }
            set { m_FontFamily = value; }
        }
        private FontFamily m_FontFamily;

        #endregion

        #region Bold

        /// <summary>
        /// Gets or sets whether font is bold
        /// </summary>
        public bool Bold
        {
            get { return m_Bold; }
            set { m_Bold = value; }
        }
        private bool m_Bold;

        #endregion

        #region Italic

        /// <summary>
        /// Gets or sets whether font is italic
        /// </summary>
        public bool Italic
        {
            get { return m_Italic; }
            set { m_Italic = value; }
        }
        private bool m_Italic;

        #endregion

        #region Underline

        /// <summary>
        /// Gets or sets whether font is underlined
        /// </summary>
        public bool Underline
        {
            get { return m_Underline; }
            set { m_Underline = value; }
        }
        private bool m_Underline;

        #endregion

        #region StrikeThrough

        /// <summary>
        /// Gets or sets whether font is StrikeThroughed
        /// </summary>
        public bool StrikeThrough
        {
            get { return m_StrikeThrough; }
            set { m_StrikeThrough = value; }
        }
        private bool m_StrikeThrough;

        #endregion

        #region Image

        /// <summary>
        /// Gets or sets the Image
        /// </summary>
        public String Image
        {
            // Image holds a string, separate from ImageSource; setting one does not update the
            // other.
            get { return m_Image; }
            set { m_Image = value; }
        }
        private string m_Image;

        #endregion

        #region ImageStretch

        /// <summary>
        /// Gets or sets whether the image is stretched to fill the button
        /// </summary>
        public bool ImageStretch
        {
            get { return m_ImageStretch; }
            set { m_ImageStretch = value; }
        }
        private bool m_ImageStretch;

        #endregion

        #region TextDecorations

        /// <summary>
        /// Gets font style
        /// </summary>
        public TextDecorationCollection TextDecorations
        {
            // Derived from Underline and StrikeThrough; null means no decoration.
            get
            {
                if (!StrikeThrough) return Underline ? System.Windows.TextDecorations.Underline : null;
                TextDecorationCollection decorations = new TextDecorationCollection(System.Windows.TextDecorations.Strikethrough);
                if (Underline) decorations.Add(System.Windows.TextDecorations.Underline);
                return decorations;
            }
        }

        #endregion

        #region Stretch

        /// <summary>
        /// Gets image style
        /// </summary>
        public Stretch Stretch
        {
            // Derived from ImageStretch with no change notification of its own, so a view bound to
            // Stretch does not update when ImageStretch changes later.
            get { return ImageStretch ? Stretch.Fill : Stretch.None; }
        }

        #endregion

        #region ImageSource

        /// <summary>
        /// Gets or sets the image source
        /// </summary>
        public ImageSource ImageSource
        {
            get { 
                return m_imageSource;
            }
            set
            {
                m_imageSource = value;
                // Raised after the field is assigned, so handlers reading ImageSource see the new
                // value.
                OnPropertyChanged(new PropertyChangedEventArgs("ImageSource"));
            }
        }
        private ImageSource m_imageSource;

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        /// PropertyChanged event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The null check skips raising when nothing is subscribed, avoiding a
            // NullReferenceException on an empty event.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, e);
            }
        }

        #endregion
    }

    #endregion
}
