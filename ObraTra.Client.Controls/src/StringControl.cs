using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using ObraTra.Client.API;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// Base for text displays that cut a live value to a window of DimensionsWidth by
    /// DimensionsHeight characters, starting at CharacterOffset.
    /// </summary>
    public abstract class StringControl : DisplayControl
    {
        /// <summary>
        /// Dependency property for Text alignment
        /// </summary>
        public static readonly DependencyProperty TextAlignmentProperty =
            DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(StringControl), null);


        /// <summary>
        /// Gets or sets the Dimensions Height value
        /// </summary>
        public int DimensionsHeight { get; set; }

        /// <summary>
        /// Gets or sets the Dimensions Width value
        /// </summary>
        public int DimensionsWidth { get; set; }

        /// <summary>
        /// Gets or sets the Character Offset value
        /// </summary>
        public int CharacterOffset { get; set; }
        /// <summary>
        /// Gets or sets Text Alignment Property
        /// </summary>
        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set { SetValue(TextAlignmentProperty, value); }
        }

        /// <summary>
        /// Called when Template is Applied
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The justification read by the base class is copied into TextAlignment only once the
            // template is applied.
            this.TextAlignment = base.m_justificationType;
        }

        /// <summary>
        /// Used for Width and Height simulation
        /// </summary>
        /// <param name="text">Text to be modified</param>
        protected void FormatText(ref string text)
        {
            //String Workaround
            if (!string.IsNullOrEmpty(text))
            {
                //Convert to string builder to manipulate insertion of carriage returns
                StringBuilder sb = new StringBuilder(text);

                //remove any \n that have been added by string formatting [String] somewhere in the service
                sb.Replace("\n", "");

                //This should consume the whole string including carriage returns that
                //are inserted. In this instance, inserting the carriage return just
                //forces a 'new line' which reseta the max allowable string count. What happens
                //is that a string meant to be on multiple lines, not meant to scroll, gets forced to
                //the limitation of the maximum string length in a particular dimension. Example, a string
                //meant to be longer than it's height will get forced to display vertically rather than horizontally
                //with carriage returns inserted to make the width == to the intended value.
                for (int j = 1; j <= DimensionsHeight; ++j)
                {
                    // Each break lands after j full rows plus the j-1 breaks already inserted;
                    // width 4 gives positions 4, 9, 14.
                    int breakIndex = j * DimensionsWidth + (j - 1);

                    // The loop stops once the text is too short for another break, so no trailing
                    // newline is added and at most DimensionsHeight breaks go in.
                    if (sb.Length > breakIndex)
                    {
                        sb.Insert(breakIndex, "\n");
                    }
                    else
                    {
                        break;
                    }
                }
                text = sb.ToString();
            }
        }

        /// <summary>
        /// Converts the value to the format the user desires to display. The Character Offset is also taken into account here
        /// </summary>
        protected override void ConvertToDisplayFormat()
        {
            string val = String.Empty;
            // if Display Value isn't null carry out the desired operation
            if (DisplayValue != null)
            {
                // An offset at or past the end, or empty text, yields an empty display rather than
                // an error; a valid value still hides the wireframe.
                if ((!string.IsNullOrEmpty(DisplayValue)) && (CharacterOffset < DisplayValue.Length))
                {
                    //Returns offset (character offset) value
                    int length = Math.Min(DimensionsWidth * DimensionsHeight, DisplayValue.Length - CharacterOffset);
                    // Take at most width*height characters from the offset; e.g. 3x2 at offset 2
                    // of "ABCDEFGHIJ" gives "CDEFGH".
                    val = DisplayValue.Substring(CharacterOffset, length);
                }
                else
                {
                    val = String.Empty;
                }

                // hide the wireframes
                DisableWireframe(WireframeSource.ObjectConnectionWireframe);

                // handle the dimensionsions - Sizing will be reformatted later when autosized
                FormatText(ref val);
                DisplayText = val;
            }
            else
            {
                // display the wireframes
                EnableWireframe(WireframeSource.ObjectConnectionWireframe);
            }
        }

        /// <summary>
        /// Handle the Tag value based on the data type 
        /// </summary>
        /// <param name="tagItem">Tag item to handle</param>
        protected void HandleTagItem(ObraTraDataItem tagItem)
        {
            if (tagItem.Value is bool)
            {
                DisplayValue = ((bool)tagItem.Value) ? "1" : "0";
            }
            else
            {

                // Value is known non-null here because OnValueChanged checks it before calling.
                DisplayValue = tagItem.Value.ToString();
            }
        }

        /// <summary>
        /// Method that gets called when a value has Changed
        /// </summary>
        /// <param name="dataItems">DataItems returned as a result of value change</param>
        public override void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            // Wallpaper mode ignores live data entirely, so the display keeps whatever it last
            // showed.
            if (WallPaper) return;

            ObraTraDataItem tagItem = CommonClientAPIUtilities.GetDataItemForProperty(dataItems, ConnectionName);

            // Bad quality, a missing item or a null value all become a null DisplayValue, which
            // shows the wireframe.
            if (tagItem != null && tagItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD && tagItem.Value != null)
            {
                // handle the result based on whether the tag item is of bool or string data type
                HandleTagItem(tagItem);
            }
            else
            {
                // Display Value is set to null so appropriate wireframes are displayed
                DisplayValue = null;
            }
        }
    }
}
