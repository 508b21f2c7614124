/*
 * Static helpers for the client, in four groups. Color strings ('#RRGGBB', '#AARRGGBB' or
 * lowercase names) convert to Color values. Strings can be compared by culture. The host,
 * directory path and 'area' query parameter are read from the hosting HTML page. Path shapes can
 * be copied and measured. ClonePath builds a transparent, non-hit-testable copy of a path named
 * with the '_shadow' suffix. GetVertex lists outline points of a path's geometry, and GetBounds
 * passes those points through the geometry's MatrixTransform to form a bounding rectangle.
 * ParseActions filters a command string split on ';' or newlines. The only shared state is a
 * static cache of unit-circle points, which GetVertex fills on first use and returns for every
 * ellipse.
 */
using System;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Collections.Generic;
using System.Text;

namespace ObraTra.Client.Framework
{
    using System.Globalization;
	using System.Linq;
	
    public static class FrameworkUtils
    {
        /// <summary>
        /// Public name suffixes and sizes. Within this class, ClonePath appends SHADOW_PATH_SUFFIX
        /// to the copied path's name.
        /// </summary>
        public const string BOUNDING_BOX_SUFFIX = "_bounding_box";
        public const string GREEN_BOX_SUFFIX = "_green_box";
        public const string SHADOW_PATH_SUFFIX = "_shadow";
        public const double BOUNDING_BOX_THICKNESS = 2.0;
        public const double BOUNDING_BOX_MARGIN = 3.0;
        public const double FOCUS_OFFSET = 4.0;
        public const double FOCUS_THICKNESS = 2.0;
        public readonly static Rect EMPTY_RECT = new Rect(0, 0, 0, 0);
        /// <summary>
        /// Lowercase name that ConvertColorFromString maps to a fully transparent color.
        /// </summary>
        public const string TransparentColor = "transparent";
        /// <summary>
        /// Starting extremes for GetBounds: minimums start at 99999 and maximums at -99999, so the
        /// first point replaces both.
        /// </summary>
        private static readonly double MAX_VALUE_FOR_POINT = 99999;
        /// <summary>
        /// Cache of 360 unit-circle points, one per whole degree, filled by the first GetVertex
        /// call on an ellipse. Every later ellipse call returns this same list instance, so all
        /// callers share it.
        /// </summary>
        private static List<Point> pointsForEllipse = new List<Point>();

        /// <summary>
        /// Parses '#RRGGBB' (alpha FF) or '#AARRGGBB'. A null, empty or non-'#' string gives
        /// Colors.Transparent. A '#' string too short for six digits, or one holding non-hex
        /// characters, throws. Example: '#80FF0000' is 9 characters long, so alpha 0x80 = 128 is
        /// read from index 1 and red starts at index 3, giving half-transparent red.
        /// </summary>
        public static Color ConvertColorFromRgb(string value)
        {
            var color = Colors.Transparent;

            if (!string.IsNullOrEmpty(value) && value.StartsWith("#", StringComparison.Ordinal))
            {
                try
                {
                    var AA = "FF";
                    var index = 1;

                    // Only a length of exactly 9 reads alpha first. Any other length, such as 7,
                    // takes the six digits right after '#'.
                    if (value.Length == 9)
                    {
                        AA = value.Substring(index, 2);
                        index += 2;
                    }

                    var red = value.Substring(index, 2);
                    // index += 2 is evaluated before Substring runs, so for a 7-character string
                    // red comes from index 1, green from 3 and blue from 5.
                    var green = value.Substring(index += 2, 2);
                    var blue = value.Substring(index += 2, 2);

                    var r = int.Parse(red, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    var g = int.Parse(green, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    var b = int.Parse(blue, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                    // Each part is two hex digits, so every parsed value lies in 0..255 and the
                    // byte casts below keep it whole.
                    var a = int.Parse(AA, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture);

                    color = Color.FromArgb((byte)a, (byte)r, (byte)g, (byte)b);
                }
                catch (Exception ex)
                {
                    // Substring and parse failures are wrapped so the message names the string
                    // that failed, with the original error as the inner exception.
                    throw new Exception(string.Format(CultureInfo.InvariantCulture, "Cannot parse color string {0}", value), ex);
                }
            }

            return color;
        }

        /// <summary>
        /// Resolves a color given either as '#' hex, passed straight to ConvertColorFromRgb, or as
        /// a name from the table below. Null or empty input gives Colors.Transparent.
        /// </summary>
        public static Color ConvertColorFromString(string value)
        {
            var color = Colors.Transparent;

            if (!string.IsNullOrEmpty(value))
            {
                if (value.StartsWith("#", StringComparison.Ordinal))
                {
                    return ConvertColorFromRgb(value);
                }

                string colorArgb;
                // The match is case-sensitive, so 'Red' is not found and falls to the default,
                // opaque black.
                switch (value)
                {
                    case "aliceblue": // #F0F8FF   
                        colorArgb = "#F0F8FF";
                        break;
                    case "antiquewhite": // #FAEBD7  
                        colorArgb = "#FAEBD7";
                        break;
                    case "aquamarine": // #7FFFD4  
                        colorArgb = "#7FFFD4";
                        break;
                    case "azure": // #F0FFFF  
                        colorArgb = "#F0FFFF";
                        break;
                    case "beige": // #F5F5DC  
                        colorArgb = "#F5F5DC";
                        break;
                    case "bisque": // #FFE4C4  
                        colorArgb = "#FFE4C4";
                        break;
                    case "black": // #000000  
                        colorArgb = "#000000";
                        break;
                    case "blanchedalmond": // #FFEBCD  
                        colorArgb = "#FFEBCD";
                        break;
                    case "blue": // #0000FF 
                        colorArgb = "#0000FF";
                        break;
                    case "blueviolet": // #8A2BE2  
                        colorArgb = "#8A2BE2";
                        break;
                    case "brown": // #A52A2A  
                        colorArgb = "#A52A2A";
                        break;
                    case "burlywood": // #DEB887
                        colorArgb = "#DEB887";
                        break;
                    case "cadetblue": // #5F9EA0  
                        colorArgb = "#5F9EA0";
                        break;
                    case "chartreuse": // #7FFF00  
                        colorArgb = "#7FFF00";
                        break;
                    case "chocolate": // #D2691E  
                        colorArgb = "#D2691E";
                        break;
                    case "coral": // #FF7F50  
                        colorArgb = "#FF7F50";
                        break;
                    case "cornflowerblue": // #6495ED  
                        colorArgb = "#6495ED";
                        break;
                    case "cornsilk": // #FFF8DC  
                        colorArgb = "#FFF8DC";
                        break;
                    case "crimson": // #DC143C  
                        colorArgb = "#DC143C";
                        break;
                    case "cyan": // #00FFFF  
                        colorArgb = "#00FFFF";
                        break;
                    case "darkblue": // #00008B  
                        colorArgb = "#00008B";
                        break;
                    case "darkcyan": // #008B8B  
                        colorArgb = "#008B8B";
                        break;
                    case "darkgoldenrod": // #B8860B  
                        colorArgb = "#B8860B";
                        break;
                    case "darkgray": // #A9A9A9  
                        colorArgb = "#A9A9A9";
                        break;
                    case "darkgreen": // #006400  
                        colorArgb = "#006400";
                        break;
                    case "darkkhaki": // #BDB76B    
                        colorArgb = "#BDB76B";
                        break;
                    case "darkmagenta": // #8B008B  
                        colorArgb = "#8B008B";
                        break;
                    case "darkolivegreen": // #556B2F  
                        colorArgb = "#556B2F";
                        break;
                    case "darkorange": // #FF8C00  
                        colorArgb = "#FF8C00";
                        break;
                    case "darkorchid": // #9932CC  
                        colorArgb = "#9932CC";
                        break;
                    case "darkred": // #8B0000  
                        colorArgb = "#8B0000";
                        break;
                    case "darksalmon": // #E9967A  
                        colorArgb = "#E9967A";
                        break;
                    case "darkseagreen": // #8FBC8F  
                        colorArgb = "#8FBC8F";
                        break;
                    case "darkslateblue": // #483D8B  
                        colorArgb = "#483D8B";
                        break;
                    case "darkslategray": // #2F4F4F  
                        colorArgb = "#2F4F4F";
                        break;
                    case "darkturquoise": // #00CED1  
                        colorArgb = "#00CED1";
                        break;
                    case "darkviolet": // #9400D3  
                        colorArgb = "#9400D3";
                        break;
                    case "deeppink": // #FF1493  
                        colorArgb = "#FF1493";
                        break;
                    case "deepskyblue": // #00BFFF  
                        colorArgb = "#00BFFF";
                        break;
                    case "dimgray": // #696969   
                        colorArgb = "#696969";
                        break;
                    case "dodgerblue": // #1E90FF  
                        colorArgb = "#1E90FF";
                        break;
                    case "firebrick": // #B22222  
                        colorArgb = "#B22222";
                        break;
                    case "floralwhite": // #FFFAF0  
                        colorArgb = "#FFFAF0";
                        break;
                    case "forestgreen": // #228B22  
                        colorArgb = "#228B22";
                        break;
                    case "gainsboro": // #DCDCDC  
                        colorArgb = "#DCDCDC";
                        break;
                    case "ghostwhite": // #F8F8FF 
                        colorArgb = "#F8F8FF";
                        break;
                    case "gold": // #FFD700  
                        colorArgb = "#FFD700";
                        break;
                    case "goldenrod": // #DAA520  
                        colorArgb = "#DAA520";
                        break;
                    case "gray": // #808080  
                        colorArgb = "#808080";
                        break;
                    case "green":// #008000  
                        colorArgb = "#008000";
                        break;
                    case "greenyellow": // #ADFF2F  
                        colorArgb = "#ADFF2F";
                        break;
                    case "honeydew": // #F0FFF0  
                        colorArgb = "#F0FFF0";
                        break;
                    case "hotpink": // #FF69B4  
                        colorArgb = "#FF69B4";
                        break;
                    case "indianred": // #CD5C5C  
                        colorArgb = "#CD5C5C";
                        break;
                    case "indigo": // #4B0082  
                        colorArgb = "#4B0082";
                        break;
                    case "ivory": // #FFFFF0  
                        colorArgb = "#FFFFF0";
                        break;
                    case "khaki": // #F0E68C  
                        colorArgb = "#F0E68C";
                        break;
                    case "lavender": // #E6E6FA  
                        colorArgb = "#E6E6FA";
                        break;
                    case "lavenderblush": // #FFF0F5 
                        colorArgb = "#FFF0F5";
                        break;
                    case "lawngreen": // #7CFC00 
                        colorArgb = "#7CFC00";
                        break;
                    case "lemonchiffon": // #FFFACD 
                        colorArgb = "#FFFACD";
                        break;
                    case "lightblue": // #ADD8E6 
                        colorArgb = "#ADD8E6";
                        break;
                    case "lightcoral": // #F08080 
                        colorArgb = "#F08080";
                        break;
                    case "lightcyan": // #E0FFFF 
                        colorArgb = "#E0FFFF";
                        break;
                    case "lightgoldenrodyellow": // #FAFAD2 
                        colorArgb = "#FAFAD2";
                        break;
                    case "lightgray": // #D3D3D3
                        colorArgb = "#D3D3D3";
                        break;
                    case "lightgreen": // #90EE90 
                        colorArgb = "#90EE90";
                        break;
                    case "lightpink": // #FFB6C1 
                        colorArgb = "#FFB6C1";
                        break;
                    case "lightsalmon": // #FFA07A 
                        colorArgb = "#FFA07A";
                        break;
                    case "lightseagreen": // #20B2AA 
                        colorArgb = "#20B2AA";
                        break;
                    case "lightskyblue": // #87CEFA 
                        colorArgb = "#87CEFA";
                        break;
                    case "lightslategray": // #778899 
                        colorArgb = "#778899";
                        break;
                    case "lightsteelblue": // #B0C4DE 
                        colorArgb = "#B0C4DE";
                        break;
                    case "lightyellow": // #FFFFE0 
                        colorArgb = "#FFFFE0";
                        break;
                    case "lime":// #00FF00 
                        colorArgb = "#00FF00";
                        break;
                    case "limegreen":// #32CD32  
                        colorArgb = "#32CD32";
                        break;
                    case "linen":// #FAF0E6 
                        colorArgb = "#FAF0E6";
                        break;
                    case "magenta":// #FF00FF  
                        colorArgb = "#FF00FF";
                        break;
                    case "maroon":// #800000  
                        colorArgb = "#800000";
                        break;
                    case "mediumaquamarine":// #66CDAA 
                        colorArgb = "#66CDAA";
                        break;
                    case "mediumblue":// #0000CD 
                        colorArgb = "#0000CD";
                        break;
                    case "mediumorchid":// #BA55D3   
                        colorArgb = "#BA55D3";
                        break;
                    case "mediumpurple":// #9370DB 
                        colorArgb = "#9370DB";
                        break;
                    case "mediumseagreen":// #3CB371  
                        colorArgb = "#3CB371";
                        break;
                    case "mediumslateblue":// #7B68EE 
                        colorArgb = "#7B68EE";
                        break;
                    case "mediumspringgreen":// #00FA9A  
                        colorArgb = "#00FA9A";
                        break;
                    case "mediumturquoise":// #48D1CC   
                        colorArgb = "#48D1CC";
                        break;
                    case "mediumvioletred":// #C71585   
                        colorArgb = "#C71585";
                        break;
                    case "midnightblue":// #191970   
                        colorArgb = "#191970";
                        break;
                    case "mintcream":// #F5FFFA 
                        colorArgb = "#F5FFFA";
                        break;
                    case "mistyrose":// #FFE4E1 
                        colorArgb = "#FFE4E1";
                        break;
                    case "moccasin":// #FFE4B5   
                        colorArgb = "#FFE4B5";
                        break;
                    case "navajowhite":// #FFDEAD 
                        colorArgb = "#FFDEAD";
                        break;
                    case "navy":// #000080    
                        colorArgb = "#000080";
                        break;
                    case "oldlace":// #FDF5E6  
                        colorArgb = "#FDF5E6";
                        break;
                    case "olive":// #808000    
                        colorArgb = "#808000";
                        break;
                    case "olivedrab":// #6B8E23   
                        colorArgb = "#6B8E23";
                        break;
                    case "orange":// #FFA500   
                        colorArgb = "#FFA500";
                        break;
                    case "orangered":// #FF4500   
                        colorArgb = "#FF4500";
                        break;
                    case "orchid":// #DA70D6  
                        colorArgb = "#DA70D6";
                        break;
                    case "palegoldenrod":// #EEE8AA   
                        colorArgb = "#EEE8AA";
                        break;
                    case "palegreen":// #98FB98  
                        colorArgb = "#98FB98";
                        break;
                    case "paleturquoise":// #AFEEEE  
                        colorArgb = "#AFEEEE";
                        break;
                    case "palevioletred":// #DB7093  
                        colorArgb = "#DB7093";
                        break;
                    case "papayawhip":// #FFEFD5  
                        colorArgb = "#FFEFD5";
                        break;
                    case "peachpuff":// #FFDAB9   
                        colorArgb = "#FFDAB9";
                        break;
                    case "peru":// #CD853F   
                        colorArgb = "#CD853F";
                        break;
                    case "pink":// #FFC0CB 
                        colorArgb = "#FFC0CB";
                        break;
                    case "plum":// #DDA0DD  
                        colorArgb = "#DDA0DD";
                        break;
                    case "powderblue":// #B0E0E6   
                        colorArgb = "#B0E0E6";
                        break;
                    case "purple":// #800080  
                        colorArgb = "#800080";
                        break;
                    case "red": // #FF0000   
                        colorArgb = "#FF0000";
                        break;
                    case "rosybrown":// #BC8F8F   
                        colorArgb = "#BC8F8F";
                        break;
                    case "royalblue":// #4169E1  
                        colorArgb = "#4169E1";
                        break;
                    case "saddlebrown":// #8B4513    
                        colorArgb = "#8B4513";
                        break;
                    case "salmon":// #FA8072  
                        colorArgb = "#FA8072";
                        break;
                    case "sandybrown":// #F4A460   
                        colorArgb = "#F4A460";
                        break;
                    case "seagreen":// #2E8B57   
                        colorArgb = "#2E8B57";
                        break;
                    case "seashell":// #FFF5EE  
                        colorArgb = "#FFF5EE";
                        break;
                    case "sienna":// #A0522D   
                        colorArgb = "#A0522D";
                        break;
                    case "silver":// #C0C0C0  
                        colorArgb = "#C0C0C0";
                        break;
                    case "skyblue":// #87CEEB  
                        colorArgb = "#87CEEB";
                        break;
                    case "slateblue":// #6A5ACD  
                        colorArgb = "#6A5ACD";
                        break;
                    case "slategray":// #708090   
                        colorArgb = "#708090";
                        break;
                    case "snow":// #FFFAFA 
                        colorArgb = "#FFFAFA";
                        break;
                    case "springgreen":// #00FF7F  
                        colorArgb = "#00FF7F";
                        break;
                    case "steelblue":// #4682B4   
                        colorArgb = "#4682B4";
                        break;
                    case "tan":// #D2B48C 
                        colorArgb = "#D2B48C";
                        break;
                    case "teal":// #008080  
                        colorArgb = "#008080";
                        break;
                    case "thistle":// #D8BFD8  
                        colorArgb = "#D8BFD8";
                        break;
                    case "tomato":// #FF6347   
                        colorArgb = "#FF6347";
                        break;
                    case "turquoise":// #40E0D0   
                        colorArgb = "#40E0D0";
                        break;
                    case "violet":// #EE82EE  
                        colorArgb = "#EE82EE";
                        break;
                    case "wheat":// #F5DEB3  
                        colorArgb = "#F5DEB3";
                        break;
                    case "white":// #FFFFFF 
                        colorArgb = "#FFFFFF";
                        break;
                    case "whitesmoke":// #F5F5F5   
                        colorArgb = "#F5F5F5";
                        break;
                    case "yellow":// #FFFF00   
                        colorArgb = "#FFFF00";
                        break;
                    case "yellowgreen":// #9ACD32 
                        colorArgb = "#9ACD32";
                        break;
                    // 'transparent' maps to no hex string, so ConvertColorFromRgb skips parsing
                    // and returns its Colors.Transparent default.
                    case TransparentColor:
                        colorArgb = string.Empty;
                        break;
                    // Any unknown name gives opaque black rather than an error.
                    default:
                        colorArgb = "#000000";
                        break;
                }

                return ConvertColorFromRgb(colorArgb);
            }

            return color;
        }

        /// <summary>
        /// Compares by the current thread's culture rather than by ordinal rules, so the result can
        /// vary with the user's culture. string.Compare treats two nulls as equal.
        /// </summary>
        public static bool QuickStringEquals(string strA, string strB, bool ignoreCase)
        {
            var op = CompareOptions.None;
            if (ignoreCase)
            {
                op = CompareOptions.IgnoreCase;
            }

            return string.Compare(strA, strB, System.Threading.Thread.CurrentThread.CurrentCulture, op) == 0;
        }

        /// <summary>
        /// Scheme, host and port of the hosting HTML page's address, without path or query.
        /// </summary>
        public static string GetHost()
        {
            return HtmlPage.Document.DocumentUri.GetComponents(UriComponents.Scheme | UriComponents.Host | UriComponents.Port, UriFormat.Unescaped);
        }

        /// <summary>
        /// Rebuilds the page path without its last segment, following each kept segment with '/'.
        /// Example: a path of 'app/sub/Page.aspx' splits into three parts and gives 'app/sub/'. A
        /// path ending in '/' has an empty last part, so every real segment is kept.
        /// </summary>
        public static string GetVirtualDirectory()
        {
            var fullVirtualDir = HtmlPage.Document.DocumentUri.GetComponents(UriComponents.Path, UriFormat.Unescaped).Split('/');
            var virtualDir = new StringBuilder();
            // Length - 1 leaves out the final part of the split.
            for (var i = 0; i < fullVirtualDir.Length - 1; i++)
            {
                virtualDir.Append(fullVirtualDir[i]);
                virtualDir.Append("/");
            }

            return virtualDir.ToString();
        }

        /// <summary>
        /// Returns the value of the first query-string key equal to 'area' in any case, or an empty
        /// string when no such key exists.
        /// </summary>
        public static string GetArea()
        {
            foreach (var kvp in HtmlPage.Document.QueryString)
            {
                /* Note: the area key is VP area name, and different from device place/position area name.
                 */ 

                if (kvp.Key.Equals("area", StringComparison.OrdinalIgnoreCase))
                {
                    return kvp.Value.ToString();
                }
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Builds a copy of a path for use as a shadow. Geometry, MatrixTransform, solid stroke
        /// color, stroke thickness and line join are copied into new objects, while the fill is
        /// always transparent. A null path is returned as null.
        /// </summary>
        public static Path ClonePath(Path path)
        {
            if (path != null)
            {
                var result = new Path();

                // Geometry types are tried in turn, rectangle, then ellipse, then PathGeometry,
                // and only the first that matches is copied.
                var rect = path.Data as RectangleGeometry;
                if (rect != null)
                {
                    var geo = new RectangleGeometry();
                    geo.Rect = rect.Rect;
                    result.Data = geo;
                }
                else
                {
                    var ellipse = path.Data as EllipseGeometry;
                    if (ellipse != null)
                    {
                        var geo = new EllipseGeometry();
                        geo.Center = ellipse.Center;
                        geo.RadiusX = ellipse.RadiusX;
                        geo.RadiusY = ellipse.RadiusY;
                        result.Data = geo;
                    }
                    else
                    {
                        var p = path.Data as PathGeometry;
                        if (p != null)
                        {
                            var geo = new PathGeometry();
                            var fc = new PathFigureCollection();
                            foreach (var pf in p.Figures)
                            {
                                // New figure and segment objects are created, so changing the
                                // copy's geometry leaves the source path unchanged.
                                PathFigure f = new PathFigure();
                                f.IsClosed = pf.IsClosed;
                                f.StartPoint = pf.StartPoint;
                                f.IsFilled = pf.IsFilled;
                                f.Segments = new PathSegmentCollection();
                                foreach (var item in pf.Segments)
                                {
                                    var line = item as LineSegment;
                                    if (line != null)
                                    {
                                        var l = new LineSegment() { Point = line.Point };
                                        f.Segments.Add(l);
                                    }
                                    else
                                    {
                                        var arc = item as ArcSegment;
                                        if (arc != null)
                                        {
                                            var a = new ArcSegment()
                                                        {
                                                            IsLargeArc = arc.IsLargeArc,
                                                            Point = arc.Point,
                                                            RotationAngle = arc.RotationAngle,
                                                            Size = arc.Size,
                                                            SweepDirection = arc.SweepDirection
                                                        };
                                            f.Segments.Add(a);
                                        }
                                        else
                                        {
                                            var poly = item as PolyLineSegment;
                                            if (poly != null)
                                            {
                                                // Points are copied one by one into a fresh
                                                // PointCollection instead of sharing the source
                                                // collection.
                                                var pol = new PolyLineSegment() { Points = new PointCollection() };
                                                for (int i = 0; i < poly.Points.Count; i++)
                                                {
                                                    pol.Points.Add(poly.Points[i]);
                                                }

                                                f.Segments.Add(pol);
                                            }
                                        }
                                    }
                                }

                                fc.Add(f);
                            }

                            geo.Figures = fc;
                            result.Data = geo;
                        }
                    }
                }

                // Only a MatrixTransform is carried over. Matrix is a struct, so the copy holds
                // its own value.
                var transform = path.Data.Transform as MatrixTransform;
                if (transform != null)
                {
                    Matrix ma = transform.Matrix;
                    var matrix = new MatrixTransform();
                    matrix.Matrix = ma;
                    result.Data.Transform = matrix;
                }

                // A stroke that is not a SolidColorBrush leaves the copy without a stroke.
                var brush = path.Stroke as SolidColorBrush;
                if (brush != null)
                {
                    result.Stroke = new SolidColorBrush(brush.Color);
                }

                result.Fill = new SolidColorBrush(Colors.Transparent);
                result.StrokeThickness = path.StrokeThickness;
                result.StrokeLineJoin = path.StrokeLineJoin;
                // Not hit-testable, so pointer input passes through the copy to elements beneath
                // it.
                result.IsHitTestVisible = false;
                result.SetValue(FrameworkElement.NameProperty, path.Name + SHADOW_PATH_SUFFIX);
                return result;
            }

            return path;
        }

        /// <summary>
        /// Returns the axis-aligned bounds of the path's outline points after its geometry's
        /// MatrixTransform. Example: a RectangleGeometry from (0,0) to (20,10) with a matrix
        /// scaling by 2 gives bounds (0,0)-(40,20). With no vertices, such as an empty
        /// PathGeometry, the geometry's own Bounds are returned.
        /// </summary>
        public static Rect GetBounds(Path path)
        {
            var points = GetVertex(path);
            if (points.Count == 0)
            {
                return path.Data.Bounds;
            }

            var minX = MAX_VALUE_FOR_POINT;
            var minY = MAX_VALUE_FOR_POINT;
            var maxX = -MAX_VALUE_FOR_POINT;
            var maxY = -MAX_VALUE_FOR_POINT;

            // A transform of any other kind is treated as identity here.
            var m = Matrix.Identity;
            var matrix = path.Data.Transform as MatrixTransform;

            if (matrix != null)
            {
                m = matrix.Matrix;
            }

            // The identity branch skips Matrix.Transform for each point; both branches give the
            // same bounds for an identity matrix.
            if (m.IsIdentity)
            {
                foreach (var p in points)
                {
                    minX = Math.Min(minX, p.X);
                    minY = Math.Min(minY, p.Y);
                    maxX = Math.Max(maxX, p.X);
                    maxY = Math.Max(maxY, p.Y);
                }
            }
            else
            {
                foreach (var p in points)
                {
                    var transformedPoint = m.Transform(p);

                    minX = Math.Min(minX, transformedPoint.X);
                    minY = Math.Min(minY, transformedPoint.Y);
                    maxX = Math.Max(maxX, transformedPoint.X);
                    maxY = Math.Max(maxY, transformedPoint.Y);
                }
            }

            // Built from two corner points, so width and height are max minus min.
            return new Rect(new Point(minX, minY), new Point(maxX, maxY));
        }

        /// <summary>
        /// Lists outline points of the path's geometry in its own coordinates, before any
        /// transform. A rectangle gives its four corners and an ellipse gives the cached
        /// unit-circle points. A PathGeometry gives each figure's start point, followed by either
        /// an arc's points or the end points of its line segments.
        /// </summary>
        public static List<Point> GetVertex(Path path)
        {
            var geoData = path.Data;
            var vertices = new List<Point>();
            var rectangleGeometry = geoData as RectangleGeometry;
            if (rectangleGeometry != null)
            {
                // Corner order is top-left, bottom-left, top-right, bottom-right; GetBounds does
                // not depend on it.
                vertices.Add(new Point(rectangleGeometry.Rect.Left, rectangleGeometry.Rect.Top));
                vertices.Add(new Point(rectangleGeometry.Rect.Left, rectangleGeometry.Rect.Bottom));
                vertices.Add(new Point(rectangleGeometry.Rect.Right, rectangleGeometry.Rect.Top));
                vertices.Add(new Point(rectangleGeometry.Rect.Right, rectangleGeometry.Rect.Bottom));
            }
            else if (geoData is EllipseGeometry)
            {
                // Computed once; every later ellipse returns the same cached list.
                if (pointsForEllipse.Count == 0)
                {
                    for (int i = 0; i < 360; i++)
                    {
                        // get coordinate for each degree from 0 to 360 and store them
                        Point p = new Point(Math.Cos((i * Math.PI) / 180), Math.Sin((i * Math.PI) / 180));
                        pointsForEllipse.Add(p);
                    }                  
                }

                // The ellipse's own Center and radii are not read, so these points lie on the unit
                // circle. GetBounds changes them only through the geometry's MatrixTransform.
                vertices = pointsForEllipse;
            }
            else
            {
                // Every figure adds its start point; what follows depends on whether its first
                // segment is an arc.
                PathGeometry pathGeometry = path.Data as PathGeometry;
                foreach (var pathFigure in pathGeometry.Figures)
                {
                    vertices.Add(pathFigure.StartPoint);

                    if (pathFigure.Segments != null && pathFigure.Segments.Count > 0)
                    {
                        // Only the first segment is checked for an arc. When it is one, the figure
                        // is treated as an arc on the unit circle around the origin, and its other
                        // segments add nothing apart from the origin point below.
                        ArcSegment arc = pathFigure.Segments[0] as ArcSegment;
                        if (arc != null)
                        {
                            // Angles are whole degrees from Acos of X, in 0..180, rounded by
                            // Convert.ToInt16. X must lie within -1..1, because outside that range
                            // Acos returns NaN and the conversion throws.
                            short angle_for_start = Convert.ToInt16(Math.Acos(pathFigure.StartPoint.X) * 180 / Math.PI);
                            short angle_for_end = 0;

                            angle_for_end = Convert.ToInt16(Math.Acos(arc.Point.X) * 180 / Math.PI);

                            vertices.Add(arc.Point);

                            // Acos cannot tell the upper half from the lower, so a negative Y
                            // mirrors the angle to 360 minus it. Example: the point at 350° has X
                            // ≈ 0.985, Acos gives 10, and Y < 0 turns it into 350.
                            if (pathFigure.StartPoint.Y < 0)
                            {
                                angle_for_start = (short)(360 - angle_for_start);
                            }

                            if (arc.Point.Y < 0)
                            {
                                angle_for_end = (short)(360 - angle_for_end);
                            }

                            // A large arc must span more than 180 degrees and a small one at most
                            // 180. When the raw difference says otherwise, 360 is added to the
                            // smaller angle. Example: a small arc from 350 to 10 has a difference
                            // of 340, so the end becomes 370 and the span is 350..370.
                            if (arc.IsLargeArc)
                            {
                                if (Math.Abs(angle_for_end - angle_for_start) < 180)
                                {
                                    if (angle_for_start < angle_for_end)
                                    {
                                        angle_for_start += 360;
                                    }
                                    else
                                    {
                                        angle_for_end += 360;
                                    }
                                }
                            }
                            else
                            {
                                if (Math.Abs(angle_for_end - angle_for_start) > 180)
                                {
                                    if (angle_for_start < angle_for_end)
                                    {
                                        angle_for_start += 360;
                                    }
                                    else
                                    {
                                        angle_for_end += 360;
                                    }
                                }
                            }

                            // make sure angle_for_start is not greater than angle_for_end
                            if (angle_for_start > angle_for_end)
                            {
                                short temp1 = angle_for_start;
                                angle_for_start = angle_for_end;
                                angle_for_end = temp1;
                            }

                            // Both ends are included, and angles above 360 give the same points as
                            // their value minus 360. Example: a span of 0 to 90 adds 91 points.
                            for (int i = angle_for_start; i <= angle_for_end; i++)
                            {
                                // get coordinate for each degree from (angle_for_start) to (angle_for_end) and store them
                                Point p = new Point(Math.Cos((i * Math.PI) / 180), Math.Sin((i * Math.PI) / 180));
                                vertices.Add(p);
                            }

                            // A figure with exactly two segments also adds the origin, the
                            // circle's center.
                            if (pathFigure.Segments.Count == 2)
                            {
                                vertices.Add(new Point(0, 0));
                            }
                        }
                        else
                        {
                            // Without a leading arc, each LineSegment adds its end point; other
                            // segment kinds add nothing.
                            foreach (var pathSegment in pathFigure.Segments)
                            {
                                var lineSegment = pathSegment as LineSegment;
                                if (lineSegment != null)
                                {
                                    vertices.Add(lineSegment.Point);
                                }
                            }
                        }
                    }
                }
            }

            return vertices;
        }

        /// <summary>
        /// Splits action on ';' and newlines, drops empty entries and trims each command. A command
        /// is kept when VPCommmand classifies it as Macro, or when it starts with 'display' or
        /// 'abort' in any case, and is appended to revisedAction followed by ';'. revisedAction is
        /// appended to, not cleared, so the caller's starting text stays in front. Example:
        /// 'Display A;\n  set x' adds 'Display A;' when 'set x' is not a Macro.
        /// </summary>
        public static void ParseActions(string action, ref string revisedAction)
        {
            var commands = action.Split(new[] { ';', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var comm in commands)
            {
                var commandText = comm.Trim();

                // The command is built with a null second argument, and only its CommandType is
                // read here.
                var cmd = new VPCommmand(commandText, null);
                if (cmd.CommandType == VPCommandType.Macro || commandText.StartsWith("display", StringComparison.OrdinalIgnoreCase) || commandText.StartsWith("abort", StringComparison.OrdinalIgnoreCase))
                {
                    revisedAction += commandText + ";";
                }
            }
        }
    }
}
