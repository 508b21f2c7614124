namespace ObraTra.Client.Toolkit.Utilities
{
    using System.Windows.Media;

    /// <summary>
    /// Builds a PathGeometry from path markup, e.g. "M 0,0 L 10,0 L 10,10 Z".
    /// </summary>
    public static class PathGeometryParser
    {
        public static PathGeometry Parse(string pathMarkup)
        {
            return PathGeometry.CreateFromGeometry(Geometry.Parse(pathMarkup));
        }
    }
}
