/*
 * Names the point a rotation turns around: nine named positions from TopLeft to BottomRight, or
 * Offset.
 */
namespace ObraTra.Client.Framework
{
    using System.Windows;

    /// <summary>
    /// Center of Rotation Type enumeration
    /// </summary>
    public enum CenterOfRotationType
    {
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight,
        Offset,
    }
}
