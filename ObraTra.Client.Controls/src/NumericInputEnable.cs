using System;
using ObraTra.Client.API;
using ObraTra.Client.Framework;
using System.Windows.Automation.Peers;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows.Media;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// The NumericInputEnable class implements a replica of the EPICS enabled
    /// numeric input control. It inherits from the NumericInputME class,
    /// sharing all of the same operations and properties possible with a
    /// NumericInputME control.
    /// </summary>
    [TemplatePart(Name = ImageElementName, Type = typeof(ImageControl))]
    public class NumericInputEnable : NumericInputME, IStringValueUpdateSingleStateSubscriber, IBlinkable
    {
        #region Fields

        /// <summary>
        /// The caption key property name used by the server when the Caption
        /// is changed by the user.
        /// </summary>
        protected const string CAPTION_PROPERTY = "Caption";        

        /// <summary>
        /// The dependency property for the Caption.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty=
            DependencyProperty.Register("Caption", typeof(Caption), typeof(NumericInputEnable), null);

        /// <summary>
        /// The dependency property for the Image Settings.
        /// </summary>
        public static readonly DependencyProperty ImageSettingsProperty =
            DependencyProperty.Register("ImageSettings", typeof(ImageSettings), typeof(NumericInputEnable), null);

        /// <summary>
        /// The number of digits to display.  This property cannot be modified by the user.
        /// </summary>
        protected const int NUMBER_OF_DIGITS = 17;

        /// <summary>
        /// Element name for an image control.
        /// </summary>
        internal const string ImageElementName = "ImageElement";

        /// <summary>
        /// Reference to the image control.
        /// </summary>
        internal ImageControl m_image;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the NumericInputEnable class.
        /// </summary>
        public NumericInputEnable()
        {
            // The default style key is set before the digit count and caption defaults so the
            // matching template is picked when the control is templated.
            this.DefaultStyleKey = typeof(NumericInputEnable);

            // Digit count is pinned at 17 here; the control offers no setter of its own for the
            // user to change it.
            this.NumberOfDigits = NUMBER_OF_DIGITS;

            // Caption and image settings start as empty objects so LoadVisuals can read their
            // members without null checks.
            this.Caption = new Caption();
            this.ImageSettings = new ImageSettings();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Locates and caches template parts.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // m_image is used without a null check in LoadVisuals, so the template must provide an
            // ImageElement part.
            m_image = (ImageControl)GetTemplateChild(ImageElementName);

            // The shape of the button comes from the general properties dependency property.
            if (!string.IsNullOrEmpty(Shape)
                && (Shape.Equals("ellipse", StringComparison.CurrentCultureIgnoreCase) || Shape.Equals("circle", StringComparison.CurrentCultureIgnoreCase)))
            {
                // "ellipse" and "circle" swap in the round style from application resources; if
                // that resource is missing the current style stays.
                Style shapeStyle = System.Windows.Application.Current.Resources["RoundNumericInputEnable"] as Style;

                if (shapeStyle != null)
                {
                    Style = shapeStyle;
                }

            }
        }

        /// <summary>
        /// Loads the display with the settings from the dependency properties.
        /// </summary>
        protected override void LoadVisuals()
        {
            base.LoadVisuals();
            
            // Membership in the blink timer follows Blink on every load, so turning Blink off
            // later also stops the timer callbacks.
            if (Blink)
            {
                BlinkTimer.Add(this);
            }
            else
            {
                BlinkTimer.Remove(this);
            }

            m_image.Source = ImageSettings.ImageName;
            m_image.Alignment = ImageSettings.Alignment;
            m_image.Stretch = ImageSettings.Scaled;
            m_image.Blink = ImageSettings.Blink;
            m_image.UpdateImage();
            m_text.SizeToFit = false;
            m_text.ForeColor = (Caption.Color != null ? Caption.Color.Color.ToString() : "");
            m_text.BackColor = (Caption.BackColor != null ? Caption.BackColor.Color.ToString() : "");
            // A solid back style is used only for a non-transparent back colour, so a transparent
            // one leaves the pad background visible.
            m_text.BackStyle = (Caption.BackColor != null && Caption.BackColor.Color != Colors.Transparent ? "solid" : "");
            m_text.Bold = Caption.Bold;
            m_text.Italic = Caption.Italic;
            m_text.Underline = Caption.Underline;
            m_text.FontSize = Caption.FontSize;
            m_text.WordWrap = Caption.WordWrap;
            m_text.FontFamily = Caption.FontFamily;
            m_text.Blink = Caption.Blink;
            m_text.Caption = Caption.Text;
            // CaptionOnPad is kept equal to the shown caption so both stay in step after a reload.
            this.CaptionOnPad = Caption.Text;
            // The text element is sized from the size of its text.
            m_text.Width = ControlUtilities.GetTextSize(m_text.TextTextBlock).Width;
            m_text.Height = ControlUtilities.GetTextSize(m_text.TextTextBlock).Height;
            double top = 0.0;
            double left = 0.0;

            ControlUtilities.HandleAlignment(Caption.Alignment, out top, out left, ControlUtilities.GetTextSize(m_text.TextTextBlock).Height, ControlUtilities.GetTextSize(m_text.TextTextBlock).Width, Height, Width, BorderThickness);
            m_text.SetValue(Canvas.TopProperty, top);
            m_text.SetValue(Canvas.LeftProperty, left);
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets the caption.
        /// </summary>
        public Caption Caption
        {
            get { return (Caption)GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the image settings.
        /// </summary>
        public ImageSettings ImageSettings
        {
            get { return (ImageSettings)GetValue(ImageSettingsProperty); }
            set { SetValue(ImageSettingsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to take focus on press.
        /// </summary>
        public override bool TakeFocusOnPress { get; set; }


        public string Shape { get; set; }

        #endregion Properties

        #region IStringValueUpdateSingleStateSubscriber Members

        /// <summary>
        /// Called when the Caption tag is updated by the server.
        /// </summary>
        /// 
        /// <param name="strPropertyName">The key for the property set in the server
        /// that has been changed.</param>
        /// <param name="strNewValue">The new value for this property.</param>
        public void OnValueChanged(string strPropertyName, string strNewValue)
        {
            if (string.Compare(strPropertyName, CAPTION_PROPERTY, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                // A server caption update changes the shown text and CaptionOnPad but not
                // Caption.Text, so a later LoadVisuals restores the configured caption.
                m_text.Caption = strNewValue;
                this.CaptionOnPad = strNewValue;
            }
        }

        #endregion

        #region IBlinkable Members

        /// <summary>
        /// When called, it signifies that the opacity of the background should be updated to reflect
        /// whether the background should be blinked on or blinked off.
        /// </summary>
        /// <param name="BlinkOn">Determines whether to blink on or off.</param>
        public void OnBlink(bool BlinkOn)
        {
            if (null != m_background)
            {
                // Only the fill's opacity changes, so the background shape keeps its layout while
                // blinking.
                m_background.Fill.Opacity = BlinkTimer.GetOpacity(BlinkOn);
            }
        }

        #endregion
    }
}
