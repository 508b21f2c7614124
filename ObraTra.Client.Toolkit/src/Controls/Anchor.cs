namespace ObraTra.Client.Toolkit.Controls
{
    /// <summary>
    /// Specifies which corner should be placed at the origin.
    /// </summary>
    public enum Anchor
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        /// <summary>
        /// Center is the one value that names no corner.
        /// </summary>
        Center
    }
}
