using System;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Globalization;
using System.Windows;
using ObraTra.Client.API;
using System.Collections.Generic;
using ObraTra.Client.Framework;
using System.Windows.Media;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// class represents the Numeric Input Control Point & Cursor which is perfectly
    /// equivalent to EPICS Numeric Input Control Point & Cursor. It is used to the
    /// display the formatted coordinates (x, y).
    /// </summary>
    public class NumericInputCursorPoint : NumericInputME,IStringValueUpdateSingleStateSubscriber
    {
        #region Fields

        /// <summary>
        /// Name of the Indicator property.
        /// </summary>
        private const string INDICATOR_PROPERTY_NAME = "Indicator";

        /// <summary>
        /// The caption key property name used by the server when the caption
        /// on the pad is changed.
        /// </summary>
        protected const string CAPTION_PROPERTY = "CaptionOnPad";

        /// <summary>
        /// Backing value for DisplayValue; null means no usable value and shows the wireframe
        /// instead of text.
        /// </summary>
        private string m_DisplayValue;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public NumericInputCursorPoint()
        {
            this.DefaultStyleKey = typeof(NumericInputCursorPoint);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Loads the display with the settings from the dependency properties.
        /// </summary>
        protected override void LoadVisuals()
        {
            base.LoadVisuals();
            m_text.SizeToFit = false;
            m_text.ForeColor = ForeColor != null ? ForeColor.Color.ToString() : "";
            m_text.Bold = Bold;
            m_text.Italic = Italic;
            m_text.Underline = Underline;
            m_text.FontSize = FontSize;
            m_text.FontFamily = FontFamily;
            m_text.Blink = Blink;
            m_text.Width = ControlUtilities.GetTextSize(m_text.TextTextBlock).Width;
            m_text.Height = ControlUtilities.GetTextSize(m_text.TextTextBlock).Height;
            double top = 0.0;
            double left = 0.0;

            ControlUtilities.HandleAlignment(Alignment, out top, out left, ControlUtilities.GetTextSize(m_text.TextTextBlock).Height, ControlUtilities.GetTextSize(m_text.TextTextBlock).Width, Height, Width, BorderThickness);
            m_text.SetValue(Canvas.TopProperty, top);
            m_text.SetValue(Canvas.LeftProperty, left);
        }

        /// <summary>
        /// Handles the tag value
        /// </summary>
        /// <param name="tagValue">New value</param>
        private void HandleTagValue(object tagValue)
        {
            if (tagValue != null)
            {
                if (tagValue is Boolean)
                {
                    // Booleans map to "1.0" and "0.0" so they pass the same float formatting as
                    // numeric values.
                    this.DisplayValue = ((Boolean)tagValue ? "1.0" : "0.0");
                }
                else
                {
                    try
                    {
                        // The parse only checks that the text is numeric in invariant culture; the
                        // original string is what gets shown, not the parsed number.
                        double d = double.Parse(tagValue.ToString(), CultureInfo.InvariantCulture);
                        this.DisplayValue = tagValue.ToString();
                    }
                    catch
                    {
                        // Any text that does not parse as a number shows the asterisk blank rather
                        // than raw text.
                        this.DisplayValue = BlankDisplay;
                    }
                }
            }
            else
            {
                // A null tag value also shows the blank marker, so the wireframe stays hidden
                // here; only a null DisplayValue brings it up.
                this.DisplayValue = BlankDisplay;
            }
        }

        /// <summary>
        /// Updates the TextBlock with string data.
        /// </summary>
        private void UpdateDisplay()
        {
            if (this.DisplayValue != null)
            {
                // hide the wireframes
                DisableWireframe(WireframeSource.ObjectConnectionWireframe);               

                // update the value to be displayed
                if (m_text != null)
                {
                    // The stored string is formatted on every update; it is never stored
                    // pre-padded.
                    m_text.Caption = this.FormatValue(m_DisplayValue);
                }
            }
            else
            {
                // display the wireframes
                EnableWireframe(WireframeSource.ObjectConnectionWireframe);
            }
        }

        /// <summary>
        /// Format the value based on the Fill With property and Number of Digits and
        /// Decimal place properties.
        /// </summary>
        /// <param name="value">The value to format</param>
        /// <returns>Formatted value</returns>
        private string FormatValue(string value)
        {
            try
            {
                // format the value
                bool valid = ControlUtilities.FormatFloatValue(ref value, this.NumberOfDigits, this.DecimalPlaces, true);

                // When FormatFloatValue reports the value does not fit the digits and decimals,
                // the field shows asterisks instead of a truncated number.
                if (!valid)
                {
                    return this.BlankDisplay;
                }

                int len = value.Length;

                // fill in the value with the fill left with value.
                if (len < this.NumberOfDigits && !string.IsNullOrEmpty(this.FillLeftWith))
                {
                    // Only the first character of FillLeftWith is read; any other letter leaves
                    // the value unpadded, and a null or empty setting also leaves it unpadded.
                    switch (this.FillLeftWith[0])
                    {
                        case 'z':
                            if (value.StartsWith("-", StringComparison.CurrentCulture))
                            {
                                // The minus sign stays in front of the zeros: "-12" with 5 digits
                                // becomes "-00012", giving a 6-character result because len
                                // counted the sign.
                                return string.Format(CultureInfo.CurrentCulture, "-{0}{1}", new string('0', this.NumberOfDigits - len), value.Substring(1));
                            }
                            return string.Format(CultureInfo.CurrentCulture, "{0}{1}", new string('0', this.NumberOfDigits - len), value);

                        case 's':
                            // Space fill pads the whole string, sign included: "-12" with 5 digits
                            // becomes "  -12".
                            return string.Format(CultureInfo.CurrentCulture, "{0}{1}", new string(' ', this.NumberOfDigits - len), value);
                    }
                }
            }
            catch
            {
                value = BlankDisplay;
            }
            return value;
        }

        #endregion Methods

        #region Properties
        /// <summary>
        /// Asterisks, one per digit, mark a missing or unparsable value; e.g. 6 digits gives
        /// "******".
        /// </summary>
        private string BlankDisplay
        {
            get { return new string('*', this.NumberOfDigits); }
        }

        /// <summary>
        /// Gets or sets decimal places to be displayed
        /// </summary>
        public int DecimalPlaces { get; set; }

        /// <summary>
        /// Gets or sets the value to fill with left
        /// </summary>
        public string FillLeftWith { get; set; }

        /// <summary>
        /// Gets or sets the value in the display.
        /// </summary>
        public string DisplayValue
        {
            get
            {
                return m_DisplayValue;
            }
            set
            {
                m_DisplayValue = value;
                // Setting the value refreshes the text at once, so every assignment, even of the
                // same value, re-formats the display.
                UpdateDisplay();
            }
        }


        public bool Bold { get; set; }


        public bool Italic { get; set; }


        public bool Underline { get; set; }


        public bool StrikeThrough { get; set; }


        public SolidColorBrush ForeColor { get; set; }

        public string Alignment { get; set; }


        #endregion Properties

        #region IValueUpdateSubscriberBasic Members

        /// <summary>
        /// Every batch recomputes the display from scratch; a property absent from this batch is
        /// treated as null rather than keeping its earlier value.
        /// </summary>
        public override void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            base.OnValueChanged(dataItems);

            ObraTraDataItem dataItem = null;
            object tagValue_NumericControlPoint = null;
            object tagValue_INDICATOR = null;

            for (int i = 0; i < dataItems.Count; ++i)
            {
                dataItem = dataItems[i];

                // Items with a quality other than 192 are skipped, so the display falls back to
                // the blank marker when no good item arrives.
                if ((dataItem != null) && (dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD))
                {
                    try
                    {
                        if (dataItem.PropertyName.Equals(INDICATOR_PROPERTY_NAME))
                        {
                            // If several items carry the same property, the last one in the list
                            // wins.
                            tagValue_INDICATOR = dataItem.Value;
                        }
                        else if (dataItem.PropertyName.Equals(VALUE_PROPERTY_NAME))
                        {
                            tagValue_NumericControlPoint = dataItem.Value;
                        }

                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // the indicator value takes precedence when present
            HandleTagValue(tagValue_INDICATOR != null ? tagValue_INDICATOR : tagValue_NumericControlPoint );
        }

        #region IStringValueUpdateSingleStateSubscriber Members

        void IStringValueUpdateSingleStateSubscriber.OnValueChanged(string strPropertyName, string strNewValue)
        {
            // The caption name is matched case-insensitively, unlike the property names checked in
            // the list handler.
            if (string.Compare(strPropertyName, CAPTION_PROPERTY, StringComparison.CurrentCultureIgnoreCase) == 0)
            {
                CaptionOnPad = strNewValue;
            }
        }

        #endregion

        #endregion IValueUpdateSubscriberBasic Members
    }
}
