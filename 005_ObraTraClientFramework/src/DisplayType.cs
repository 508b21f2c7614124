namespace ObraTra.Client.Framework
{
    /// <summary>
    /// How a new display is placed relative to existing ones.
    /// </summary>
    public enum DisplayType
    {
        Replace,
        Overlay,
        OnTop,
    }
}
