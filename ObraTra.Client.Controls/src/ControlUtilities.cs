/*
 * Static helpers used by the display's controls for measuring text, building brushes and focus
 * borders, computing transformed bounds, trimming numeric strings and placing text by an alignment
 * name. CalculateBounds passes a control's MatrixTransform to GetBounds, and SetupFocusState
 * builds its highlight from CalculateBounds. The focus helpers read
 * DisplayManager.Current.CurrentDisplay, and RemoveFocusFromCurrentControl needs it to be
 * non-null. The font arrays and brushes are static fields shared by every caller.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Documents;
using System.Collections.Generic;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Controls
{
	public static class ControlUtilities {

		/// <summary>
		/// The size of a TextBlock's text, wrapped at the block's Width when it wraps: what
		/// Silverlight reads in ActualWidth/ActualHeight as soon as the text is set. WPF measures
		/// only in layout, bounded by the block's own Width and Height.
		/// </summary>
		public static Size GetTextSize(TextBlock textBlock) {
			// Width and Height are saved and set to NaN so that Measure is bounded only by the
			// size passed in, not by the block's own size; both are restored before returning.
			double width = textBlock.Width;
			double height = textBlock.Height;
			textBlock.Width = double.NaN;
			textBlock.Height = double.NaN;
			// Wrapping counts only when a Width was set: a wrapping block 100 wide is measured at
			// 100 across, while a NaN Width measures the text on one unbounded line.
			bool wraps = textBlock.TextWrapping != TextWrapping.NoWrap && !double.IsNaN(width);
			textBlock.Measure(new Size(wraps ? width : double.PositiveInfinity, double.PositiveInfinity));
			Size size = textBlock.DesiredSize;
			textBlock.Width = width;
			textBlock.Height = height;
			return size;
		}

		/// <summary>
		/// NO_SHIFT_FONT_TYPE and BIGGER_FONT_TYPE below list only families that also appear here.
		/// </summary>
		public static readonly FontFamily[] SUPPORT_FONT_TYPE =
			new FontFamily[] {
				new FontFamily("Arial"),
				new FontFamily("Arial Black"),
				new FontFamily("Arial Unicode MS"),
				new FontFamily("Calibri"),
				new FontFamily("Cambria"),
				new FontFamily("Cambria Math"),
				new FontFamily("Comic Sans MS"),
				new FontFamily("Candara"),
				new FontFamily("Consolas"),
				new FontFamily("Constantia"),
				new FontFamily("Corbel"),
				new FontFamily("Courier New"),
				new FontFamily("Georgia"),
				new FontFamily("Lucida Grande"),
				new FontFamily("Lucida Sans Unicode"),
				new FontFamily("Segoe UI"),
				new FontFamily("Symbol"),
				new FontFamily("Tahoma"),
				new FontFamily("Times New Roman"),
                new FontFamily("Trebuchet MS"),
				new FontFamily("Verdana"),
				new FontFamily("Wingdings")
		};

        public static readonly FontFamily[] NO_SHIFT_FONT_TYPE =
            new FontFamily[] {
                new FontFamily("Arial"),
                new FontFamily("Courier New"),
                new FontFamily("Georgia"),
                new FontFamily("Times New Roman"),
                new FontFamily("Trebuchet MS"),
                new FontFamily("Verdana")                
        };

        public static readonly FontFamily[] BIGGER_FONT_TYPE =
            new FontFamily[] {
                new FontFamily("Courier New") 
        };

        public static readonly double FONT_SIZE_SCALE_FACTOR = 0.75;

        /// <summary>
        /// Seeds the running minimum and maximum in GetBounds; a transformed coordinate beyond
        /// ±99999 leaves that side at the seed, e.g. points all at X 200000 give left 99999.
        /// </summary>
        public static readonly double MAX_VALUE_FOR_POINT = 99999D;

        /// <summary>
        /// These brush instances are shared, so changing their Color would affect every user.
        /// </summary>
        public static readonly SolidColorBrush BlackBrush = new SolidColorBrush(Colors.Black);
        public static readonly SolidColorBrush TransparentBrush = new SolidColorBrush(Colors.Transparent);

        public static SolidColorBrush GetSolidColorBrush(string colorValue)
        {
            SolidColorBrush solidColorBrush = null;
            // Null or empty input returns null rather than a brush, so callers must check before
            // assigning it.
            if (!string.IsNullOrEmpty(colorValue))
            {
                solidColorBrush = new SolidColorBrush();
                solidColorBrush.Color = FrameworkUtils.ConvertColorFromString(colorValue);
            }

            return solidColorBrush;

        }

        public static void SetTextAsRun(string text, TextBlock textBlock)
        {
            if (text != null && textBlock != null)
            {
                if (textBlock.Inlines != null)
                {
                    textBlock.Inlines.Clear();
                }

                // Each char becomes its own Run, so "ab" yields two Runs and a surrogate pair is
                // split across two. Empty text just clears the block.
                char[] charArray = text.ToCharArray();
                for (int i = 0; i < charArray.Length; i++)
                {
                    textBlock.Inlines.Add(GetNewRun((charArray[i]).ToString()));
                };
            }
        }

        public static Run GetNewRun(string text)
        {          
                Run run = new Run ();
                run.Text = text;

             return run;
         }

        public static string RemoveTrailingCarriageReturn(string caption)
        {
            if (!string.IsNullOrEmpty(caption))
            {
                // Only a single final '\n' is removed, e.g. "a\r\n" becomes "a\r" and "a\n\n"
                // becomes "a\n".
                if (caption[caption.Length - 1] == '\n')
                {
                    return caption.Substring(0, caption.Length - 1);
                }
            }
            return caption;
        }

        public static Rect CalculateBounds(List<Point> points, Control thisControl)
        {
            Rect bounds = new Rect();
            // With a TransformGroup, only its first child is used, and only if that child is a
            // MatrixTransform; otherwise the result stays a zero-size Rect at 0,0. A group with no
            // children throws.
            TransformGroup transformGroup = thisControl.GetValue(UIElement.RenderTransformProperty) as TransformGroup;
            if (transformGroup != null)
            {
                MatrixTransform transform = transformGroup.Children[0] as MatrixTransform;
                if (transform != null)
                {
                    bounds = GetBounds(points, transform.Matrix);
                } 
            }
            else
            {
                 // Without a TransformGroup the points are ignored, and the bounds come from
                 // Canvas.Left, Canvas.Top, Width and Height; any of these left unset gives NaN.
                 double X = (double)thisControl.GetValue(Canvas.LeftProperty);
                  double Y = (double)thisControl.GetValue(Canvas.TopProperty);
                  bounds = new Rect(X, Y, thisControl.Width, thisControl.Height);
            }
           
            return bounds;
        }

        public static Rect GetBounds(List<Point> points, Matrix matrix)
        {
            // A null or empty point list gives Rect.Empty.
            if ((points == null) || (points.Count == 0))
            {
                return Rect.Empty;
            }
            else
            {
                double left = MAX_VALUE_FOR_POINT;
                double top = MAX_VALUE_FOR_POINT;
                double right = - MAX_VALUE_FOR_POINT;
                double bottom = - MAX_VALUE_FOR_POINT;

                // Each point is transformed and the extremes are kept: (0,0) and (10,5) under a
                // translation by (3,4) give a rect from (3,4) to (13,9).
                foreach (Point point in points){
                    Point transformed = matrix.Transform (point);
                    left = Math.Min(left, transformed.X);
                    top = Math.Min(top, transformed.Y);
                    right = Math.Max(right, transformed.X);
                    bottom = Math.Max(bottom, transformed.Y);
                }

                return new Rect(new Point(left, top), new Point(right, bottom));
            }
        }

        /// <summary>
        /// Checks that value fits within numDigits characters and rewrites it with at most
        /// numDecimals decimals. It returns false when the value does not fit or cannot be parsed.
        /// </summary>
        public static bool FormatFloatValue(ref string value, int numDigits, int numDecimals, bool bIsValueCultureInvariant) {
					bool result = true;
					try {
							// note that formatting like string.Format("{0:f}", value) doesn't
							// provide the flexiblity we need.
							// must do manual reduction of decimals here...

						string decimalSeparator = bIsValueCultureInvariant ? CultureInfo.InvariantCulture.NumberFormat.NumberDecimalSeparator : CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
						int decimalAt = value.IndexOf(decimalSeparator);
						// With no separator, a value longer than numDigits fails. One that fits is
						// left as is when numDecimals is 0; otherwise zeros are appended and the
						// method re-enters, so "12" with 5 digits and 2 decimals becomes "12.00"
						// and is then formatted with "#0.00".
						if (decimalAt == -1) {
							if (value.Length > numDigits) {
								result = false;
							} else {
								if (numDecimals > 0) {
										value = value + decimalSeparator + new string('0', numDecimals);
										result = FormatFloatValue(ref value, numDigits, numDecimals, bIsValueCultureInvariant);
									}

							}
						} else if (numDigits >= decimalAt) {
								// The decimals kept are the characters left after the separator
								// within numDigits: "123.456" with 5 digits and 3 decimals keeps 5
								// - 4 = 1 and becomes "123.5".
								var positionAfterSeparator = decimalAt + 1;
								var num = double.Parse(value, bIsValueCultureInvariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture);
								var format = "#0.";
								var rightOfDecimal = numDigits > positionAfterSeparator ? numDigits - positionAfterSeparator : 0;
								format += new string('0', Math.Min(numDecimals, rightOfDecimal));
								// The output uses the current culture even when the input was
								// parsed as invariant, so an invariant "1.5" becomes "1,5" under a
								// culture that uses a comma.
								value = num.ToString(format, CultureInfo.CurrentCulture);
						} else {
							result = false;
						}
					} catch {
						// A null value or an unparsable number ends here with false.
						result = false;
					}
					return result;
				}

        public static Border SetupFocusState(Control element)
        {
            // The element's four corners, in its own coordinates, go through CalculateBounds, so
            // the highlight follows the element's matrix transform when it has one.
            List<Point> bounds = new List<Point>();
            bounds.Add(new Point(0.0,0.0));
            bounds.Add(new Point(0.0,element.Height));
            bounds.Add(new Point(element.Width,element.Height));
            bounds.Add(new Point(element.Width,0.0));

            Rect boundingBox = CalculateBounds(bounds, element);
            double X = boundingBox.Left;
            double Y = boundingBox.Top;

            Border focusHighlight = new Border();
            // The border is 4 larger and shifted 2 up and left, so its 2-wide edge sits just
            // outside the bounds: a 100 by 50 box at (10,10) gives a 104 by 54 border at (8,8).
            focusHighlight.Width = boundingBox.Width + 4;
            focusHighlight.Height = boundingBox.Height + 4;
            focusHighlight.Visibility = Visibility.Visible;
            focusHighlight.BorderThickness = new Thickness(2);

            // The color comes from the current display's FocusHighlightColor; with no display,
            // opaque green is used.
            Display display = DisplayManager.Current.CurrentDisplay;
            if (display != null) {
                focusHighlight.BorderBrush = new SolidColorBrush(FrameworkUtils.ConvertColorFromString(display.DisplaySettings.FocusHighlightColor));
            } else {
                // display should never be null... if it ever is, issue GREEN
                focusHighlight.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 0, 255, 0));
            }
            
            focusHighlight.Margin = new Thickness(0, 0, 0, 0);
            focusHighlight.SetValue(Canvas.LeftProperty, X - 2);
            focusHighlight.SetValue(Canvas.TopProperty, Y - 2);
            // The border is not added to any panel here; the caller places it. Its name is the
            // element's name plus "_green_box".
            focusHighlight.SetValue(Control.NameProperty, element.Name + "_green_box");
            return focusHighlight;
        }

        public static void RemoveFocusFromCurrentControl()
        {
            // A zero-size, transparent button is briefly added to the display's container and
            // focused, pulling keyboard focus off the current control, and is then removed. A null
            // CurrentDisplay throws.
            Button focusButton = new Button();
            focusButton.Width = 0;
            focusButton.Height = 0;
            focusButton.Opacity = 0;
            Display display = DisplayManager.Current.CurrentDisplay;
            Panel container = display.ContainerPanel;
            container.Children.Add(focusButton);
            focusButton.Focus();
            container.Children.Remove(focusButton);
        }

        public static int LeastSignificantBit(int value)
        {
            // Returns the 1-based position of the lowest set bit, or 0 for 0: 12 (binary 1100)
            // shifts twice and gives 3.
            int result = 0;
            if (value != 0)
            {
                result = 1;
                while (value != 0 && ((value & 1) == 0))
                {
                    result++;
                    value = value >> 1;
                }
            }
            return result;
        }

        public static void HandleHitTestForTooltip(UIElement element)
        {
            if (element != null)
            {
                // Hit testing is on only when the element has a tooltip, so an element without one
                // lets pointer input pass through.
                element.IsHitTestVisible = (ToolTipService.GetToolTip(element) != null);
            }
        }

        public static void HandleAlignment(string alignment, out double top, out double left,
            double textActualHeight, double textActualWidth, double height, double width, Thickness offset)
        {
            // Vertical placement comes from the alignment's prefix (top, middle or bottom) and
            // horizontal placement from its suffix (Left, Center or Right), both matched
            // case-insensitively. Offsets apply only to edge alignments, and unrecognized parts
            // give 0.
            top = 0;
            left = 0;

            if (!string.IsNullOrEmpty(alignment))
            {
                if (alignment.StartsWith("top", StringComparison.OrdinalIgnoreCase))
                {
                    top = offset.Top;
                }
                else if (alignment.StartsWith("middle", StringComparison.OrdinalIgnoreCase))
                {
                    // For example, "MiddleCenter" with height 100 and text height 20 gives top 40;
                    // a null or empty alignment leaves both results at 0.
                    top = (height - textActualHeight) / 2;
                }
                else if (alignment.StartsWith("bottom", StringComparison.OrdinalIgnoreCase))
                {
                    top = height - textActualHeight - offset.Bottom;
                }
                else
                {
                    top = 0;
                }

                if (alignment.EndsWith("Left", StringComparison.OrdinalIgnoreCase))
                {
                    left = offset.Left;
                }
                else if (alignment.EndsWith("Center", StringComparison.OrdinalIgnoreCase))
                {
                    left = (width - textActualWidth) / 2;
                }
                else if (alignment.EndsWith("Right", StringComparison.OrdinalIgnoreCase))
                {
                    // For example, width 200, text width 50 and offset.Right 5 give left 145.
                    left = width - textActualWidth - offset.Right;
                }
                else
                {
                    left = 0;
                }
            }
        }
    }
}
