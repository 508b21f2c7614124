namespace ObraTra.Client.Framework
{
    /// <summary>
    /// How a new display is placed relative to existing ones: the values are the server's display
    /// type codes (0 in the container, 1 and 2 as a popup).
    /// </summary>
    public enum DisplayType
    {
        InContainer = 0,
        PopupRelativeToPointingDevice = 1,
        PopupRelativeToScreen = 2,
    }
}
