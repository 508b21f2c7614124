namespace ObraTra.Client.Trend
{
    using System;

    /// <summary>
    /// One name/value attribute. Value is stored as text and converted on demand by the accessors
    /// below.
    /// </summary>
    public class Property
    {
        /// <summary>
        /// Gets or sets the parent key
        /// </summary>
        public string Parent { get; set; }

        /// <summary>
        /// Gets or sets the ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the Unit
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets the DataType
        /// </summary>
        public string DataType { get; set; }

        /// <summary>
        /// Gets or sets a tag
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// Gets the value as a double
        /// </summary>
        public double DoubleValue
        {
            get
            {
                // The conversion uses the current culture. A null Value gives 0, and malformed
                // text throws FormatException.
                return Convert.ToDouble(Value);
            }
        }

        /// <summary>
        /// Gets the value as an int
        /// </summary>
        public int IntValue
        {
            get
            {
                // A null Value gives 0. Text that is not an integer throws, and so does text
                // outside the Int32 range.
                return Convert.ToInt32(Value);
            }
        }

        /// <summary>
        /// Gets the value as a DateTime
        /// </summary>
        public DateTime DateTimeValue
        {
            get
            {
                // A null Value gives DateTime.MinValue. The text is parsed with the current
                // culture.
                return Convert.ToDateTime(Value);
            }
        }
    }
}
