using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Resources;
using System.Collections.Generic;
using ObraTra.Client.Framework;
using ObraTra.Client.API;
using ObraTra.Client.Controls;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// List Indciator visual styling: No highlighting of list items.
    /// </summary>
    public class ListIndicatorControl : ListControl, ITagValueUpdateSubscriber
    {
        private Dictionary<int, int> m_stateIndexLookup;
        private string[] m_StateValueArray;

        /// <summary>
        /// Initialize a listindicator control and apply the template from the current app resource
        /// </summary>
        public ListIndicatorControl()
        {
            this.Loaded += new RoutedEventHandler(ListIndicatorControl_Loaded);
        }

        void ListIndicatorControl_Loaded(object sender, RoutedEventArgs e)
        {
            ApplyTemplate();

            // The lookup is created on Loaded, so ChangeState before Loaded would dereference
            // null. A second Loaded discards the old lookup and rebuilds it from StateValues.
            m_stateIndexLookup = new Dictionary<int, int>();
            InitializeStateArrays();
        }

        /// <summary>
        /// Method that is invoked when the control is being placed 
        /// into a control tree of a specific window.
        /// Used for getting handles to the root element and
        /// the image.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate(); // call required by Silverlight when overriding

            // Set the item container style specific to list indicator
            Style ItemStyle = Application.Current.Resources["IndicatorListBoxItem"] as Style;
            
            if ((null != ItemStyle) && (ItemContainerStyle != ItemStyle))
            {
                ItemContainerStyle = ItemStyle;
            }
            // m_scrollViewer is expected to be set by the base template handling; the base call
            // above must run first.
            m_scrollViewer.IsHitTestVisible = false; // do not allow control to scroll, this can happens if someone for example tries to lock an indicator object
        }

        #region Override MouseEventHandler
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // Empty overrides stop the base list from reacting to hover and clicks.
            return;
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            return;
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            return;
        }

        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            return;
        }
        #endregion

        /// <summary>
        /// Initialize state arrays.
        /// This puts the types from StateValues comma separated string into an array.
        /// And then makes a lookup list from the values to make it easier to find a match when updates of values are incoming.
        /// So for example if list box is setup like this:
        /// StateValues="NOT_USED,1,2,4,8,10,20,40,80,100,200,400,800,1000,00002000,00004000,00008000,00010000,00020000,00040000,00080000,00100000,00200000,00400000,00800000,01000000,02000000,04000000,08000000,10000000,20000000,40000000,80000000" Text="NOT USED;Value=1;Value=2;Value=4;Value=8;Value=16;Value=32;Value=64;Value=128;Value=256;Value=512;Value=1024;Value=2048;Value=4096;Value=8192;Value=16384;Value=32768;Value=65536;Value=131072;Value=262144;Value=524288;Value=1048576;Value=2097152;Value=4194304;Value=8388608;Value=16777216;Value=33554432;Value=67108864;Value=134217728;Value=268435456;Value=536870912;Value=1073741824;Value=-2147483648"
        /// Then the lookup array will look like this: 
        /// m_stateValueArray: (NOT_USED, 1, 2, 4, 8, 10, 20, ...)
        /// m_stateValueLookup: (NOT_USED = 0, 1 = 1, 2 = 2, 4 = 3, 8 = 4, 10 = 5, 20 = 6, ...
        /// 
        /// When we receive a new value we look up the number in the lookup table, get the index of the state, 
        /// look up the associated value from the ListBox.Item collection and running the ChangeState() method on the item with the new value.
        /// </summary>
        private void InitializeStateArrays()
        {
            if (null != StateValues)
            {
                // Entries are not trimmed. ToInt32 tolerates leading and trailing whitespace, so
                // padded numbers still parse.
                m_StateValueArray = StateValues.Split(',');

                // Iterate through the items and create lookup in dictionary m_StateLookup
                // Dictionary might contain unwanted spaces from the string property, these need to be trimmed.
                int index = 0;
                // The index counts every entry, including unparsable or empty ones, so positions
                // stay aligned with the item list.
                foreach (string state in m_StateValueArray)
                {
                    if (!string.IsNullOrEmpty(state))
                    {
                        try
                        {
                            int stateValue = System.Convert.ToInt32(state, System.Globalization.NumberFormatInfo.InvariantInfo);
                            // A duplicate value makes Add throw ArgumentException, which is not
                            // caught here, so it escapes the Loaded handler.
                            m_stateIndexLookup.Add(stateValue, index);
                        }
                        catch (System.FormatException)
                        {
                            // This string cannot be converted into a number
                            // Leave this entry empty, so use the list box's ErrorState
                        }
                        catch (System.OverflowException)
                        {
                            // This string cannot be converted to a number, because it has to be too large
                            // Leave this entry empty, so use the list box's ErrorState
                        }
                    }

                    // Lookup match with an empty string entry will return an index of 0.
                    index++;
                }
            }
        }

        private void ChangeState(int newStateValue)
        {
            int index;
            bool dataInLookup = m_stateIndexLookup.TryGetValue(newStateValue, out index);

            // A match outside the current item range is treated as unknown, as is a value missing
            // from the lookup.
            if (dataInLookup && index < Items.Count && index >= 0)
            {
                m_InErrorState = false;
                SetState(index);
            }
            else
            {
                // The subscription is attempted at most once, and only when at least one state
                // value parsed.
                if (false == m_SubscribedForEmbeddedVariableUpdates)
                {
                    if (m_stateIndexLookup.Count > 0)
                    {
                        SubscribeForEmbeddedVariableUpdates(0, GetEndStateIndex(0, GetNumberOfItemsToDisplay()));
                    }
                }

                SetErrorState();
            }
        }

        #region ITagValueUpdateSubscriber Members

        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem dataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);

            bool valueValid = false;
            int intValue = 0;

            // Don't do anything if the value item is null
            if (null != dataItem)
            {
                if (dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD)
                {
                    if (dataItem.Value != null)
                    {
                        // A boolean maps to 0 or 1, so state values 0 and 1 select the false and
                        // true entries.
                        if (dataItem.Value is bool)
                        {
                            intValue = 0;
                            if ((bool)dataItem.Value)
                            {
                                intValue = 1;
                            }
                            valueValid = true;
                        }
                        else
                        {
                            try
                            {
                                // Valid values are integers between 0 and (2^31)-1, like: 1,2,4,8,16,32,64,128 etc.
                                valueValid = true;
                                string valueStr = dataItem.Value.ToString();
                                // The value is parsed with the current culture, so the decimal
                                // separator depends on the client locale. Rounding then turns, for
                                // example, 3.6 into 4.
                                double doubleValue = Double.Parse(valueStr, System.Globalization.NumberFormatInfo.CurrentInfo);
                                intValue = System.Convert.ToInt32(Math.Round(doubleValue));

                                // if this is a non value trigger indicator (isValueTriggerType == false)
                                // then we need to align the value to something that we can look up in our 
                                // state values. If it is not a value trigger indicator, then we expect the values
                                // to be bit masked.
                                if (false == m_IsValueTriggerType)
                                {
                                    // scripting has determined that this is a digital and not value trigger indicator
                                    // therefore, we should check to ensure that this is a valid value
                                    // to do this, we do an &'d operation to get the lest signficant bit
                                    if (dataItem.Value is int)
                                    {
                                        // if we are a masked integer
                                        // we'll do an & on the bitmask, and then check if the value that remains
                                        // is in our lookup table.
                                        intValue = ControlUtilities.LeastSignificantBit(intValue);
                                    }
                                    else
                                    {
                                        // Not valid, we expect an int
                                        valueValid = false;
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // Not valid, we expect int or bool
                                valueValid = false;
                            }
                        }
                    }
                }
            }

            // Set the new state if it is valid
            if (valueValid)
            {
                ChangeState(intValue);
            }
            else
            {
                // newval is not valid, this is not logged in XP
                SetErrorState();
            }
        }

        #endregion

        /// <summary>
        /// Get property to check if this list indicator needs a connection to the server or can work without one
        /// </summary>
        public bool IsRequireConnection
        {
            get { return true; }
        }

        /// <summary>
        /// These properties are registered with no metadata, so defaults are null for the brush and
        /// string and false for the booleans, and changes raise no callbacks.
        /// </summary>
        public static readonly DependencyProperty BackColorProperty = DependencyProperty.Register("BackColor", typeof(SolidColorBrush), typeof(ListIndicatorControl), null);
        public static readonly DependencyProperty BoldProperty = DependencyProperty.Register("Bold", typeof(bool), typeof(ListIndicatorControl), null);
        public static readonly DependencyProperty ItalicProperty = DependencyProperty.Register("Italic", typeof(bool), typeof(ListIndicatorControl), null);
        public static readonly DependencyProperty UnderlineProperty = DependencyProperty.Register("Underline", typeof(bool), typeof(ListIndicatorControl), null);
        public static readonly DependencyProperty StrikethroughProperty = DependencyProperty.Register("Strikethrough", typeof(bool), typeof(ListIndicatorControl), null);
        public static readonly DependencyProperty CaptionTruncateProperty = DependencyProperty.Register("CaptionTruncate", typeof(string), typeof(ListIndicatorControl), null);

        public override  SolidColorBrush BackColor
        {
            get { return (SolidColorBrush)GetValue(BackColorProperty); }
            set { SetValue(BackColorProperty, value); }
        }
        public override  bool Bold
        {
            get { return (bool)GetValue(BoldProperty); }
            set { SetValue(BoldProperty, value); }
        }
        public override  bool Italic
        {
            get { return (bool)GetValue(ItalicProperty); }
            set { SetValue(ItalicProperty, value); }
        }
        public override bool Underline
        {
            get { return (bool)GetValue(UnderlineProperty); }
            set { SetValue(UnderlineProperty, value); }
        }
        public override  bool Strikethrough
        {
            get { return (bool)GetValue(StrikethroughProperty); }
            set { SetValue(StrikethroughProperty, value); }
        }
        public override  string CaptionTruncate
        {
            get { return (string)GetValue(CaptionTruncateProperty); }
            set { SetValue(CaptionTruncateProperty, value); }
        }
    }
}
