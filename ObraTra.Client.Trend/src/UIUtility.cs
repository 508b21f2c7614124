using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ObraTra.Client.Trend
{
    /// <summary>
    /// Utility functions for the UI
    /// </summary>
    internal class UIUtility
    {
        /// <summary>
        /// The private constructor blocks instantiation, so every member is reached through the
        /// class name.
        /// </summary>
        private UIUtility()
        {
        }

        /// <summary>
        /// Method to return a DoubleCollection value for the LineType.
        /// </summary>
        /// <param name="lineStyle">Style of the Line</param>
        /// <returns>Dash array</returns>
        public static DoubleCollection DashArray(LineStyle lineStyle)
        {
            return DashArray(lineStyle, null);
        }

        /// <summary>
        /// Method to convert a DateTime to Time based on TimeFormat
        /// </summary>
        public static string TimeToText(DateTime dt)
        {
            // The single-argument form always gives 24-hour HH:mm:ss with no milliseconds, for
            // example 14:05:09.
            return TimeToText(dt, TimeFormat.Default, false, null);
        }

        /// <summary>
        /// Method to convert a DateTime to Time based on TimeFormat
        /// </summary>
        public static string TimeToText(DateTime dt, TimeFormat timeFormat, bool displayMilliseconds, string customTimeFormat)
        {
            switch (timeFormat)
            {
                case TimeFormat.Default:
                    // Default and TwentyFourHour yield the same text. Milliseconds follow a colon
                    // rather than a dot, so 14:05:09 plus 250 ms reads 14:05:09:250.
                    return dt.ToString(displayMilliseconds ? "HH:mm:ss:fff" : "HH:mm:ss", CultureInfo.InvariantCulture);
                case TimeFormat.TwelveHourAMPM:
                    return dt.ToString(displayMilliseconds ? "hh:mm:ss:fff tt" : "hh:mm:ss tt", CultureInfo.InvariantCulture);
                case TimeFormat.TwentyFourHour:
                    return dt.ToString(displayMilliseconds ? "HH:mm:ss:fff" : "HH:mm:ss", CultureInfo.InvariantCulture);
                case TimeFormat.Custom:
                    // Only this branch reads customTimeFormat, and its pattern is applied just as
                    // it is given.
                    return dt.ToString(customTimeFormat, CultureInfo.InvariantCulture);
                default:
                    // This branch is reached only by a TimeFormat value that has no case above,
                    // and it uses 12-hour digits without an AM/PM marker.
                    return dt.ToString("hh:mm:ss" + (displayMilliseconds ? ":fff" : ""), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Calculate width of a given text as it appears on a given font size and font family
        /// </summary>
        public static double CalcWidth(string text, Panel root, double fontSize, FontFamily fontFamily)
        {
            // Without a panel to host the measuring block, the result stays 0.
            double toReturn = 0;

            //Must not be null
            if (root != null)
            {
                TextBlock temp = new TextBlock();
                temp.FontSize = fontSize;
                temp.FontFamily = fontFamily;
                temp.Text = text;

                // The TextBlock must sit in the visual tree before UpdateLayout, or ActualWidth
                // remains 0 and is not measured.
                root.Children.Add(temp);
                temp.UpdateLayout();
                toReturn = temp.ActualWidth;
                // The temporary block is removed right after measuring so the panel's children end
                // up as they were.
                root.Children.Remove(temp);
            }
            return toReturn;
        }

        /// <summary>
        /// Calculate height of a given text as it appears on a given font size and font family
        /// </summary>
        public static double CalcHeight(string text, Panel root, double fontSize, FontFamily fontFamily)
        {
            double toReturn = 0;

            //Must not be null
            if (root != null)
            {
                TextBlock temp = new TextBlock();
                temp.FontSize = fontSize;
                temp.FontFamily = fontFamily;
                temp.Text = text;

                root.Children.Add(temp);
                temp.UpdateLayout();
                toReturn = temp.ActualHeight;
                root.Children.Remove(temp);
            }
            return toReturn;
        }

        /// <summary>
        /// Calculate width and height of a given text as it appears on a given font size and font family
        /// </summary>
        public static Size CalcSize(string text, Panel root, double fontSize, FontFamily fontFamily)
        {
            // With a null root, this returns a Size of 0 by 0.
            Size toReturn = new Size();

            //Must not be null
            if (root != null)
            {
                TextBlock temp = new TextBlock();
                temp.FontSize = fontSize;
                temp.FontFamily = fontFamily;
                temp.Text = text;

                root.Children.Add(temp);
                temp.UpdateLayout();
                toReturn.Width = temp.ActualWidth;
                toReturn.Height = temp.ActualHeight;
                root.Children.Remove(temp);
            }

            return toReturn;
        }


        /// <summary>
        /// Method to return a DoubleCollection value for the LineType.
        /// </summary>
        /// <param name="lineStyle">Style of the Line</param>
        /// <param name="customValues">Use custom values supplied by the user</param>
        /// <returns>Dash array</returns>
        public static DoubleCollection DashArray(LineStyle lineStyle, double[] customValues)
        {
            DoubleCollection dc = new DoubleCollection();

            // The entries alternate between dash and gap, measured in stroke thicknesses, and the
            // pattern repeats along the line. For example, 5,2 draws 5 units on and then 2 off.
            switch (lineStyle)
            {
                case LineStyle.Dashed:
                    dc.Add(5);
                    dc.Add(2);
                    break;

                case LineStyle.Dash_x_x_x:
                    dc.Add(4);
                    dc.Add(2);
                    break;

                case LineStyle.Dash_xx_xx:
                    dc.Add(8);
                    dc.Add(2);
                    break;

                case LineStyle.Dash_xxx_x_x:
                    dc.Add(6);
                    dc.Add(2);
                    // With a count of 1 and no trailing space, AddDots adds a single 1, so the
                    // following dc.Add(2) becomes the gap after the dot.
                    AddDots(dc, 1, false);
                    dc.Add(2);
                    AddDots(dc, 1, false);
                    dc.Add(2);
                    break;

                case LineStyle.Dash_xxx__xxx:
                    dc.Add(6);
                    dc.Add(3);
                    dc.Add(6);
                    dc.Add(3);
                    break;

                case LineStyle.Dash_xxx_x_x_xxx_x_x:
                    dc.Add(6);
                    dc.Add(3);
                    AddDots(dc, 1, false);
                    dc.Add(3);
                    AddDots(dc, 1, false);
                    dc.Add(3);
                    break;

                case LineStyle.Dash_xxx_x_xxx_x:
                    dc.Add(6);
                    dc.Add(3);
                    AddDots(dc, 1, false);
                    dc.Add(3);
                    break;

                case LineStyle.Dots_x_x_x:
                    AddDots(dc, 1, false);
                    dc.Add(2);
                    break;

                case LineStyle.Dots_xx_xx:
                    // This style is a plain 2-on, 2-off dash and does not call AddDots.
                    dc.Add(2);
                    dc.Add(2);
                    break;

                case LineStyle.Dots_xxx_x_x:
                    // Three dots without trailing space give 1,1,1,1,1, and the caller then
                    // supplies the closing gap.
                    AddDots(dc, 3, false);
                    dc.Add(2);
                    AddDots(dc, 1, false);
                    dc.Add(2);
                    AddDots(dc, 1, false);
                    dc.Add(2);
                    break;

                case LineStyle.Dots_xxx__xxx:
                    AddDots(dc, 3, false);
                    dc.Add(3);
                    AddDots(dc, 3, false);
                    dc.Add(3);
                    break;

                case LineStyle.Dots_xxx_x_x_xxx_x_x:
                    AddDots(dc, 3, false);
                    dc.Add(3);
                    AddDots(dc, 1, false);
                    dc.Add(3);
                    AddDots(dc, 1, false);
                    dc.Add(3);
                    break;

                case LineStyle.Dots_xxx_x_xxx_x:
                    AddDots(dc, 3, false);
                    dc.Add(3);
                    AddDots(dc, 1, false);
                    dc.Add(3);
                    break;

                case LineStyle.Dotted:
                    // A single dot with trailing space gives 1,1, an even pattern of one unit on
                    // and one unit off.
                    AddDots(dc, 1, true);
                    break;

                case LineStyle.Custom:
                    // A null customValues gives an empty collection, which draws a solid line. The
                    // same holds for Solid and any unmatched style.
                    if (customValues != null)
                    {
                        foreach (double val in customValues)
                        {
                            dc.Add(val);
                        }
                    }
                    break;
                default:
                    break;
            }

            return dc;
        }

        /// <summary>
        /// Method to add dashes in the array.
        /// </summary>
        private static void AddDots(DoubleCollection dc, int count, bool leaveTrailingWhiteSpace)
        {
            // Each dot adds an on value of 1, and each dot except the last adds a gap of 1, so the
            // entries keep alternating on and off. A count of 0 adds nothing.
            for (int i = 0; i < count; i++)
            {
                dc.Add(1);
                // leaveTrailingWhiteSpace adds the gap after the last dot as well, for callers
                // that do not add their own gap.
                if ((i < count - 1) || leaveTrailingWhiteSpace)
                {
                    dc.Add(1);
                }
            }
        }


        /// <summary>
        /// Method to format the value based on the valueformat and number of digits
        /// </summary>
        public static string DisplayValueAsText(double value, NumberFormat valueDisplayFormat, string valueDisplayFormatString, long cutOverToExpValue, string customValueDisplayFormat)
        {
            switch (valueDisplayFormat)
            {
                case NumberFormat.Decimal:
                    // If beyond the cut-over value use exponential
                    if (value > cutOverToExpValue || value < -cutOverToExpValue)
                        goto case NumberFormat.Exponential;

                    return value.ToString(valueDisplayFormatString, CultureInfo.InvariantCulture);

                case NumberFormat.Hexadecimal:
                    // Hexadecimal and Octal truncate toward zero through the long cast and skip
                    // the cut-over check. For example, 255.9 becomes FFh.
                    return Convert.ToString((long)value, 16).ToUpper(CultureInfo.InvariantCulture) + "h";

                case NumberFormat.Octal:
                    return Convert.ToString((long)value, 8) + "o";

                case NumberFormat.Integer:
                    // If beyond the cut-over value use exponential
                    if (value > cutOverToExpValue || value < -cutOverToExpValue)
                        goto case NumberFormat.Exponential;

                    // The "0" format keeps a digit for 0, so a zero value is shown as 0.
                    return Math.Floor(value).ToString("0", CultureInfo.InvariantCulture);

                case NumberFormat.Currency:
                    // If beyond the cut-over value use exponential
                    if (value > cutOverToExpValue || value < -cutOverToExpValue)
                        goto case NumberFormat.Exponential;

                    // Invariant culture produces the generic currency sign rather than a local
                    // one.
                    return value.ToString("C", CultureInfo.InvariantCulture);

                case NumberFormat.Exponential:
                    return value.ToString("E", CultureInfo.InvariantCulture);

                case NumberFormat.Custom:
                    return value.ToString(customValueDisplayFormat, CultureInfo.InvariantCulture);

                default:
                    return value.ToString("#", CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        ///  Initialize horizontal triangle
        /// </summary>
        public static void InitializeHorizontalTriangle(Path path, object tag, Brush fillBrush, Brush strokeBrush, double size, double strokeThickness, bool left)
        {
            // Passing the same size for both axes makes the triangle as wide as it is tall.
            InitializeHorizontalTriangle(path, tag, fillBrush, strokeBrush, size, size, strokeThickness, left);
        }

        /// <summary>
        /// Initialize horizontal triangle
        /// </summary>
        public static void InitializeHorizontalTriangle(Path path, object tag, Brush fillBrush, Brush strokeBrush, double sizeX, double sizeY, double strokeThickness, bool left)
        {
            PathGeometry up = new PathGeometry();
            PathFigure fig1 = new PathFigure();
            PathFigureCollection myPathFigureCollection = new PathFigureCollection();

            // Set the start point.
            fig1.StartPoint = new System.Windows.Point(0, 0);

            // Define the LineSegments of the PathFigure.
            PathSegmentCollection myPathSegmentCollection = new PathSegmentCollection();

            LineSegment seg1 = new LineSegment();
            // This is the vertical base edge, running from (0,0) down to (0,sizeY).
            seg1.Point = new System.Windows.Point(0, sizeY);


            myPathSegmentCollection.Add(seg1);

            LineSegment seg2 = new LineSegment();
            // The apex sits at half height, on the left of the base when left is true and on the
            // right otherwise. For sizeX=10 and sizeY=8 the apex is at (±10,4).
            seg2.Point = new System.Windows.Point(left ? -sizeX : sizeX, sizeY / 2);
            myPathSegmentCollection.Add(seg2);

            // Set the PathFigure's segments
            fig1.Segments = myPathSegmentCollection;

            myPathFigureCollection.Add(fig1);

            // Set the PathGeometry's Figures property.
            up.Figures = myPathFigureCollection;

            // The figure is left open, and the fill still closes it into a triangle.
            path.StrokeEndLineCap = PenLineCap.Flat;
            path.Fill = fillBrush;
            path.StrokeThickness = strokeThickness;
            path.Stroke = strokeBrush;
            path.Data = up;
            path.Tag = tag;
        }
    }
}
