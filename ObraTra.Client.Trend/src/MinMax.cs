namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Provides a structure for holding the min and max values of the current series
    /// </summary>
    public struct MinMax
    {
        /// <summary>
        /// Plain holder for the bounds of a series. Both values default to 0.
        /// </summary>
        public double Min { get; set; }

        public double Max { get; set; }

        #region Object class overrides

        /// <summary>
        /// Checks for value equality
        /// </summary>
        /// <param name="obj">The other MinMax</param>
        /// <returns>True if equal</returns>
        public override bool Equals(object obj)
        {
            // This defers to the ValueType default, which compares the field values.
            return base.Equals(obj);
        }

        /// <summary>
        /// Obtains a hash code
        /// </summary>
        /// <returns>The calculated hash code</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
