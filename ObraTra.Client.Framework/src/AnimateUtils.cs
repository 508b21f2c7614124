using System;
using ObraTra.Client.API;

namespace ObraTra.Client.Framework
{
    using System.Globalization;

    public static class AnimateUtils
    {
        /// <summary>
        /// Kinds of animation a shape can carry.
        /// </summary>
        public enum AnimateSequence
        {
            Height,
            Width,
            HorizontalPosition,
            VerticalPosition,
            Rotation,
            Color,
            Fill,
            Visibility,
            Touch,
        }

        /// <summary>
        /// Where an animation's minimum and maximum come from.
        /// </summary>
        public enum MinMaxEnumType
        {
            Tag,
            Constant,
            OtherTags,
        }

        /// <summary>
        /// Clamps a value into the tag's engineering range; a reversed range (min above max) is
        /// swapped first, so 5 in (10, 0) gives 5 and 12 gives 10.
        /// </summary>
        internal static double CheckRangeForTagValue(double tagMin, double tagMax, double parsedValue)
        {
            if (tagMin > tagMax)
            {
                var temp = tagMin;
                tagMin = tagMax;
                tagMax = temp;
            }
            
            parsedValue = Math.Min(parsedValue, tagMax);
            parsedValue = Math.Max(parsedValue, tagMin);
            return parsedValue;
        }

        /// <summary>
        /// The matrix of a geometry's own transform, whatever its kind (identity when it has none),
        /// for the MatrixTransform an animation installs in its place.
        /// </summary>
        internal static System.Windows.Media.Matrix GetGeometryMatrix(System.Windows.Media.Geometry geometry)
        {
            return geometry.Transform != null ? geometry.Transform.Value : System.Windows.Media.Matrix.Identity;
        }

        /// <summary>
        /// An element's Canvas.Left or Canvas.Top, for the matrix offset an animation moves it into.
        /// An unset position reads NaN, and the element then sits at 0, so 0 is returned.
        /// </summary>
        internal static double GetCanvasPosition(System.Windows.UIElement element, System.Windows.DependencyProperty property)
        {
            double position = (double)element.GetValue(property);
            return double.IsNaN(position) ? 0.0 : position;
        }

        /// <summary>
        /// Reads the tag's low and high engineering limits from its property bag, and only when
        /// quality is good and a bag is present; otherwise the range object is left untouched.
        /// </summary>
        internal static void SetMinMax(ObraTraDataItem item, IAnimationTagValueRange rangeObject)
        {
            if ((item.Quality == (int)OpcQuality.Good) && (item.PropertyBag != null))
            {
                foreach (var propertyItem in item.PropertyBag)
                {
                    if (string.Compare("Low EU", propertyItem.PropertyName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (propertyItem.Value != null)
                        {
                            // Parsed with the invariant culture, so a limit such as "1.5" reads
                            // the same under any user locale.
                            rangeObject.SetTagMinValue(Convert.ToDouble(propertyItem.Value, NumberFormatInfo.InvariantInfo));
                            rangeObject.IsTagMinValid = true;
                        }
                        else
                        {
                            // A boolean tag with no limit still gets a usable 0 to 1 range.
                            if (item.Value is bool)
                            {
                                rangeObject.SetTagMinValue(0.0);
                                rangeObject.IsTagMinValid = true;
                            }
                            else
                            {
                                rangeObject.IsTagMinValid = false;
                            }
                        }
                    }

                    if (string.Compare("High EU", propertyItem.PropertyName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        if (propertyItem.Value != null)
                        {
                            rangeObject.SetTagMaxValue(Convert.ToDouble(propertyItem.Value, NumberFormatInfo.InvariantInfo));
                            rangeObject.IsTagMaxValid = true;
                        }
                        else
                        {
                            if (item.Value is bool)
                            {
                                rangeObject.SetTagMaxValue(1.0);
                                rangeObject.IsTagMaxValid = true;
                            }
                            else
                            {
                                rangeObject.IsTagMaxValid = false;
                            }
                        }
                    }
                }
            }
        }
    }
}
