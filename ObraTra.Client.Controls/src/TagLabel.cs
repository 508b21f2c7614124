/*
 * Shows a tag either as a contact state or as one named entry from the tag's property bag, handing
 * the chosen value to the StringDisplay base for assignment and formatting. OnValueChanged picks
 * the mode from Property: "contactValue" in any case maps a boolean tag value to the close or open
 * label read from the property bag, while any other name copies that property's value from the
 * first good update that has it and then ignores later updates. A null result clears the value and
 * shows the wireframe; anything else is assigned, formatted and clears the connection wireframe.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using ObraTra.Client.API;
using ObraTra.Client.Framework;
using System.Globalization;

namespace ObraTra.Client.Controls
{
        public class TagLabel : StringDisplay
        {
                /// <summary>
                /// Selects the mode: "contactValue" in any case, or else the property-bag name
                /// whose value is shown.
                /// </summary>
                public string Property { get; set; }

                /// <summary>
                /// Set once a matching property is found in a good-quality update; from then on
                /// non-contact updates return early, so the first value found stays shown.
                /// </summary>
                private bool m_HasBeenGood;
                /// <summary>
                /// Contact labels cached from the property bag; the bag is searched again only
                /// while either one is missing.
                /// </summary>
                private string m_OnLabel;
                private string m_OffLabel;

                public TagLabel()
                {
                        // NOP
                }

                /// <summary>
                /// Returns null for a missing or bad-quality item, the close label for true, the
                /// open label for false, and VpNullString when either label is absent or the value
                /// is null or not a bool.
                /// </summary>
                private string ContactValueLogic(ObraTraDataItem tagItem)
                {
                        string displayText = null;

                        if (null != tagItem && tagItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD)
                        {
                            displayText = CommonAttributeValues.VpNullString;

                            // Contact Value Logic (both labels required)
                            if (((null == m_OnLabel) || (null == m_OffLabel)) && (null != tagItem.PropertyBag))
                            {
                                // Scans every entry, so when a name repeats the last non-null
                                // value wins; names match ordinally ignoring case.
                                foreach (VPDataItemPropertyItem pItem in tagItem.PropertyBag)
                                {
                                    if (String.Compare(pItem.PropertyName, "Contact Close Label", StringComparison.OrdinalIgnoreCase) == 0 && null != pItem.Value)
                                    {
                                        m_OnLabel = pItem.Value.ToString();
                                    }
                                    else if (String.Compare(pItem.PropertyName, "Contact Open Label", StringComparison.OrdinalIgnoreCase) == 0 && null != pItem.Value)
                                    {
                                        m_OffLabel = pItem.Value.ToString();
                                    }
                                }
                            }

                            if (m_OnLabel != null && m_OffLabel != null && tagItem.Value != null)
                            {
                                // Only a real bool selects a label; e.g. an int 1 leaves
                                // VpNullString.
                                if (tagItem.Value is bool)
                                {
                                    if ((bool)tagItem.Value)
                                    {
                                        displayText = m_OnLabel;
                                    }
                                    else
                                    {
                                        displayText = m_OffLabel;
                                    }
                                }
                            }
                        }
                        return displayText;
                }

                public override void OnValueChanged(List<ObraTraDataItem> dataItems)
                {
                        // A wallpaper label ignores every update.
                        if (WallPaper) return;

                        ObraTraDataItem tagItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);

                        object displayValue = CommonAttributeValues.VpNullString;
                        
                        // Contact Value exists except that there are no labels.
                        if (0 == String.Compare("contactValue", Property, StringComparison.OrdinalIgnoreCase))
                        {
                            // In contact mode a missing or bad-quality item gives null here and
                            // lands in the wireframe branch below.
                            displayValue = ContactValueLogic(tagItem);
                        }
                        else // The property exists
                        {
                                // effectively the property is the Value property
                                if (m_HasBeenGood)
                                {
                                        // The value is frozen after the first match; later
                                        // updates, good or bad, change nothing.
                                        return;
                                }
                                // A missing, bad-quality or bag-less item leaves displayValue as
                                // VpNullString.
                                if (null != tagItem && tagItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD && null != tagItem.PropertyBag)
                                {
                                        foreach (VPDataItemPropertyItem basePropertyBagItem in tagItem.PropertyBag)
                                        {
                                                // Every entry is checked, so with duplicate names
                                                // the last matching one decides the value.
                                                if (FrameworkUtils.QuickStringEquals(basePropertyBagItem.PropertyName, Property, true))
                                                {
                                                        m_HasBeenGood = true;

                                                        if (basePropertyBagItem.Value is bool)
                                                        {
                                                                if ((bool)basePropertyBagItem.Value)
                                                                {
                                                                        displayValue = "1";
                                                                }
                                                                else
                                                                {
                                                                        displayValue = "0";
                                                                }
                                                        }
                                                        else if (basePropertyBagItem.Value is double)
                                                        {
                                                                // Numbers get five fixed decimals in invariant
                                                                // culture, e.g. 2.5 becomes "2.50000" and an int 3
                                                                // becomes "3.00000".
                                                                displayValue = ((double)basePropertyBagItem.Value).ToString("F5", CultureInfo.InvariantCulture);
                                                        }
                                                        else if (basePropertyBagItem.Value is int)
                                                        {
                                                                displayValue = ((int)basePropertyBagItem.Value).ToString("F5", CultureInfo.InvariantCulture);
                                                        }
                                                        else
                                                        {
                                                                // Other types pass through as objects; a null value
                                                                // becomes VpNullString.
                                                                displayValue = basePropertyBagItem.Value ?? CommonAttributeValues.VpNullString;
                                                        }
                                                }
                                        }
                                }
                        }
                        
                        if (null != displayValue)
                        {
                                AssignValue(displayValue);
                                ConvertToDisplayFormat();
                                DisableWireframe(WireframeSource.ObjectConnectionWireframe); // enable blinking
                        }
                        else
                        {
                                AssignValue(null);
                                EnableWireframe(WireframeSource.ObjectConnectionWireframe); // disable blinking
                        }
                }
        }
}
