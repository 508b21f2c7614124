/*
 * Docking choices: None, or one of the four edges.
 */
namespace ObraTra.Client.Framework
{
    public enum Docking
    {
        None,
        Left,
        Right,
        Top,
        Bottom,
    }
}
