/*
 * Numeric control whose template supplies a canvas, a wireframe rectangle and a text block. On
 * load it applies the template and formats the current DisplayValue. OnApplyTemplate looks up the
 * three parts by name, then runs HandleAppearing, which adds underline and either scales the text
 * block to CharWidth and CharHeight or sizes it to the control. The wireframe hooks swap
 * visibility between the text block and the rectangle and hide or restore the background.
 * DisplayText reads and writes the text block's text and ignores writes before the template is
 * applied.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

using ObraTra.Client.API;
using ObraTra.Client.Util;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// Control implementation of NumericDisplay
    /// </summary>
    [TemplatePart(Name = "RootElement", Type = typeof(Canvas))]
    [TemplatePart(Name = "WireFrame", Type = typeof(Rectangle))]
    [TemplatePart(Name = "Display", Type = typeof(TextBlock))]
    public class NumericDisplay : NumericControl
    {
        #region Members

        /// <summary>
        /// Filled by OnApplyTemplate; HandleAppearing and the wireframe hooks use these directly,
        /// so those must run after the template is applied.
        /// </summary>
        private Canvas m_rootElement;
        private TextBlock m_display;
        private Rectangle m_wireFrame;

        /// <summary>
        /// Scale factors applied to the text block by ScaleTextBlock, 1 when no scaling is needed;
        /// the control's size is divided by them to size the text block.
        /// </summary>
        private double m_textScaleY = 1;
        private double m_textScaleX = 1;

        private double m_currentTextboxHeight = 0;
        private double m_currentTextboxWidth = 0;

        #endregion

        #region Event Handlers
    
        /// <summary>
        /// ApplyTemplate comes first so the text block exists before ConvertToDisplayFormat writes
        /// DisplayText through it.
        /// </summary>
        void NumericDisplay_Loaded(object sender, RoutedEventArgs e)
        {
            ApplyTemplate();
            ConvertToDisplayFormat();
        }
        #endregion

        #region Constructor/Destructor

        public NumericDisplay() : base()
        {
            DefaultStyleKey = typeof(NumericDisplay);
            Loaded += new RoutedEventHandler(NumericDisplay_Loaded);

        }
        #endregion

        #region Public Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            m_rootElement = GetTemplateChild("RootElement") as Canvas;
            m_wireFrame = GetTemplateChild("WireFrame") as Rectangle;
            this.m_display = this.GetTemplateChild("Display") as TextBlock;
                        
            // Must follow the part lookups because HandleAppearing writes to m_display.
            HandleAppearing();
        }

        protected override void HandleAppearing()
        {
            base.HandleAppearing();

            if (Underline)
            {
                this.m_display.TextDecorations = TextDecorations.Underline;
            }

            if (m_ifNeedScale)
            {
                ScaleTextBlock();
            }
            else
            {
                m_textScaleX = 1;
                m_textScaleY = 1;
                m_display.Width = this.Width;
                m_display.Height = this.Height;
            }
        }
        #endregion
        #region Protected Methods

        /// <summary>
        /// Overrides the default behavior for the numeric display to: set the correct background color;
        /// Show/Hide the Wiredframe control in order to increase performance.
        /// </summary>
        protected override void DisableWireFrame()
        {
            this.m_display.Visibility = Visibility.Visible;

            this.m_wireFrame.Visibility = Visibility.Collapsed;

            // The background is kept but made fully opaque here and fully transparent in
            // EnableWireFrame, so it shows only while the text is shown.
            if (this.Background != null)
            {
                this.Background.Opacity = 1.0;
            }
        }

        /// <summary>
        /// Overrides the default behavior for the numeric display to: set the correct background color;
        /// Show/Hide the Wiredframe control in order to increase performance.
        /// </summary>
        protected override void EnableWireFrame()
        {
            this.m_display.Visibility = Visibility.Collapsed;

            this.m_wireFrame.Visibility = Visibility.Visible;

            if (this.Background != null)
            {
                this.Background.Opacity = 0.0;
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new NumericString.AutomationPeers.DisplayAutomationPeer(this);
        }

        #endregion

        #region DisplayControl members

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

        #region Private Methods

        /// <summary>
        /// Measures a single "0" at font size CharHeight divided by the scale factor, then scales
        /// it so one character covers CharWidth by CharHeight. For example, a 10 by 20 measurement
        /// with CharWidth 15 and CharHeight 30 gives scales of 1.5 and 1.5. A 150 by 60 control
        /// then gets a 100 by 40 text block, which covers 150 by 60 after scaling.
        /// </summary>
        private void ScaleTextBlock()
        {
            string tempDisplayedText = m_display.Text;
            m_display.Text = "0";
            m_currentTextboxHeight = 0;
            m_currentTextboxWidth = 0;

            double targetWidth = this.CharWidth;
            double targetHeight = this.CharHeight;
            m_display.FontSize = targetHeight / ControlUtilities.FONT_SIZE_SCALE_FACTOR; //try target height

            // This runs from OnApplyTemplate, inside a layout pass, so the text is measured
            // directly.
            Size textSize = ControlUtilities.GetTextSize(m_display);
            m_currentTextboxHeight = textSize.Height;
            m_currentTextboxWidth = textSize.Width;

            // With a zero measurement, no transform is applied and the scale factors keep their
            // previous values.
            if (m_currentTextboxWidth > 0 && m_currentTextboxHeight > 0)
            {
                m_rootElement.Width = this.Width;
                m_rootElement.Height = this.Height;

                ScaleTransform scaleTransform = new ScaleTransform();
                m_textScaleX = this.CharWidth / m_currentTextboxWidth;
                scaleTransform.ScaleX = m_textScaleX;
                m_textScaleY = this.CharHeight / m_currentTextboxHeight;
                scaleTransform.ScaleY = m_textScaleY;

                m_display.RenderTransform = scaleTransform;
            }

            // Restores the text replaced by the measuring "0".
            m_display.Text = tempDisplayedText;

            // A CharWidth or CharHeight of zero gives a scale of 0, so the division yields
            // infinity; any exception from setting that size is ignored and the previous size is
            // kept.
            try
            {
                m_display.Width = this.Width / m_textScaleX;
                m_display.Height = this.Height / m_textScaleY;
            }
            catch (Exception)
            { }
        }
        #endregion
    }

}
