/*
 * Checks how a control picks its data item from an update (CommonClientAPIUtilities) and turns
 * that item's value into a number or a state (ObraTraDataItem). Item builds an item of tag {Tank1}
 * with the given value, quality and property, by default the value property.
 */
using System;
using System.Collections.Generic;
using ObraTra.Client.API;
using Xunit;

namespace ObraTra.Client.API.Tests
{
    public class TagValueTests
    {
        private static ObraTraDataItem Item(object value, int quality, string property = CommonClientAPIUtilities.VALUE_PROPERTY_NAME)
        {
            return new ObraTraDataItem { ItemName = "{Tank1}", PropertyName = property, Value = value, Quality = quality };
        }

        // As the animations and controls take their update: the one default item, or the item of a
        // named property, then its value as a number or a state.
        [Fact]
        public void ControlsPickTheirDataItemAndReadItsValue()
        {
            ObraTraDataItem level = CommonClientAPIUtilities.GetDataItemForDefaultProperty(new List<ObraTraDataItem> { Item(12.5, 192) });
            Assert.True(ObraTraDataItem.ParseTagValue(level, out double value));
            Assert.Equal(12.5, value);

            List<ObraTraDataItem> items = new List<ObraTraDataItem> { Item(1, 192, "Value"), Item("True", 192, "Handshake"), Item(0, 192, "HANDSHAKE") };
            // The lookup ignores case and gives the first match: "handshake" matches both
            // "Handshake" and "HANDSHAKE", and the very object at index 1 comes back.
            ObraTraDataItem handshake = CommonClientAPIUtilities.GetDataItemForProperty(items, "handshake");
            Assert.Same(items[1], handshake);
            Assert.True(ObraTraDataItem.ParseBoolTagValue(handshake, out bool state));
            Assert.True(state);

            Assert.Null(CommonClientAPIUtilities.GetDataItemForProperty(items, "Missing"));
            Assert.Null(CommonClientAPIUtilities.GetDataItemForDefaultProperty(new List<ObraTraDataItem>()));
            // An empty list gives null, but this list of three items throws, even though one of
            // them is under "Value".
            Assert.Throws<ArgumentException>(() => CommonClientAPIUtilities.GetDataItemForDefaultProperty(items));
        }

        [Theory]
        [InlineData(7, 192, true, 7.0)]
        [InlineData("abc", 192, false, 0.0)]
        [InlineData(null, 192, false, 0.0)]
        [InlineData(12.5, 0, false, 0.0)]
        public void ParseTagValueTakesGoodQualityNumbersOnly(object raw, int quality, bool parsed, double expected)
        {
            // Quality 192 counts as good here and 0 as bad; a refused value comes back as false
            // with an out value of 0, even for a bad-quality 12.5.
            Assert.Equal(parsed, ObraTraDataItem.ParseTagValue(Item(raw, quality), out double value));
            Assert.Equal(expected, value);
        }

        [Theory]
        [InlineData("False", 192, true, false)]
        [InlineData("0", 192, true, false)]
        [InlineData(true, 0, false, false)]
        [InlineData(null, 192, false, false)]
        public void ParseBoolTagValueReadsStatesAndNumbersOfGoodQuality(object raw, int quality, bool parsed, bool expected)
        {
            // A numeric string such as "0" reads as false, and true at quality 0 is refused.
            Assert.Equal(parsed, ObraTraDataItem.ParseBoolTagValue(Item(raw, quality), out bool value));
            Assert.Equal(expected, value);
        }
    }
}
