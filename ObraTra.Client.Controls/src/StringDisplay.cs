using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using ObraTra.Client.Controls.NumericString.AutomationPeers;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// Class StringDisplay. This class is the replacement for StringDisplay on VB client
    /// </summary>
    [TemplatePart(Name = "RootElement", Type = typeof(Canvas))]
    [TemplatePart(Name = "Display", Type = typeof(TextBlock))]
    [TemplatePart(Name = "WireFrame", Type = typeof(System.Windows.Shapes.Rectangle))]
    public class StringDisplay : StringControl
    {
        #region Fields
        /// <summary>
        /// Root element of the control.
        /// </summary>
        Canvas m_rootElement;

        /// <summary>
        /// Textblock element which is shown on well
        /// </summary>
        TextBlock m_display;

        /// <summary>
        /// Wire frame element
        /// </summary>
        System.Windows.Shapes.Rectangle m_wireFrame;


        /// <summary>
        /// Variable which holds the Text Scale of the object on the Y axis
        /// </summary>
        private double m_textScaleY = 1.0;

        /// <summary>
        /// Variable which holds the Text Scale of the object on the X axis
        /// </summary>
        private double m_textScaleX = 1.0;

        /// <summary>
        /// Variable holding current textbox height
        /// </summary>
        double m_currentTextboxHeight = 0.0;

        /// <summary>
        /// Variable holding current textbox width
        /// </summary>
        double m_currentTextboxWidth = 0.0;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public StringDisplay()
        {
            this.DefaultStyleKey = typeof(StringDisplay);
            this.Loaded += new RoutedEventHandler(StringDisplay_Loaded);
        }

        private void StringDisplay_Loaded(object sender, RoutedEventArgs e)
        {
            // The template is forced here because the sizing and formatting below use template
            // parts that may not exist yet.
            ApplyTemplate();
            CalculateSize();
            ConvertToDisplayFormat();

            // In wallpaper mode the wireframe is shown from load, since data updates are ignored.
            if (this.WallPaper) EnableWireFrame();
        }

        private void CalculateSize()
        {
            if (DimensionsHeight > 1)
            {
                string text = m_display.Text;
                // A block of 'W's, wrapped like real text, stands in as the widest content to lay
                // out the text block at its largest size.
                string widestString = new string('W', DimensionsHeight * DimensionsWidth);
                base.FormatText(ref widestString);

                m_display.Text = widestString;
                m_display.UpdateLayout();
                // The real text goes back straight after the layout pass, so only the measured
                // size is kept.
                m_display.Text = text;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Called when Apply Template Method is Called
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            //Assigning Control Elements
            m_rootElement = (Canvas)this.GetTemplateChild("RootElement");
            m_wireFrame = (System.Windows.Shapes.Rectangle)this.GetTemplateChild("WireFrame");
            m_display = (TextBlock)this.GetTemplateChild("Display");
            // Appearance and scaling are applied here because they need the template parts found
            // above.
            HandleAppearing();
        }

        protected override void DisableWireFrame()
        {
            m_display.Visibility = System.Windows.Visibility.Visible;
            m_wireFrame.Visibility = System.Windows.Visibility.Collapsed;
            if (Background != null)
            {
                Background.Opacity = 1.0;
            }
        }

        protected override void EnableWireFrame()
        {
            m_display.Visibility = System.Windows.Visibility.Collapsed;
            m_wireFrame.Visibility = System.Windows.Visibility.Visible;
            if (Background != null)
            {
                Background.Opacity = 0.0;
            }
        }



        internal void AssignValue(object value)
        {
            if (value != null)
            {
                DisplayValue = value.ToString();
            }
            else
            {
                DisplayValue = null;
            }
        }

        protected override void HandleAppearing()
        {
            base.HandleAppearing();

            if (Underline)
            {
                m_display.TextDecorations = System.Windows.TextDecorations.Underline;
            }

            // With scaling off the text block simply fills the control and any earlier scale
            // factors are reset.
            if (this.m_ifNeedScale)
            {
                ScaleTextBlock();
            }
            else
            {
                m_textScaleX = 1.0;
                m_textScaleY = 1.0;

                m_display.Width = Width;
                m_display.Height = Height;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets and sets the DisplayText
        /// </summary>
        public override string DisplayText
        {
            get
            {
                return m_display != null ? m_display.Text : string.Empty;
            }
            set
            {
                if (m_display != null)
                {
                    m_display.Text = value;
                }
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Scales the Text Block to fit the Length of use
        /// </summary>
        private void ScaleTextBlock()
        {
            string previousText = m_display.Text;
            // A single "0" is measured so the scale is set by one character cell, whatever the
            // current text is.
            m_display.Text = "0";
            m_currentTextboxHeight = m_currentTextboxWidth = 0.0;

            //Width and Height of Display on the Client
            double desiredWidth = CharWidth;
            double desiredHeight = CharHeight;
            // Set the FontSize Based on Desired Height
            m_display.FontSize = desiredHeight / ControlUtilities.FONT_SIZE_SCALE_FACTOR;
            // Get the size of textblock when Fonts are Applied (this runs inside a layout pass)
            Size textSize = ControlUtilities.GetTextSize(m_display);
            m_currentTextboxHeight = textSize.Height;
            m_currentTextboxWidth = textSize.Width;

            // A zero measurement leaves the previous scale factors in place so the division below
            // does not use a zero size.
            if (m_currentTextboxWidth > 0 && m_currentTextboxHeight > 0)
            {
                //Set the Root Canvas Size
                m_rootElement.Width = Width;
                m_rootElement.Height = Height;

                //Set Transformations for the Text so that it fits in the wellControl

                ScaleTransform myScaleTransform = new ScaleTransform();
                // Scale factors map the rendered glyph size onto the wanted cell size; e.g.
                // CharWidth 10 over a measured 8 gives 1.25.
                m_textScaleX = CharWidth / m_currentTextboxWidth;
                myScaleTransform.ScaleX = m_textScaleX;

                m_textScaleY = CharHeight / m_currentTextboxHeight;
                myScaleTransform.ScaleY = m_textScaleY;

                // Make the change visible
                m_display.RenderTransform = myScaleTransform;
            }
            // Restore the text
            m_display.Text = previousText;

            try
            {
                //Set the Width so as to expand the TextBlock to the size of the well
                m_display.Width = Width / m_textScaleX;
                m_display.Height = Height / m_textScaleY;
            }
            catch (Exception) { }
        }
        #endregion

        /// <summary>
        /// Gets Automation Peer for StringDisplay
        /// </summary>
        /// <returns>Automation Peer for StringDisplay</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new DisplayAutomationPeer(this);
        }
    }
}
