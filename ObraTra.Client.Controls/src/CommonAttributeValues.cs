namespace ObraTra.Client.Controls
{
    /// <summary>
    /// Texts the string controls show in place of a value.
    /// </summary>
    internal static class CommonAttributeValues
    {
        /// <summary>
        /// What TagLabel shows for good data that holds no label or property value.
        /// </summary>
        public const string VpNullString = "";

        /// <summary>
        /// The character StringDisplayME measures and repeats to blank its field on bad data: a
        /// no-break space, which keeps its width where a trailing space is measured as nothing.
        /// </summary>
        public const string FontWidthChar = "\u00A0";
    }
}
