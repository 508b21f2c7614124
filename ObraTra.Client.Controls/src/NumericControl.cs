using System;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
#if !WINDOWS_PHONE 
using System.Windows.Automation.Provider;
using System.Windows.Automation.Peers;
#endif

using ObraTra.Client.API;
using ObraTra.Client.Util;
using ObraTra.Client.Framework;
using System.Globalization;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// Defines a lockdown base NumericControl abstract class.
    /// This class provides all properties as set by the UCL side for Analog display, analog input, analog output controls
    /// </summary>
    public abstract class NumericControl : DisplayControl
    {

        #region Definitions

        protected const char CHAR_TO_REPLACE = '*';
        public enum FormatType
        {
            Decimal,
            Hexadecimal,
            Octal,
            Binary,
            FloatingPoint
        };

        public enum OverFlowType
        {
            fillWithAsterisks,
            showExponent,
            roundValue
        }

        public enum LeadingCharacterType
        {
            zeroes,
            blanks,
        };

        #endregion

        #region Constructor/Destructor

        public NumericControl()
            : base()
        {
            m_format = FormatType.Decimal.ToString();
            m_overflow = OverFlowType.fillWithAsterisks.ToString();
            m_leadingCharacter = LeadingCharacterType.blanks.ToString();
        }
        #endregion

        #region Members
        protected string m_format;
        protected string m_overflow;
        protected string m_leadingCharacter;
        #endregion

        #region Public methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.TextAlignment = m_justificationType;
        }
        #endregion

        #region Protected methods
        protected override void ConvertToDisplayFormat()
        {
            string formattedDisplayValue = string.Empty;

            if (!string.IsNullOrEmpty(DisplayValue))
            {
                DisableWireframe(WireframeSource.ObjectConnectionWireframe);
                try
                {
                    formattedDisplayValue = FormatCultureDisplayValue();
                }
                catch
                {
                    formattedDisplayValue = BlankDisplay;
                }

                DisplayText = formattedDisplayValue;
            }
            else
            {
                EnableWireframe(WireframeSource.ObjectConnectionWireframe);
            }
        }

        protected string FormatCultureDisplayValue()
        {
            string cultureReadyValue = string.Empty;

            HandleSpecialCases(DisplayValue, out cultureReadyValue);
            if (string.IsNullOrEmpty(cultureReadyValue))
            {
                cultureReadyValue = HandleConvertFormat(DisplayValue);
                cultureReadyValue = HandleFieldLength(cultureReadyValue);
                cultureReadyValue = HandleLeadingCharacters(cultureReadyValue);
            }

            return cultureReadyValue;
        }

        /// <summary>
        /// handle not-a-number, negative infinity and positive infinity
        /// 
        /// </summary>
        /// <param name="stringValue">the invariantculture value</param>
        /// <param name="cultureReadyValue">the value to display</param>
        protected void HandleSpecialCases(string stringValue, out string cultureReadyValue)
        {
            cultureReadyValue = string.Empty;
            if (NumericFormatType == FormatType.FloatingPoint)
            {
                double doubleValue = double.Parse(stringValue, CultureInfo.InvariantCulture);
                if (double.IsNegativeInfinity(doubleValue)) cultureReadyValue = float.NegativeInfinity.ToString(CultureInfo.CurrentCulture);
                else if (double.IsPositiveInfinity(doubleValue)) cultureReadyValue = float.PositiveInfinity.ToString(CultureInfo.CurrentCulture);
                else if (double.IsNaN(doubleValue)) cultureReadyValue = float.NaN.ToString(CultureInfo.CurrentCulture);

                if (!string.IsNullOrEmpty(cultureReadyValue))
                {
                    if (cultureReadyValue.Length > FieldLength)
                    {
                        if (NumericOverFlowType == OverFlowType.fillWithAsterisks)
                            cultureReadyValue = new string(CHAR_TO_REPLACE, FieldLength);
                        else
                            cultureReadyValue = cultureReadyValue.Substring(0, FieldLength);
                    }
                }
            }
        }

        protected string HandleConvertFormat(string stringValue)
        {
            //It's a invariantculture double value
            string formattedvalue = string.Empty;
            double doubleValue = double.Parse(stringValue, CultureInfo.InvariantCulture);

            int baseValueType = 0;
            switch (NumericFormatType)
            {
                case FormatType.Decimal: baseValueType = 10;
                    break;
                case FormatType.Hexadecimal: baseValueType = 16;
                    break;
                case FormatType.Octal: baseValueType = 8;
                    break;
                case FormatType.Binary: baseValueType = 2;
                    break;
                default: baseValueType = 0;
                    break;
            }

            if (baseValueType == 0)
            {
                formattedvalue = doubleValue.ToString("F99", CultureInfo.InvariantCulture).TrimEnd(new char[] { '0' });
            }
            else
            {
                try
                {
                    long result = Convert.ToInt64(doubleValue);
                    formattedvalue = System.Convert.ToString(result, baseValueType).ToUpper(CultureInfo.CurrentCulture);
                }
                catch (OverflowException)
                {
                    if (NumericFormatType == FormatType.Decimal)
                    {
                        formattedvalue = doubleValue.ToString("F", CultureInfo.CurrentCulture);
                    }
                    else
                    {
                        formattedvalue = System.Convert.ToString(long.MaxValue, baseValueType).ToUpper(CultureInfo.CurrentCulture);
                    }
                }
            }

            return formattedvalue;
        }

        protected string HandleFieldLength(string value)
        {
            if (NumericFormatType == FormatType.FloatingPoint)
            {
                string formattedValue = string.Copy(value);
                bool success = ControlUtilities.FormatFloatValue(ref formattedValue, FieldLength, DecimalPlaces, true);
                if (success)
                {
                    double doubleValue = Double.Parse(formattedValue, CultureInfo.CurrentCulture);
                    double orginalValue = Double.Parse(value, CultureInfo.InvariantCulture);

                    if (-1.00 < orginalValue && orginalValue < 1.00 && orginalValue != 0.00)
                    {
                        if (doubleValue == 0.00)
                        {
                            success = false;
                        }
                    }
                }

                if (!success)
                {
                    if (NumericOverFlowType == OverFlowType.fillWithAsterisks)
                    {
                        value = new string(CHAR_TO_REPLACE, FieldLength);
                    }
                    else if (NumericOverFlowType == OverFlowType.roundValue)
                    {
                        double dValue = Double.Parse(value, CultureInfo.InvariantCulture);
                        if (dValue > -1.00 && dValue < 1.00)
                        {
                            value = dValue.ToString("#0." + new string('0', DecimalPlaces), CultureInfo.CurrentCulture);
                        }
                        else if (dValue >= 1.00)
                        {
                            value = new string('9', FieldLength);
                        }
                        else
                        {
                            value = "-" + new string('9', FieldLength - 1);
                        }
                    }
                    else if (NumericOverFlowType == OverFlowType.showExponent)
                    {
                        value = ConvertToExp(value);
                    }
                }
                else
                {
                    value = formattedValue;
                }
            }
            else
            {
                if (FieldLength < value.Length)
                {
                    if (NumericFormatType == FormatType.Binary)
                    {
                        if (Convert.ToInt64(value, 2) < 0)
                        {
                            if (value.Substring(value.Length - FieldLength, 1) != "1")
                            {
                                value = new string(CHAR_TO_REPLACE, FieldLength);
                            }
                            else
                            {
                                value = value.Substring(value.Length - FieldLength);
                            }
                        }
                        else
                        {
                            value = new string(CHAR_TO_REPLACE, FieldLength);
                        }
                    }
                    else
                    {
                        value = new string(CHAR_TO_REPLACE, FieldLength);
                    }
                }
            }

            return value;
        }

        protected string ConvertToExp(string value)
        {
            /*ExpControl define that :
             *1. chracter place = FieldLength - (n-1) - 2 - m 
             *2. for any <1 positive number value need additional 1 chracter place to strore "-"
             * n: significand's Integer Length
             * m: exponent's Integer Length
            */
            string expValue = string.Empty;

            if (!string.IsNullOrEmpty(value) && FieldLength >= 0 && DecimalPlaces >= 0)
            {
                try
                {
                    double doubleValue = Double.Parse(value, CultureInfo.InvariantCulture);
                    double d = Math.Log10(Math.Abs(doubleValue));
                    Int32 n = Convert.ToInt32(Math.Floor(d));
                    var fixedCharacters = n < 0 ? 4 : 3; //a negative exponent needs one more character

                    n = Math.Abs(n);
                    Int32 m = n.ToString(CultureInfo.InvariantCulture).Length;
                    int decimalPlaces = FieldLength - fixedCharacters - m;
                    decimalPlaces = decimalPlaces > DecimalPlaces ? DecimalPlaces : decimalPlaces;
                    if (decimalPlaces > 0)
                    {
                        expValue = doubleValue.ToString("0." + new string('0', decimalPlaces) + "E0", CultureInfo.CurrentCulture);
                    }
                    else
                    {
                        expValue = doubleValue.ToString("0.E0", CultureInfo.CurrentCulture);
                        if (expValue.Length > FieldLength)
                        {
                            expValue = new string(CHAR_TO_REPLACE, FieldLength);
                        }
                    }

                    return expValue;
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
                catch (ArgumentNullException)
                {
                }
            }

            return expValue;

        }

        protected string HandleLeadingCharacters(string value)
        {
            string returnValue = value;
            if (!string.IsNullOrEmpty(returnValue) && FieldLength > 0)
            {
                if (this.NumericLeadingCharacterType == LeadingCharacterType.zeroes)
                {
                    if (returnValue.IndexOf('E') < 0)
                    {
                        int padlength = this.FieldLength - value.Length;
                        if (padlength > 0)
                        {
                            string zeroPad = new string('0', padlength);
                            if (returnValue.StartsWith("-"))
                            {
                                returnValue = "-" + zeroPad + returnValue.Substring(1);
                            }
                            else
                            {
                                returnValue = zeroPad + returnValue;
                            }
                        }
                    }
                }
            }

            return returnValue;
        }
        #endregion

        #region Properties

        protected string BlankDisplay
        {
            get
            {
                return new string(CHAR_TO_REPLACE, FieldLength);
            }
        }

        #endregion

        #region ITagValueUpdateSubscriber
        protected void HandleTagItem(ObraTraDataItem tagItem)
        {
            if (tagItem.Value is bool)
            {
                DisplayValue = (bool)tagItem.Value ? "1" : "0";
            }
            else
            {
                try
                {
                    if (tagItem.Value is float || tagItem.Value is double)
                    {
                        DisplayValue = Convert.ToDouble(tagItem.Value).ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        DisplayValue = tagItem.Value.ToString();
                    }
                }
                catch
                {
                    DisplayValue = null;
                }
            }
        }
        #endregion

        #region Public properties
        public int FieldLength
        {
            get;
            set;
        }

        public int DecimalPlaces
        {
            get;
            set;
        }

        public string Format
        {
            get
            {
                return m_format;
            }
            set
            {
                m_format = string.IsNullOrEmpty(value) ? FormatType.Decimal.ToString() : value;

                try
                {
                    NumericFormatType = (FormatType)Enum.Parse(typeof(FormatType), m_format, true);
                }
                catch (ArgumentNullException)
                {
                }
                catch (ArgumentException)
                {
                }
            }
        }

        public FormatType NumericFormatType { get; private set; }

        public string Overflow
        {
            get
            {
                return m_overflow;
            }
            set
            {
                m_overflow = string.IsNullOrEmpty(value) ? OverFlowType.fillWithAsterisks.ToString() : value;

                try
                {
                    NumericOverFlowType = (OverFlowType)Enum.Parse(typeof(OverFlowType), m_overflow, true);
                }
                catch (ArgumentNullException)
                {
                }
                catch (ArgumentException)
                {
                }
            }
        }

        public OverFlowType NumericOverFlowType { get; private set; }

        public string LeadingCharacter
        {
            get
            {
                return m_leadingCharacter;
            }
            set
            {
                m_leadingCharacter = string.IsNullOrEmpty(value) ? LeadingCharacterType.blanks.ToString() : value;

                try
                {
                    NumericLeadingCharacterType = (LeadingCharacterType)Enum.Parse(typeof(LeadingCharacterType), m_leadingCharacter, true);
                }
                catch (ArgumentNullException)
                {
                }
                catch (ArgumentException)
                {
                }
            }
        }

        public LeadingCharacterType NumericLeadingCharacterType { get; private set; }

        public TextAlignment TextAlignment
        {
            get
            {
                return (TextAlignment)GetValue(TextAlignmentProperty);
            }
            set
            {
                SetValue(TextAlignmentProperty, value);
            }
        }

        #endregion

        #region Dependency Properties

        public static readonly DependencyProperty TextAlignmentProperty =
            DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(NumericControl), null);

        #endregion

        #region ITagValueUpdateSubscriber Members

        /// <summary>
        /// The method called when OPC tag states change.
        /// </summary>
        /// <param name="dataItems">The collection containing the state information for the OPC resources.</param>
        public override void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            if (WallPaper) return;

            ObraTraDataItem item = CommonClientAPIUtilities.GetDataItemForProperty(dataItems, ConnectionName);
            if (item != null && item.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD && item.Value != null)
            {
                HandleTagItem(item);
            }
            else
            {
                DisplayValue = null;
            }
        }
        #endregion
    }
}
