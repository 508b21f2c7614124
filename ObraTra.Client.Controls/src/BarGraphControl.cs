/*
 * A templated control that draws a bar whose filled part tracks a numeric Value between MinValue
 * and MaxValue, clipping a fill shape to that proportion along the chosen direction.
 * OnApplyTemplate fetches the named template parts, applies background, border and fill geometry,
 * and builds the fill brush: one colour, or a hard-edged gradient with one band per threshold.
 * Data arrives through OnValueChanged. A good-quality numeric reading clears the connection
 * outline and sets Value, whose setter redraws the clip. Any other reading shows the outline
 * instead. Three flags record which sources asked for the outline, and it stays while any is set.
 * Threshold bands marked to blink are added to BlinkTimer, and OnBlink toggles the alpha of their
 * gradient stops.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Globalization;
using ObraTra.Client.API;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// A bar graph widget that adjusts its fill according to the Value property.
    /// </summary>
    [TemplatePart(Name = PART_FILL_ELEMENT, Type=typeof(Shape))]
    [TemplatePart(Name = PART_BORDER_ELEMENT, Type = typeof(PanelControl))]
    [TemplatePart(Name = PART_ROOT_ELEMENT, Type = typeof(Canvas))]
    [TemplatePart(Name = PART_WIREFRAME_ELEMENT, Type = typeof(Rectangle))]
    public class BarGraphControl : System.Windows.Controls.Control, ITagValueUpdateSubscriber, IWireframe, IBlinkable
    {
        /// <summary>
        /// These names must match the x:Name of the parts in the control template. A missing part
        /// comes back as null and its step is skipped, while a part of the wrong type makes the
        /// cast in OnApplyTemplate throw.
        /// </summary>
        private const string PART_ROOT_ELEMENT = "RootElement";
        private const string PART_BORDER_ELEMENT = "BorderElement";
        private const string PART_FILL_ELEMENT = "FillElement";
        private const string PART_WIREFRAME_ELEMENT = "WireframeElement";
        /// <summary>
        /// Back and border styles are compared case-insensitively, but fill directions go through a
        /// switch and must match these lowercase strings exactly.
        /// </summary>
        private const string BACK_STYLE_TRANSPARENT = "transparent";
        private const string BACK_STYLE_SOLID = "solid";
        private const string BACK_STYLE_GRADIENT = "gradient";
        private const string DEFAULT_FILL_COLOR = "blue";
        private const string BORDER_STYLE_NONE = "none";
        private const string FILL_DIRECTION_UP = "up";
        private const string FILL_DIRECTION_DOWN = "down";
        private const string FILL_DIRECTION_LEFT = "left";
        private const string FILL_DIRECTION_RIGHT = "right";
        private const string THRESHOLD_VALUE = "value";
        /// <summary>
        /// These are alpha bytes for blinking bands: 255 is fully opaque and 102 is 102 of 255,
        /// about 40 percent.
        /// </summary>
        private const byte ALPHA_NORMAL = 255;
        private const byte ALPHA_BLINK = 102;

        /// <summary>
        /// Gradient end points in relative brush coordinates, where (0,0) is the top-left and (1,1)
        /// the bottom-right of the fill's bounding box.
        /// </summary>
        private static readonly Point POINT_00 = new Point(0, 0);
        private static readonly Point POINT_10 = new Point(1, 0);
        private static readonly Point POINT_01 = new Point(0, 1);

        /// <summary>
        /// These stay null until OnApplyTemplate runs, so every method that uses them checks for
        /// null or for m_rootElement first.
        /// </summary>
        private Canvas m_rootElement = null;
        private PanelControl m_borderElement = null;
        private Shape m_fillElement = null;
        private Rectangle m_wireframeElement = null;
        /// <summary>
        /// Outline requests from the connection, the object animation and the group animation.
        /// IsWireframed ORs the three.
        /// </summary>
        bool m_objectWireframe = false;
        bool m_objectAnimationWireframe = false;
        bool m_groupAnimationWireframe = false;
        /// <summary>
        /// These come from splitting the comma-separated threshold texts in
        /// InitializeFillThresholds and are indexed 0 to NumberOfThresholds-1. They stay null while
        /// the fill is a single colour.
        /// </summary>
        private string[] m_ThresholdValueArray;
        private string[] m_ThresholdColorArray;
        private string[] m_ThresholdBlinkArray;

        /// <summary>
        /// Registered with null metadata, so the default value is false.
        /// </summary>
        public static readonly DependencyProperty WallPaperProperty =
                    DependencyProperty.Register("WallPaper", typeof(bool), typeof(BarGraphControl), null);
        public bool WallPaper
        {
            get { return (bool)GetValue(WallPaperProperty); }
            set { SetValue(WallPaperProperty, value); }
        }

        private double m_Value = 0;
        /// <summary>
        /// Value is not clamped here. UpdateBarGraphControl clamps the resulting ratio instead.
        /// </summary>
        public double Value
        {
            get { return m_Value; }
            // Value is held in a plain field, and every assignment redraws
            // the clip straight away.
            set { m_Value = value; UpdateBarGraphControl(); }
        }

        /// <summary>
        /// Changing either bound redraws nothing by itself. The clip reads them on the next Value
        /// assignment, and the threshold offsets read them when the gradient is built.
        /// </summary>
        public double MinValue { get; set; }

        public double MaxValue { get; set; }

        /// <summary>
        /// This is the whole fill when no thresholds are set, and the colour of the band below the
        /// first threshold otherwise.
        /// </summary>
        public string FillColor { get; set; }

        /// <summary>
        /// One of up, down, left or right. It sets both the gradient axis and the side from which
        /// the clip grows.
        /// </summary>
        public string FillDirection { get; set; }

        /// <summary>
        /// A null value is replaced with transparent when the template is applied.
        /// </summary>
        public string BackStyle { get; set; }

        public string BackColor { get; set; }

        public string BorderColor { get; set; }

        /// <summary>
        /// These are passed on as BorderBrushL and BorderBrushH of the border part.
        /// </summary>
        public string BorderColorL { get; set; }

        public string BorderColorH { get; set; }

        /// <summary>
        /// Besides the border thickness, this also shrinks and offsets the fill in
        /// UpdateTemplateProperties.
        /// </summary>
        public double BorderWidth { get; set; }

        public string BorderStyle { get; set; }

        /// <summary>
        /// This many entries are read from each of the three comma-separated lists, so each list
        /// needs at least this many entries or the indexing throws.
        /// </summary>
        public int NumberOfThresholds { get; set; }

        /// <summary>
        /// Exactly "value" (ordinal, case-sensitive) means the thresholds are in Value units.
        /// Anything else treats them as percentages of the bar.
        /// </summary>
        public string ThresholdType { get; set; }

        /// <summary>
        /// Comma-separated numbers parsed with the invariant culture. An entry that fails to parse
        /// puts its band at the start of the bar.
        /// </summary>
        public string ThresholdValues { get; set; }

        /// <summary>
        /// A non-empty entry at position i makes band i blink. An empty entry, as in "x,,x", leaves
        /// that band steady.
        /// </summary>
        public string ThresholdBlinks { get; set; }

        /// <summary>
        /// Band i, which runs from threshold i up to the next threshold or the end of the bar, is
        /// drawn in colour i.
        /// </summary>
        public string ThresholdColors { get; set; }

        public BarGraphControl()
        {
            // Picks the default style keyed by this type, which supplies the template whose parts
            // OnApplyTemplate looks up.
            DefaultStyleKey = typeof(BarGraphControl);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            
            // The parts are fetched first because both following calls use them.
            // UpdateTemplateProperties must run before HandleAppearing because it replaces a null
            // BorderStyle and BackStyle with defaults, and HandleAppearing calls Equals on them
            // without a null check.
            m_rootElement = (Canvas)GetTemplateChild(PART_ROOT_ELEMENT);
            m_borderElement = (PanelControl)GetTemplateChild(PART_BORDER_ELEMENT);
            m_fillElement = (Shape)GetTemplateChild(PART_FILL_ELEMENT);
            m_wireframeElement = (Rectangle)GetTemplateChild(PART_WIREFRAME_ELEMENT);
            UpdateTemplateProperties();
            HandleAppearing();
            // A source enabled before the template changed only its flag, so the object's own
            // source is enabled afresh to draw the outline.
            m_objectWireframe = false;
            EnableWireframe(WireframeSource.ObjectConnectionWireframe);
        }

        /// <summary>
        /// Update template with new values
        /// </summary>
        private void UpdateTemplateProperties()
        {
            if (null != m_rootElement)
            {
                // Set Root background according to backstyle and backcolor
                if (null == BackStyle)
                {
                    // The defaults are written back into the properties, so later calls to Equals
                    // on BackStyle in HandleAppearing and EnableWireframe never see null once a
                    // root part exists.
                    BackStyle = BACK_STYLE_TRANSPARENT;
                }
                if (null == BackColor)
                {
                    BackColor = DEFAULT_FILL_COLOR;
                }
                // Solid and gradient styles both get a solid brush of BackColor here.
                if (BackStyle.Equals(BACK_STYLE_SOLID, StringComparison.OrdinalIgnoreCase))
                {
                    m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
                }
                else if (BackStyle.Equals(BACK_STYLE_GRADIENT, StringComparison.OrdinalIgnoreCase))
                {
                    m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
                }
                else
                {
                    // For any other style, the colour of the current brush is changed in place. A
                    // background that is not a SolidColorBrush is left as it is.
                    SolidColorBrush backgroundBrush = m_rootElement.Background as SolidColorBrush;
                    if (null != backgroundBrush)
                    {
                        backgroundBrush.Color = Colors.Transparent;
                    }
                }
            }

            // Unlike BackStyle, this default is applied even without a root part, so
            // HandleAppearing can compare BorderStyle safely.
            if (null == BorderStyle)
            {
                BorderStyle = BORDER_STYLE_NONE;
            }
            bool isBorderStyleNone = BorderStyle.Equals(BORDER_STYLE_NONE, StringComparison.OrdinalIgnoreCase);

            // Update border in case it changed
            if (null != m_borderElement && false == isBorderStyleNone)
            {
                m_borderElement.BorderThickness = new Thickness(BorderWidth);
                m_borderElement.BorderBrush = ControlUtilities.GetSolidColorBrush(BorderColor);
                m_borderElement.BorderBrushL = ControlUtilities.GetSolidColorBrush(BorderColorL);
                m_borderElement.BorderBrushH = ControlUtilities.GetSolidColorBrush(BorderColorH);
                m_borderElement.BorderStyle = BorderStyle;
            }

            if (null != m_fillElement)
            {
                // Update size and position of the fill based on border width
                if (isBorderStyleNone)
                {
                    m_fillElement.Width = this.Width;
                    m_fillElement.Height = this.Height;
                    m_fillElement.SetValue(Canvas.TopProperty, 0.0);
                    m_fillElement.SetValue(Canvas.LeftProperty, 0.0);
                }
                else
                {
                    // The fill spans the inner area plus half a pixel under the border on each
                    // side. For example, Width 100 and BorderWidth 4 give width 100-8+1 = 93 at
                    // left 3.5, so the fill covers 3.5 to 96.5 against inner edges at 4 and 96.
                    m_fillElement.Width = this.Width - 2 * BorderWidth + 1;
                    m_fillElement.Height = this.Height - 2 * BorderWidth + 1;
                    m_fillElement.SetValue(Canvas.TopProperty, this.BorderWidth - 0.5);
                    m_fillElement.SetValue(Canvas.LeftProperty, this.BorderWidth - 0.5);
                }

                // The brush is rebuilt after sizing, each time the template is applied.
                InitializeFillThresholds();
            }
        }

        /// <summary>
        /// Update fill properties based on the thresholds
        /// </summary>
        private void InitializeFillThresholds()
        {
            if (null != m_fillElement)
            {
                // If any of the three lists is missing, or the count is zero, the fill uses
                // FillColor alone.
                if (0 == NumberOfThresholds || string.IsNullOrEmpty(ThresholdValues) || string.IsNullOrEmpty(ThresholdBlinks) || string.IsNullOrEmpty(ThresholdColors))
                {
                    // If no thresholds is defined, use the default solid color brush
                    m_fillElement.Fill = ControlUtilities.GetSolidColorBrush(FillColor);
                }
                else
                {
                    // Split does not trim entries. The number parser allows surrounding white
                    // space, but colour names are passed to the converter exactly as written.
                    m_ThresholdValueArray = ThresholdValues.Split(',');
                    m_ThresholdBlinkArray = ThresholdBlinks.Split(',');
                    m_ThresholdColorArray = ThresholdColors.Split(',');
                    // Use linear gradient brush to define thresholds
                    LinearGradientBrush linearGradientBrush = new LinearGradientBrush();
                    // The gradient runs along the same axis the clip grows on, so a stop offset
                    // matches the same fill ratio. A null or unknown direction keeps the brush's
                    // default diagonal from (0,0) to (1,1).
                    if (null != FillDirection)
                    {
                        switch (FillDirection)
                        {
                            case FILL_DIRECTION_UP:
                                linearGradientBrush.StartPoint = POINT_01;
                                linearGradientBrush.EndPoint = POINT_00;
                                break;
                            case FILL_DIRECTION_DOWN:
                                linearGradientBrush.StartPoint = POINT_00;
                                linearGradientBrush.EndPoint = POINT_01;
                                break;
                            case FILL_DIRECTION_LEFT:
                                linearGradientBrush.StartPoint = POINT_10;
                                linearGradientBrush.EndPoint = POINT_00;
                                break;
                            case FILL_DIRECTION_RIGHT:
                                linearGradientBrush.StartPoint = POINT_00;
                                linearGradientBrush.EndPoint = POINT_10;
                                break;
                        }
                    }
                    // Holds the colour of the band below the current threshold, starting with
                    // FillColor.
                    string prevColor = FillColor;
                    for (int i = 0; i < NumberOfThresholds; i++)
                    {
                        GradientStop gBefore = new GradientStop();
                        GradientStop gAfter = new GradientStop();
                        gBefore.Color = FrameworkUtils.ConvertColorFromString(prevColor);
                        gAfter.Color = FrameworkUtils.ConvertColorFromString(m_ThresholdColorArray[i]);
                        prevColor = m_ThresholdColorArray[i];

                        double threshold;
                        if (!Double.TryParse(m_ThresholdValueArray[i], NumberStyles.Any, NumberFormatInfo.InvariantInfo, out threshold))
                        {
                            // An unparseable value-type threshold falls back to MinValue, which
                            // maps to offset 0, the same as 0 percent for the other type.
                            if (IsValueThresholdType)
                            {
                                threshold = MinValue;
                            }
                            else
                            {
                                threshold = 0;
                            }
                        }
                        if (IsValueThresholdType)
                        {
                            // For example, MinValue 0, MaxValue 200 and threshold 50 give offset
                            // 0.25. With equal bounds the offsets keep their default of 0.
                            double valueDelta = MaxValue - MinValue;
                            if (valueDelta != 0)
                            {
                                gBefore.Offset = (threshold - MinValue) / valueDelta;
                                gAfter.Offset = (threshold - MinValue) / valueDelta;
                            }
                        }
                        else
                        {
                            // Percent thresholds map straight across, so 75 gives offset 0.75.
                            gBefore.Offset = threshold / 100;
                            gAfter.Offset = threshold / 100;
                        }
                        linearGradientBrush.GradientStops.Add(gBefore);
                        linearGradientBrush.GradientStops.Add(gAfter);
                        
                        // if there is blink, start the blink timer
                        if (!string.IsNullOrEmpty(m_ThresholdBlinkArray[i]))
                        {
                            // Add is called once for each blinking threshold, and again on every
                            // rebuild of the brush.
                            BlinkTimer.Add(this);
                        }
                    }
                    // Set the threshold brush to the fill
                    m_fillElement.Fill = linearGradientBrush;
                }
            }
        }

        /// <summary>
        /// Handle the appearing state of the control.
        /// </summary>
        private void HandleAppearing()
        {
            if (null == m_rootElement)
            {
                // No template yet to handle it
                return;
            }

            // Root and outline are sized to the control's own Width and Height.
            m_rootElement.Width = this.Width;
            m_rootElement.Height = this.Height;
            if (null != m_wireframeElement)
            {
                m_wireframeElement.Width = this.Width;
                m_wireframeElement.Height = this.Height;
            }

            // BorderStyle is non-null here because UpdateTemplateProperties ran first in
            // OnApplyTemplate.
            bool isBorderStyleNone = BorderStyle.Equals(BORDER_STYLE_NONE, StringComparison.OrdinalIgnoreCase);

            if (null != m_borderElement)
            {
                // This is also how DisableWireframe brings the border back after EnableWireframe
                // collapsed it.
                if (isBorderStyleNone)
                {
                    m_borderElement.Visibility = Visibility.Collapsed;
                }
                else
                {
                    m_borderElement.Visibility = Visibility.Visible;
                    m_borderElement.Width = this.Width;
                    m_borderElement.Height = this.Height;
                }
            }

            if (null != m_fillElement)
            {
                // Always make the fill element visible, thresholds can change during runtime
                m_fillElement.Visibility = Visibility.Visible;
            }

            // This restores the background that EnableWireframe made transparent for the solid
            // style. The transparent style is left untouched.
            if (BackStyle.Equals(BACK_STYLE_SOLID, StringComparison.OrdinalIgnoreCase))
            {
                m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
            }
            else if (BackStyle.Equals(BACK_STYLE_GRADIENT, StringComparison.OrdinalIgnoreCase))
            {
                m_rootElement.Background = ControlUtilities.GetSolidColorBrush(BackColor);
            }
        }

        /// <summary>
        /// Update the BarGraph based on the new value and thresholds
        /// </summary>
        private void UpdateBarGraphControl()
        {
            // Example: MinValue 0, MaxValue 100, Value 25, direction up and fill height 80 give a
            // ratio of 0.25 and a clip rectangle at y 60 with height 20, so the bottom quarter
            // shows.
            double valueDelta = MaxValue - MinValue;
            // The equal-bounds guard applies only to the value threshold type. Otherwise the
            // division can give infinity or NaN, and the checks below decide what shows.
            if (null != m_fillElement && (!IsValueThresholdType || valueDelta != 0))
            {
                double fillRatio = (Value - MinValue) / valueDelta;

                // Values below MinValue clamp to 0, which gives an empty clip.
                fillRatio = fillRatio < 0 ? 0 : fillRatio;

                // A ratio of 1 or more, or NaN, fails this test and drops the clip, so the whole
                // fill shows.
                if (0 <= fillRatio && fillRatio < 1)
                {
                    RectangleGeometry clipRect;
                    // An existing rectangle clip is reused, with only its Rect replaced. Any other
                    // clip geometry is replaced by a new rectangle.
                    if (null != m_fillElement.Clip && m_fillElement.Clip is RectangleGeometry)
                    {
                        clipRect = (RectangleGeometry)m_fillElement.Clip;
                    }
                    else
                    {
                        clipRect = new RectangleGeometry();
                    }

                    // Clamped because a border wider than half the control makes the computed fill
                    // size negative, and Rect rejects a negative width or height.
                    double height = (m_fillElement.Height < 0) ? 0 : m_fillElement.Height;
                    double width = (m_fillElement.Width < 0) ? 0 : m_fillElement.Width;

                    if (null != FillDirection)
                    {
                        switch (FillDirection)
                        {
                            case FILL_DIRECTION_UP:
                                clipRect.Rect = new Rect(0, height * (1 - fillRatio), width, height * fillRatio);
                                break;
                            case FILL_DIRECTION_DOWN:
                                clipRect.Rect = new Rect(0, 0, width, height * fillRatio);
                                break;
                            case FILL_DIRECTION_LEFT:
                                clipRect.Rect = new Rect(width * (1 - fillRatio), 0, width * fillRatio, height);
                                break;
                            case FILL_DIRECTION_RIGHT:
                                clipRect.Rect = new Rect(0, 0, width * fillRatio, height);
                                break;
                        }
                    }

                    // The clip is in the fill element's own coordinates, so it starts at 0
                    // wherever the fill sits on the canvas.
                    m_fillElement.Clip = clipRect;
                }
                else
                {
                    if (null != m_fillElement.Clip)
                    {
                        m_fillElement.Clip = null;
                    }
                }
            }
        }

        /// <summary>
        /// Disable wireframe on client using Wireframe control
        /// </summary>
        /// <param name="wireframeSource">Defines who enabled or disabled wireframe: 0 = animation, 1 = group animation, 2 = object</param>
        public void DisableWireframe(WireframeSource wireframeSource)
        {
            //If not yet wireframed, return
            bool current = IsWireframed();
            // Without any flag set there is nothing to undo, and HandleAppearing is not run.
            if (!current)
            {
                return;
            }

            // Only the caller's own flag is cleared. Another source that is still set keeps the
            // outline showing.
            if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
            {
                m_objectWireframe = false;
            }
            else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
            {
                m_objectAnimationWireframe = false;
            }
            else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
            {
                m_groupAnimationWireframe = false;
            }

            //If after above handling still no need to drawframe, reset widget appearing
            bool next = IsWireframed();
            // The normal look comes back only on the change from outlined to not outlined.
            if (null != m_rootElement && false == next && true == current)
            {
                m_wireframeElement.Visibility = Visibility.Collapsed;
                HandleAppearing();
            }
        }

        public void EnableWireframe(WireframeSource wireframeSource)
        {
            // Each source is idempotent: a second enable from the same source returns early.
            if (wireframeSource == WireframeSource.ObjectConnectionWireframe)
            {
                if (m_objectWireframe)
                {
                    return;
                }
                m_objectWireframe = true;
            }
            else if (wireframeSource == WireframeSource.ObjectAnimationWireframe)
            {
                if (m_objectAnimationWireframe)
                {
                    return;
                }
                m_objectAnimationWireframe = true;
            }
            else if (wireframeSource == WireframeSource.GroupAnimationWireframe)
            {
                if (m_groupAnimationWireframe)
                {
                    return;
                }
                m_groupAnimationWireframe = true;
            }

            //Hide fillpart and borderpart
            bool next = IsWireframed();
            // The visuals change only while the outline is not yet shown, so repeat enables from
            // other sources do not touch them again.
            if (null != m_rootElement && true == next && Visibility.Visible != m_wireframeElement.Visibility)
            {
                // The outline is drawn in black, while the fill and border are hidden. The bar's
                // clip and brush are left as they are, so HandleAppearing only needs to make them
                // visible again.
                m_wireframeElement.Visibility = Visibility.Visible;
                m_wireframeElement.Stroke = new SolidColorBrush(Colors.Black);
                m_fillElement.Visibility = Visibility.Collapsed;
                m_borderElement.Visibility = Visibility.Collapsed;
                // Only the solid style's background is cleared here, by changing the existing
                // brush in place.
                if (BackStyle.Equals(BACK_STYLE_SOLID, StringComparison.OrdinalIgnoreCase))
                {
                    SolidColorBrush backgroundBrush = m_rootElement.Background as SolidColorBrush;
                    if (null != backgroundBrush)
                    {
                        backgroundBrush.Color = Colors.Transparent;
                    }
                }
            }
        }

        /// <summary>
        /// Whether the widget is in wireframe state
        /// </summary>
        public bool IsWireframed()
        {
            return m_objectWireframe || m_objectAnimationWireframe || m_groupAnimationWireframe;
        }

        /// <summary>
        /// Handle data item updates
        /// </summary>
        /// <param name="dataItems">Updated data items</param>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            // Only the item for the default property is used. The others in the list are ignored.
            ObraTraDataItem dataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems); 
            bool success = false;
            double doubleValue = 0;
            // A reading counts only if it has good quality and a non-null value.
            if (null != dataItem && dataItem.Quality == CommonClientAPIUtilities.OPC_QUALITY_GOOD
                && null != dataItem.Value)
            {
                // Booleans map to 0 or 1. Anything else goes through ToString and an
                // invariant-culture parse, so "12.5" gives 12.5.
                if (dataItem.Value is bool)
                {
                    doubleValue = 0;
                    if ((bool)dataItem.Value)
                    {
                        doubleValue = 1;
                    }
                    success = true;
                }
                else
                {
                    success = Double.TryParse(dataItem.Value.ToString(), NumberStyles.Any, NumberFormatInfo.InvariantInfo , out doubleValue);
                }
            }
            // Success clears only the connection source, so an animation source can keep the
            // outline. On failure Value is left unchanged and the bar keeps its last clip behind
            // the outline.
            if (success)
            {
                DisableWireframe(WireframeSource.ObjectConnectionWireframe);
                this.Value = doubleValue;
            }
            else
            {
                EnableWireframe(WireframeSource.ObjectConnectionWireframe);
            }
        }

        #region IBlinkable methods

        public bool IsRequireConnection
        {
            get { return true; }
        }

        private bool IsValueThresholdType
        {
            get
            {
                // "value" must match exactly, so "Value" counts as the percentage type.
                if (null != ThresholdType && string.CompareOrdinal(ThresholdType, THRESHOLD_VALUE) == 0)
                {
                    return true;
                }
                return false;
            }
        }

        public void OnBlink(bool BlinkOn)
        {
            if (null == m_fillElement)
            {
                return;
            }
            // With n thresholds the stops are 2i (end of the lower band) and 2i+1 (start of band
            // i) for each i. Band i runs from stop 2i+1 to stop 2i+2, and the last band ends at
            // the last stop. For example, with two thresholds, blinking the first changes stops 1
            // and 2, and blinking the second changes stop 3.
            LinearGradientBrush linearGradientBrush = m_fillElement.Fill as LinearGradientBrush;
            // The gradient holds two stops for each of NumberOfThresholds thresholds, so only
            // that many blink entries have a band; later entries of the ThresholdBlinks text have
            // none.
            int count = NumberOfThresholds;
            for (int i = 0; i < count; i++)
            {
                if (!string.IsNullOrEmpty(m_ThresholdBlinkArray[i]))
                {
                    if (i == count - 1)
                    {
                        Color color = linearGradientBrush.GradientStops[linearGradientBrush.GradientStops.Count - 1].Color;
                        // Color is a struct, so the changed copy has to be written back to the
                        // stop. BlinkOn true restores full opacity, and false dims the band to
                        // 102.
                        color.A = BlinkOn ? ALPHA_NORMAL : ALPHA_BLINK;
                        linearGradientBrush.GradientStops[linearGradientBrush.GradientStops.Count - 1].Color = color;
                    }
                    else
                    {
                        Color colorBefore = linearGradientBrush.GradientStops[i * 2 + 1].Color;
                        Color colorAfter = linearGradientBrush.GradientStops[i * 2 + 2].Color;
                        colorBefore.A = BlinkOn ? ALPHA_NORMAL : ALPHA_BLINK;
                        colorAfter.A = BlinkOn ? ALPHA_NORMAL : ALPHA_BLINK;
                        linearGradientBrush.GradientStops[i * 2 + 1].Color = colorBefore;
                        linearGradientBrush.GradientStops[i * 2 + 2].Color = colorAfter;
                    }
                }
            }
        }

        #endregion

    }
}
