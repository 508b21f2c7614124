/*
 * Shows a numeric tag value as fixed-width text in a templated control, optionally signed by a
 * second polarity connection, and falls back to a wireframe outline when there is no value. Tag
 * updates arrive through OnValueChanged, which turns a good-quality value into a string with
 * DecimalPlaces decimals, or a row of asterisks, and stores it in DisplayValue. The DisplayValue
 * setter then runs UpdateDisplay, which normalises the string, applies the polarity sign and pads
 * it in FormatValue before writing the Text part's Caption. Polarity updates come through a
 * separate PolarityConnectionHandler that forwards to OnPolarityChanged, which caches the sign and
 * redraws. Until OnApplyTemplate has run, values and wireframe flags are only stored and nothing
 * is drawn. Three wireframe flags are kept apart, and the outline stays up while any of them is
 * set.
 */
namespace ObraTra.Client.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using ObraTra.Client.API;
    using ObraTra.Client.Framework;
    using ObraTra.Client.Util;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// OnApplyTemplate fetches each of these parts by name and casts it to the listed type, so a
    /// part of another type fails the cast, while a missing part leaves its field null.
    /// </summary>
    [TemplatePart(Name = "BorderElement", Type = typeof(PanelControl))]
    [TemplatePart(Name = "WireframeElement", Type = typeof(Rectangle))]
    [TemplatePart(Name = "TextElement", Type = typeof(Text))]
    [TemplatePart(Name = "RootElement", Type = typeof(Canvas))]
    public class NumericDisplayME : Control, IWireframe, IDisposable, ITagValueUpdateSubscriber
    {
        /// <summary>
        /// Created on the first read of PolarityHandler and kept for the life of the display, so
        /// every later read returns the same handler instance.
        /// </summary>
        private PolarityConnectionHandler m_PolarityHandler;
        // The properties below keep plain fields and register no dependency property of the same
        // name, so the display's XAML reaches their setters (WPF sets a dependency property past
        // the wrapper).
        private string m_DisplayValue;
        private Canvas m_rootElement;
        private PanelControl m_borderElement;
        private Text m_textElement;
        private Rectangle m_wireframeElement;
        /// <summary>
        /// There is one flag per WireframeSource, and IsWireframed is true while any of the three
        /// is set, so each source turns the outline on and off independently of the others.
        /// </summary>
        private bool m_objectWireframe;
        private bool m_objectAnimationWireframe;
        private bool m_groupAnimationWireframe;
        private int m_NumOfDigits;
        private int m_DecimalPlaces;
        /// <summary>
        /// Holds the first character of the last FillLeftWith value. 'z' pads with zeros and 's'
        /// pads with spaces; the default '\0' or any other character leaves short values unpadded.
        /// </summary>
        private char m_FillLeft;
        private bool m_Disposed;
        /// <summary>
        /// The sign from the polarity connection: true shows the value as negative, false as
        /// positive, and null as unknown, which blanks the display. Because it starts at false, a
        /// value that arrives before the first polarity update is shown as positive.
        /// </summary>
        private bool? m_Polarity = false;
        private bool? m_IsRequireConnection = null;

        public NumericDisplayME()
        {
            DefaultStyleKey = typeof(NumericDisplayME);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A part absent from the template leaves its field null, and most later code checks
            // for that before using the part.
            this.m_rootElement = (Canvas)GetTemplateChild("RootElement");
            this.m_textElement = (Text)GetTemplateChild("TextElement");
            this.m_borderElement = (PanelControl)GetTemplateChild("BorderElement");
            this.m_wireframeElement = (Rectangle)GetTemplateChild("WireframeElement");

            // UpdateTemplateProperties must run first because it defaults BackStyle, which
            // HandleAppearing then dereferences.
            UpdateTemplateProperties();

            HandleAppearing();

            // A value set before the template existed could not reach the Text part, so it is
            // drawn now. When there is no value the call is skipped, which also leaves the
            // wireframe flags as they were.
            if (this.m_DisplayValue != null)
            {
                UpdateDisplay();
            }
        }

        /// <summary>
        /// Copies the control's styling properties onto the template parts, and each block runs
        /// only if its part is present. This method sets only the root background, the text styling
        /// and the border brushes; sizes and visibility come from HandleAppearing.
        /// </summary>
        private void UpdateTemplateProperties()
        {
            if (this.m_rootElement != null)
            {
                // The defaults are written back to the public properties, so once the root part
                // exists, later reads of BackStyle and BackColor see "transparent" and "Blue"
                // rather than null.
                if (this.BackStyle == null)
                {
                    this.BackStyle = "transparent";
                }

                if (this.BackColor == null)
                {
                    this.BackColor = "Blue";
                }

                // Both "solid" and "gradient" paint a single solid brush of BackColor. The
                // comparison is exact and case-sensitive, so "Solid" falls through to the
                // transparent branch.
                if (this.BackStyle.Equals("solid"))
                {
                    this.m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
                }
                else if (this.BackStyle.Equals("gradient"))
                {
                    this.m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
                }
                else
                {
                    // Any other style recolours the root's existing SolidColorBrush in place
                    // rather than replacing it. A background of another brush type, or no
                    // background at all, is left alone.
                    var brush = this.m_rootElement.Background as SolidColorBrush;
                    if (brush != null)
                    {
                        brush.Color = Colors.Transparent;
                    }
                }
            }

            // ForeColor, Alignment and FontFamily are copied only when they are set, so the Text
            // part keeps its own values otherwise, while the style flags and FontSize are always
            // copied.
            if (this.m_textElement != null)
            {
                if (this.ForeColor != null)
                {
                    this.m_textElement.ForeColor = this.ForeColor;
                }

                this.m_textElement.Bold = this.Bold;
                this.m_textElement.Italic = this.Italic;
                this.m_textElement.Underline = this.Underline;
                this.m_textElement.Strikethrough = this.Strikethrough;
                this.m_textElement.FontSize = this.FontSize;
                this.m_textElement.SizeToFit = false;
                this.m_textElement.Blink = this.Blink;

                if (this.Alignment != null)
                {
                    this.m_textElement.Alignment = this.Alignment;
                }

                if (this.FontFamily != null)
                {
                    this.m_textElement.FontFamily = new FontFamily(this.FontFamily.ToString());
                }
            }

            // When the border is off nothing is written here; HandleAppearing collapses the border
            // part instead.
            if (this.m_borderElement != null)
            {
                if (!IsBorderOff)
                {
                    this.m_borderElement.BorderThickness = new Thickness(BorderWidth);
                    this.m_borderElement.BorderBrush = ControlUtilities.GetSolidColorBrush(BorderColor);
                    this.m_borderElement.BorderBrushL = ControlUtilities.GetSolidColorBrush(BorderColorL);
                    this.m_borderElement.BorderBrushH = ControlUtilities.GetSolidColorBrush(BorderColorH);
                    this.m_borderElement.BorderStyle = BorderStyle;
                }
            }
        }

        /// <summary>
        /// Lays out the parts for the normal, non-wireframe look. It sizes the root and wireframe
        /// to the control, makes the text visible, insets the text inside the border, and shows or
        /// collapses the border. DisableWireframe also calls it to restore what EnableWireframe
        /// hid.
        /// </summary>
        private void HandleAppearing()
        {
            if (this.m_rootElement == null)
            {
                return;
            }

            this.m_rootElement.Width = this.Width;
            this.m_rootElement.Height = this.Height;

            if (this.m_wireframeElement != null)
            {
                this.m_wireframeElement.Width = this.Width;
                this.m_wireframeElement.Height = this.Height;
            }

            var noBorder = IsBorderOff;
            if (this.m_textElement != null)
            {
                this.m_textElement.Visibility = Visibility.Visible;

                if (noBorder)
                {
                    this.m_textElement.Width = this.Width;
                    this.m_textElement.Height = this.Height;
                    this.m_textElement.SetValue(Canvas.TopProperty, (double)0);
                    this.m_textElement.SetValue(Canvas.LeftProperty, (double)0);
                }
                else
                {
                    // With a border, the text is inset by BorderWidth on every side. For Width
                    // 100, Height 40 and BorderWidth 2, the text becomes 96 by 36, placed at left
                    // 2 and top 2.
                    this.m_textElement.Width = this.Width - 2 * this.BorderWidth;
                    this.m_textElement.Height = this.Height - 2 * this.BorderWidth;
                    this.m_textElement.SetValue(Canvas.TopProperty, this.BorderWidth);
                    this.m_textElement.SetValue(Canvas.LeftProperty, this.BorderWidth);
                }
            }

            if (this.m_borderElement != null)
            {
                if (noBorder)
                {
                    this.m_borderElement.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.m_borderElement.Visibility = Visibility.Visible;
                    this.m_borderElement.Width = this.Width;
                    this.m_borderElement.Height = this.Height;
                }
            }

            // A solid or gradient background is repainted with a fresh brush, which is what
            // restores the colour that EnableWireframe made transparent; other styles are not
            // touched here.
            if (this.BackStyle.Equals("solid"))
            {
                this.m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
            }
            else if (this.BackStyle.Equals("gradient"))
            {
                this.m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
            }
        }

        public string ConnectionName { get; set; }
        public string ForeColor { get; set; }
        public string BackColor { get; set; }
        public string BorderColor { get; set; }
        public string BorderColorL { get; set; }
        public string BorderColorH { get; set; }
        public double BorderWidth { get; set; }
        public string BorderStyle { get; set; }
        public string BackStyle { get; set; }
        public bool Bold { get; set; }
        public bool Italic { get; set; }
        public bool Underline { get; set; }
        public bool Strikethrough { get; set; }
        /// <summary>
        /// Used both to build the number format in OnValueChanged and as an argument to the
        /// formatting helper in FormatValue. Setting it does not redraw.
        /// </summary>
        public int DecimalPlaces
        {
            get { return this.m_DecimalPlaces; }
            set
            {
                this.m_DecimalPlaces = value;
            }
        }
        /// <summary>
        /// Sets the target width of the text. FormatValue pads to this width, and BlankDisplay and
        /// every error path fill it with asterisks. Setting it does not redraw.
        /// </summary>
        public int NumberOfDigits
        {
            get { return this.m_NumOfDigits; }
            set
            {
                this.m_NumOfDigits = value;
            }
        }
        public string PatternColor { get; set; }
        public string PatternStyle { get; set; }
        public string Alignment { get; set; }
        /// <summary>
        /// Write-only, and only the first character of the string is kept.
        /// </summary>
        public string FillLeftWith { set { this.m_FillLeft = value[0]; } }
        public bool Blink { get; set; }
        public bool Wallpaper { get; set; }
        public string PolarityConnectionID { get; set; }

        /// <summary>
        /// Always returns true: the backing field starts null, is set to true on the first read,
        /// and nothing else assigns it.
        /// </summary>
        public bool IsRequireConnection
        {
            get
            {
                if (!m_IsRequireConnection.HasValue)
                {
                    m_IsRequireConnection = true;
                }
                return m_IsRequireConnection.Value;
            }
        }

        /// <summary>
        /// The border counts as off when BorderStyle is null or exactly "none"; the ordinal
        /// comparison means "None" keeps the border on.
        /// </summary>
        private bool IsBorderOff
        {
            get
            {
                if (null == BorderStyle)
                {
                    return true;
                }

                return BorderStyle.Equals("none", System.StringComparison.Ordinal);
            }
        }

        public string DisplayValue
        {
            get { return this.m_DisplayValue; }
            set
            {
                this.m_DisplayValue = value;

                // Every assignment redraws at once, even a repeat of the same value. UpdateDisplay
                // may then rewrite the stored string by trimming it, adding a leading '0' or
                // removing a leading '-', so reading the property back can differ from what was
                // set.
                UpdateDisplay();
            }
        }

        /// <summary>
        /// This is the subscriber to attach to the polarity connection. Its updates reach
        /// OnPolarityChanged rather than OnValueChanged, which keeps the two feeds apart.
        /// </summary>
        public PolarityConnectionHandler PolarityHandler
        {
            get 
            {
                if (null == m_PolarityHandler)
                {
                    m_PolarityHandler = new PolarityConnectionHandler(this);
                }
                return m_PolarityHandler;
            } 
        }

        /// <summary>
        /// Turns a polarity update into the cached sign and redraws the current DisplayValue. A
        /// sign comes only from good OPC quality with a non-null value. A bool is used as is; any
        /// other value is printed in the invariant culture and parsed as a double, where 0.5 or
        /// more means negative. So 1 gives a "-" and 0.2 gives no sign.
        /// </summary>
        public void OnPolarityChanged(ObraTraDataItem tagItem)
        {
            if ((null != tagItem) && (tagItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD) && (null != tagItem.Value)) // Good
            {
                if (tagItem.Value is bool)
                {
                    m_Polarity = (bool)tagItem.Value;
                }
                else
                {
                    try
                    {
                        // A value that is not IFormattable becomes the empty string, which fails
                        // the parse, so the catch leaves the polarity unknown.
                        string valueText = tagItem.Value is IFormattable ? ((IFormattable)tagItem.Value).ToString(null, CultureInfo.InvariantCulture) : String.Empty;
                        double val = double.Parse(valueText, CultureInfo.InvariantCulture);
                        m_Polarity = (val >= 0.5);
                    }
                    catch
                    {
                        m_Polarity = null;
                    }
                }
            }
            else
            {
                // Bad quality or a missing item makes the sign unknown, which UpdateDisplay shows
                // as asterisks.
                m_Polarity = null;
            }

            UpdateDisplay();
        }

        /// <summary>
        /// Takes updates from the value connection, and every branch ends by assigning
        /// DisplayValue, which redraws. Bools become "1" or "0". Numbers are printed invariantly,
        /// parsed back as a double and reformatted with exactly DecimalPlaces decimals, so 3.14159
        /// with DecimalPlaces 2 becomes "3.14". Unparsable values and anything below good quality
        /// become asterisks.
        /// </summary>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem tagItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            if ((null != tagItem) && (tagItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD) && (null != tagItem.Value)) // Good
            {
                if (tagItem.Value is bool)
                {
                    DisplayValue = (bool)tagItem.Value ? "1" : "0";
                }
                else
                {
                    try
                    {
                        string valueText = tagItem.Value is IFormattable ? ((IFormattable)tagItem.Value).ToString(null, CultureInfo.InvariantCulture) : String.Empty;
                        double val = double.Parse(valueText, CultureInfo.InvariantCulture);
                        // The pattern is "#0." followed by DecimalPlaces zeros, so at least one
                        // integer digit is printed and the value is rounded to that many decimals;
                        // 0.456 with one place gives "0.5".
                        DisplayValue = val.ToString("#0." + new string('0', DecimalPlaces), CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        DisplayValue = this.BlankDisplay;
                    }
                }
            }
            else
            {
                DisplayValue = this.BlankDisplay;
            }
        }

        /// <summary>
        /// A row of NumberOfDigits asterisks that marks a missing or unusable value; UpdateDisplay
        /// recognises it by its leading '*'.
        /// </summary>
        private string BlankDisplay
        {
            get { return new string('*', this.m_NumOfDigits); }
        }

        /// <summary>
        /// Pushes m_DisplayValue onto the Text part. A null value switches on the connection
        /// wireframe. Any other value first switches that wireframe off, and then, if the Text part
        /// exists, builds the caption either with the polarity sign or as given. The normalised
        /// string is written back to m_DisplayValue, so later polarity changes reuse the already
        /// trimmed, unsigned value.
        /// </summary>
        private void UpdateDisplay()
        {
            if (DisplayValue != null)
            {
                DisableWireframe(WireframeSource.ObjectConnectionWireframe);

                if (this.m_textElement != null)
                {
                    // With a polarity connection the sign comes only from m_Polarity: any '-' in
                    // the value is dropped and replaced by the polarity's own sign.
                    if (null != PolarityConnectionID) // with polarity
                    {
                        if (!m_Polarity.HasValue)
                        {
                            this.m_textElement.Caption = BlankDisplay;
                        }
                        else
                        {
                            // Asterisk values are passed on without a sign, so a blank stays blank
                            // whatever the polarity.
                            if (m_DisplayValue.StartsWith("*", System.StringComparison.CurrentCulture))
                            {
                                this.m_textElement.Caption = FormatValue(m_DisplayValue);
                            }
                            else
                            {
                                m_DisplayValue = m_DisplayValue.Trim();
                                // A bare fraction gains a leading zero, so ".5" becomes "0.5"
                                // before the sign is applied.
                                if (m_DisplayValue.StartsWith(".", StringComparison.CurrentCulture))
                                {
                                    m_DisplayValue = "0" + m_DisplayValue;
                                }
                                if (m_DisplayValue.StartsWith("-", StringComparison.CurrentCulture))
                                {
                                    // The minus is removed from the stored value itself. With
                                    // polarity true, " -2.5" is stored as "2.5" and shown as
                                    // "-2.5", and a later change of polarity to false redraws
                                    // "2.5".
                                    m_DisplayValue = m_DisplayValue.Substring(1);
                                }
                                this.m_textElement.Caption = FormatValue((m_Polarity.GetValueOrDefault() ? "-" : "") + m_DisplayValue);
                            }
                        }
                    }
                    else // normal display value
                    {
                        // Without polarity the value keeps its own sign; only whitespace is
                        // trimmed and a leading '.' gets a '0' in front.
                        m_DisplayValue = m_DisplayValue.Trim();
                        if (m_DisplayValue.StartsWith(".", StringComparison.CurrentCulture))
                        {
                            m_DisplayValue = "0" + m_DisplayValue;
                        }
                        this.m_textElement.Caption = FormatValue(m_DisplayValue);
                    }
                }
            }
            else
            {
                // Only the ObjectConnectionWireframe flag is raised here, so the animation sources
                // keep their own state.
                EnableWireframe(WireframeSource.ObjectConnectionWireframe);
            }
        }

        /**
         * This method is called when the process that connection is requiring wireframe mode has finished.  If the conditions
         * exist when wireframe mode should now cease to apply, then turn wireframe mode off.
         *
         * @param wireframeSource
         *            The source that was previously indicating wireframe needed to be drawn, and should be removed.
         */

        public void DisableWireframe(WireframeSource wireframeSource)
        {
            // Does nothing when no source is set. Otherwise it clears the given source's flag and
            // restores the normal look only if that was the last flag set. With both the
            // connection and animation flags set, disabling the connection leaves the outline up.
            bool prevWireframe = IsWireframed();

            if (!prevWireframe)
            {
                return; // Object is not wireframed
            }

            if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
            {
                this.m_objectWireframe = false;
            }
            else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
            {
                this.m_objectAnimationWireframe = false;
            }
            else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
            {
                this.m_groupAnimationWireframe = false;
            }

            bool wireframeCleared = !IsWireframed();

            // Before the template is applied the root part is null, so flags can change without
            // touching any visuals. After that, HandleAppearing brings back the text, the border
            // and a solid or gradient background.
            if ((null != this.m_rootElement) && (wireframeCleared != false) && (prevWireframe != false))
            {
                this.m_wireframeElement.Visibility = Visibility.Collapsed;

                HandleAppearing();
            }
        }

        /**
         * This method is called when a process has determined that wireframe mode is necessary. If it has not been indicated
         * earlier during this process, then set the status to say that this source indicated a wireframe is required. If the
         * graphic was not wireframed before, draw the wireframe graphic.
         *
         * @param wireframeSource
         *            The source responsible for the need to draw a wireframe graphic.
         */

        public void EnableWireframe(WireframeSource wireframeSource)
        {
            // Draws the outline only on the change from no source to some source. Repeating a
            // source that is already set returns at once, and adding a second source while one is
            // active changes only its flag.
            bool prevWireframe = IsWireframed();

            if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
            {
                if (this.m_objectWireframe)
                {
                    return;
                }
                this.m_objectWireframe = true;
            }
            else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
            {
                if (this.m_objectAnimationWireframe)
                {
                    return;
                }
                this.m_objectAnimationWireframe = true;
            }
            else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
            {
                if (this.m_groupAnimationWireframe)
                {
                    return;
                }
                this.m_groupAnimationWireframe = true;
            }

            bool newWireframe = IsWireframed();

            if ((null != this.m_rootElement) && (newWireframe != false) && (prevWireframe == false))
            {
                // The outline is drawn in black while the text and border are hidden;
                // DisableWireframe reverses this through HandleAppearing.
                this.m_wireframeElement.Visibility = Visibility.Visible;
                this.m_wireframeElement.Stroke = new SolidColorBrush(Colors.Black);

                this.m_textElement.Visibility = Visibility.Collapsed;
                this.m_borderElement.Visibility = Visibility.Collapsed;

                // Only a solid background is made transparent, by recolouring its current brush in
                // place; a gradient background stays painted under the outline.
                if (this.BackStyle.Equals("solid"))
                {
                    var brush = this.m_rootElement.Background as SolidColorBrush;
                    if (brush != null)
                    {
                        brush.Color = Colors.Transparent;
                    }
                }
            }
        }

        public bool IsWireframed()
        {
            return this.m_objectWireframe || this.m_objectAnimationWireframe || this.m_groupAnimationWireframe;
        }

        #region IDisposable Members

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path does any work. The Text part is disposed once, and the flag
            // makes every later call do nothing.
            if (disposing && !m_Disposed)
            {
                if (null != m_textElement)
                {
                    this.m_textElement.Dispose();
                }

                m_Disposed = true;
            }
        }

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code.  Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Fits a value string to NumberOfDigits and DecimalPlaces through the shared
        /// ControlUtilities helper, which may rewrite the string. A false result or any exception
        /// gives a row of asterisks. A result shorter than NumberOfDigits is then padded on the
        /// left according to FillLeftWith.
        /// </summary>
        private string FormatValue(string value)
        {
            try
            {
                bool success = ControlUtilities.FormatFloatValue( ref value, this.m_NumOfDigits, this.m_DecimalPlaces, true);

                if (!success)
                {
                    return new string('*', this.m_NumOfDigits);
                }

                int length = value.Length;

                // A result that is already as long as NumberOfDigits, or longer, is returned
                // exactly as the helper left it.
                if (length < this.m_NumOfDigits)
                {
                    switch (this.m_FillLeft)
                    {
                        // Zero padding goes after a leading minus so the sign stays first. With 6
                        // digits, "-1.5" (length 4) becomes "-001.5" and "2.5" becomes "0002.5".
                        case 'z':
                            if (value.StartsWith("-", System.StringComparison.CurrentCulture))
                            {
                                value = string.Format(CultureInfo.CurrentCulture,"-{0}{1}", new string('0', this.m_NumOfDigits - length), value.Substring(1));
                            }
                            else
                            {
                                value = string.Format(CultureInfo.CurrentCulture, "{0}{1}", new string('0', this.m_NumOfDigits - length), value);
                            }
                            break;

                        // Space padding goes before any sign, so with 6 digits "-1.5" becomes "
                        // -1.5".
                        case 's':
                            value = string.Format(CultureInfo.CurrentCulture, "{0}{1}", new string(' ', this.m_NumOfDigits - length), value);
                            break;
                    }
                }
            }
            catch
            {
                value = new string('*', this.m_NumOfDigits);
            }

            return value;
        }
    }

    /// <summary>
    /// Provides methods to handle connection between Polarity on TB ME 
    /// </summary>
    public class PolarityConnectionHandler : ITagValueUpdateSubscriber
    {
        NumericDisplayME m_display;

        public PolarityConnectionHandler(NumericDisplayME display)
        {
            m_display = display;
        }

        /// <summary>
        /// Hands the display the item picked from the update. OnPolarityChanged treats a null item
        /// as unknown polarity.
        /// </summary>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem tagItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);

            m_display.OnPolarityChanged(tagItem);
        }

        /// <summary>
        /// Always true, the same as the display's own IsRequireConnection.
        /// </summary>
        public bool IsRequireConnection
        {
            get 
            {
                return true;                                     
            }
        }
    }
}
