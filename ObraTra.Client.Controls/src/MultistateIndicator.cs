/*
 * Displays a read-only indicator whose visual state follows the data item for the indicator
 * property. Good-quality values are turned into an integer and passed to ChangeStateOnValue. When
 * TriggerType is "lsb", the integer first goes through LeastSignificantBit. Values that fail
 * conversion show the error state.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ObraTra.Client.API;
using System.ComponentModel;
using ObraTra.Client.Controls;
using System.ServiceModel;
using System.Globalization;

namespace ObraTra.Client.Controls
{
    public class MultistateIndicator : StateButton
    {
        /// <summary>
        /// Only items with exactly this quality code update the display; any other quality, or a
        /// null value, leaves the last state shown.
        /// </summary>
        private const int GOOD_QUALITY = 192;

        private string m_triggerType;
        public MultistateIndicator()
        {
            this.Loaded += new RoutedEventHandler(MultistateIndicator_Loaded);
        }

        private void MultistateIndicator_Loaded(object sender, RoutedEventArgs e)
        {
        }
        public override void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem dataItem = CommonClientAPIUtilities.GetDataItemForProperty(dataItems, INDICATOR_PROPERTY_NAME);
            if (dataItem != null && dataItem.Quality == GOOD_QUALITY && dataItem.Value != null)
            {
                try
                {
                    int stateValue;
                    if(dataItem.Value is bool)
                    {
                        // Booleans map to 1 for true and 0 for false.
                        stateValue= (bool)dataItem.Value ? 1:0;
                    }
                    else
                    {
                        string svalue = dataItem.Value.ToString();
                        double value = double.Parse(svalue, CultureInfo.InvariantCulture);
                        // Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4; values
                        // outside the int range throw and reach the error state.
                        stateValue = Convert.ToInt32(Math.Round(value));
                        // An unset TriggerType is treated as a plain value, not LSB mode.
                        if (string.Equals(TriggerType, "lsb", StringComparison.OrdinalIgnoreCase))
                        {
                            // LSB mode accepts only a boxed int; a double or string value, even a
                            // whole one, shows the error state.
                            if (!(dataItem.Value is int))
                            {
                                SetVisualState(ERROR_STATE_INDEX);
                                return;
                            }
                            stateValue = ControlUtilities.LeastSignificantBit(stateValue);
                        }
                    }
                    ChangeStateOnValue(stateValue);
                }
                catch (Exception)
                {
                   // Parse or conversion failures show the error state instead of keeping the
                   // previous one.
                   SetVisualState(ERROR_STATE_INDEX);
                }
            }
        }
         public string TriggerType
        {
            get { return m_triggerType; }
            set { m_triggerType = value; }
        }
        public override bool ReadOnly
        {
            get
            {
                return true; //Always True
            }
            set
            {
                // Any assignment forces the base value to true.
                base.ReadOnly = true;
            }
        }
    }
}
