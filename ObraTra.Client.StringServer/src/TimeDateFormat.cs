namespace ObraTra.Client.StringServer
{
    /// <summary>
    /// Time-date layouts for tokens. The comments give the strings-file codes parsed by
    /// TimeDateFormatter.
    /// </summary>
    internal enum TimeDateFormat
    {
        ShortDate,              // SD
        LongDate,               // LD
        ShortDateAndTime,       // SDT
        LongDateAndTime,        // LDT
        Time,                   // T
        TimeAndShortDate,       // TSD
        TimeAndLongDate,        // TLD
    }
}
