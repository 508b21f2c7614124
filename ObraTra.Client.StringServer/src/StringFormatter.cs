namespace ObraTra.Client.StringServer
{
    /// <summary>
    /// Fits a text into a string embedded variable field of a fixed number of characters.
    /// </summary>
    internal static class StringFormatter
    {
        private const char ERROR_CHARACTER_TO_DISPLAY = '*';

        /// <summary>
        /// A shorter text is padded with spaces on the right. A longer text becomes a field of
        /// stars when bShowStarCharacterIfStringIsLongerThanFieldWidth is set; otherwise its
        /// right-most or left-most characters are kept. For example "Temperature" in 6 characters
        /// gives "******", "rature" or "Temper".
        /// </summary>
        public static string Format(string strValue, int nFixedNumberOfCharacters, bool bRightMostCharactersInStringAreDisplayed, bool bShowStarCharacterIfStringIsLongerThanFieldWidth)
        {
            if (strValue.Length <= nFixedNumberOfCharacters)
            {
                return strValue.PadRight(nFixedNumberOfCharacters);
            }

            if (bShowStarCharacterIfStringIsLongerThanFieldWidth)
            {
                return new string(ERROR_CHARACTER_TO_DISPLAY, nFixedNumberOfCharacters);
            }

            if (bRightMostCharactersInStringAreDisplayed)
            {
                return strValue.Substring(strValue.Length - nFixedNumberOfCharacters);
            }

            return strValue.Substring(0, nFixedNumberOfCharacters);
        }
    }
}
