using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using ObraTra.Client.API;

namespace ObraTra.Client.Framework 
{
   /// <summary>
   /// Defines original color of target object.
   /// </summary>
    public struct TargetColoringDetail
    {
        /// <summary>
        /// Gets/Sets Target object original back color.
        /// </summary>
        public Color ObjectOriginalBackColor { get; set; }

        /// <summary>
        /// Gets/Sets Target object original fore color.
        /// </summary>
        public Color ObjectOriginalForeColor { get; set; }
    }
    /// <summary>
    /// Defines animation details for Color/Alarm change. 
    /// </summary>
    public class AnimateColor : Panel, IAnimate, ITagValueUpdateSubscriber, IRamlResourceItem, IComparable<IAnimate>
    {
        /// <summary>
        /// Array of color range item(colorItems) defined on target object.
        /// </summary>
        private AnimationColorItem[] m_ColorItemArray;

        /// <summary>
        /// Object's original color detail.
        /// </summary>
        private TargetColoringDetail m_TargetColoringDetail;

        /// <summary>
        /// Current color item, if exist.
        /// </summary>
        private AnimationColorItem m_CurrentColorItem;

        /// <summary>
        /// Contains Dispatch Timer Instance.
        /// </summary>
        private DispatcherTimer m_DispatchTimer;

        /// <summary>
        /// Current blink phase.
        /// </summary>        
        private Boolean m_FirstBlinkColor;

        /// <summary>
        /// The target control is parent of AnimateColor. 
        /// </summary>
        private FrameworkElement m_TargetCtrl;

        /// <summary>
        /// Parsed double value of current TagValue.
        /// </summary>
        private double m_ParsedTagValue;

        /// <summary>
        /// Storess the minimum blink rate supported.
        /// </summary>
        static readonly double MinimumBlinkRate = 0.25;
        /// <summary>
        /// List of animations.
        /// </summary>
        private List<AnimateColor> m_ColorAnimations = null;
        /// <summary>
        /// display where animations are running.
        /// </summary>
        private DisplaySettings m_DisplaySettings;
        /// <summary>
        /// Gets/Sets Blink rate for color change.
        /// </summary>
        private double blinkRate;
        private bool isPartOfGroup;
        public double BlinkRate
        {
            get
            {
                return blinkRate;
            }
            set
            {
                blinkRate = value;
            }
        }

        /// <summary>
        /// Creating instance of AnimateColor and initialize the original color details. 
        /// </summary>
        public AnimateColor()
        {
            m_TargetColoringDetail = new TargetColoringDetail();
        }

        /// <summary>
        /// Recursion flattens nested groups. Non-group compound children and Paths each get their
        /// own AnimateColor, which shares this display and blink rate.
        /// </summary>
        private void CreateColorAnimationList(ICompoundControl root)
        {
            //Animation will not directly inherit from framework element. so assigning animation using for.
            foreach (UIElement item in root.Children)
            {
                ICompoundControl template = item as ICompoundControl;
                if (template != null)
                {
                    if (template.IsGroup)
                    {
                        CreateColorAnimationList(template);
                    }
                    else
                    {
                        FrameworkElement element = item as FrameworkElement;
                        if (element != null)
                        {
                            AnimateColor animateColorObj = new AnimateColor();
                            animateColorObj.BlinkRate = this.BlinkRate;
                            var ramlResource = animateColorObj as IRamlResourceItem;
                            if (ramlResource != null)
                            {
                                ramlResource.InitializeRamlResource(m_DisplaySettings, element);
                            }
                            m_ColorAnimations.Add(animateColorObj);
                        }
                    }
                }
                //Assigning Animations to Inner Shapes / Path.
                Path pathObj = item as Path;
                if (pathObj != null)
                {
                    AnimateColor animateColorObj = new AnimateColor();
                    animateColorObj.BlinkRate = this.BlinkRate;
                    var ramlResource = animateColorObj as IRamlResourceItem;
                    if (ramlResource != null)
                    {
                        ramlResource.InitializeRamlResource(m_DisplaySettings, pathObj);
                    }
                    m_ColorAnimations.Add(animateColorObj);
                }
            }

        }

        public void InitializeRamlResource(DisplaySettings displaySettings, FrameworkElement parent)
        {
            m_TargetCtrl = parent;
            m_DisplaySettings = displaySettings;
            InitializeTransform();
        }
        /// <summary>
        /// Gets/Sets Color parameter has a valid tag value.
        /// </summary>
        private bool isTagValueValid;
        public bool IsTagValueValid 
        {
            get
            {
                return isTagValueValid;
            }
            set
            {
                isTagValueValid = value;
            }      
        }

        /// <summary>
        /// Is transform animation
        /// </summary>
        public bool IsTransformAnimation
        {
            get { return false; }
        }

        /// <summary>
        /// Apply animation order for color.
        /// </summary>
        public int ApplyAnimationOrder
        {
            get
            {
                return (int)AnimateUtils.AnimateSequence.Color;  
            }
        }

        /// <summary>
        /// Apply color animation for target control
        /// </summary>
        /// <param name="colorItemArray">Array of color item available on target control.</param>
        /// <param name="colorItem">Current color item applicable for current tag value.</param>
        public void ApplyAnimation(AnimationColorItem[] colorItemArray, AnimationColorItem colorItem)
        {
            if (colorItemArray == null)
                return;

            SolidColorBrush backColorBrush = null;

            Shape targetShape = m_TargetCtrl as Shape;
            if (targetShape != null)
            {
                backColorBrush = targetShape.Fill as SolidColorBrush;
            }

            if (colorItem == null)
            {                
                m_CurrentColorItem = null;
                ResetTimer();
                SetColor(m_TargetColoringDetail.ObjectOriginalBackColor, m_TargetColoringDetail.ObjectOriginalForeColor);
            }
            else
            {
                bool colorItemChanged = false;
                if (m_CurrentColorItem == null)
                {
                    colorItemChanged = true;
                }
                else
                {
                    // Colors are reapplied only when the matched range changes by name, compared
                    // case-insensitively. Repeated values in the same range leave a running blink
                    // undisturbed.
                    colorItemChanged = !FrameworkUtils.QuickStringEquals(colorItem.Name, m_CurrentColorItem.Name, true);
                }

                if (colorItemChanged)
                {
                    m_CurrentColorItem = colorItem;

                    Color backColor, foreColor;
                    DetermineColors(out backColor, out foreColor, false);
                    SetColor(backColor, foreColor);
                    if (NeedToBlink(colorItem))
                    {
                        StartTimer();
                    }
                    else
                    {
                        ResetTimer();
                    }
                }
            }
        }

        public void ApplyAnimation()
        {
            if (m_ColorItemArray == null)
                return;
            AnimationColorItem colorItem = FindColorItem(m_ParsedTagValue);
            ICompoundControl control = m_TargetCtrl as ICompoundControl;
            if (control != null)
            {
                if (control.IsGroup)
                {
                    // A group does not color itself: every leaf child receives the group's
                    // selected item. isPartOfGroup enables shading for each child.
                    foreach (var template in m_ColorAnimations)
                    {
                        if (template != null)
                        {
                            template.isPartOfGroup = true;
                            template.ApplyAnimation(m_ColorItemArray, colorItem);
                        }
                    }
                    return;
                }
            }
            if (colorItem == null)
            {
                m_CurrentColorItem = null;
                ResetTimer();
                SetColor(m_TargetColoringDetail.ObjectOriginalBackColor, m_TargetColoringDetail.ObjectOriginalForeColor);
            }
            else
            {
                bool colorItemChanged = false;
                if (m_CurrentColorItem == null)
                {
                    colorItemChanged = true;
                }
                else
                {
                    colorItemChanged = !FrameworkUtils.QuickStringEquals(colorItem.Name, m_CurrentColorItem.Name, true);
                }

                if (colorItemChanged)
                {
                    m_CurrentColorItem = colorItem;

                    Color backColor, foreColor;
                    DetermineColors(out backColor, out foreColor, false);
                    SetColor(backColor, foreColor);
                    if (NeedToBlink(colorItem))
                    {
                        StartTimer();
                    }
                    else
                    {
                        ResetTimer();
                    }
                }
            }
        }

        /// <summary>
        /// Check does the color need to blink based on color item.
        /// </summary>
        /// <param name="colorItem">Color item.</param>
        /// <returns>Does the color need to blink.</returns>
        static bool NeedToBlink(AnimationColorItem colorItem)
        {
            return
                FrameworkUtils.QuickStringEquals(colorItem.ForeBehavior, "blink", true) ||
                FrameworkUtils.QuickStringEquals(colorItem.BackBehavior, "blink", true);
        }

        /// <summary>
        /// Initialize the transform object from target control.
        /// </summary>
        private void InitializeTransform()
        {
            SolidColorBrush backColorBrush  = null;
            LinearGradientBrush gradientFillColorBrush = null;
            SolidColorBrush borderColorBrush = null;

            ICompoundControl control = m_TargetCtrl as ICompoundControl;
            if (control != null)
            {
                if (control.IsGroup)
                {
                    m_ColorAnimations = new List<AnimateColor>();
                    CreateColorAnimationList(control);
                }
                else
                {
                    backColorBrush = control.Fill as SolidColorBrush;
                    if (backColorBrush == null)
                    {
                        gradientFillColorBrush = control.Fill as LinearGradientBrush;
                    }
                    borderColorBrush = control.Stroke as SolidColorBrush;
                }
            }
            else
            {
                Shape targetShape = m_TargetCtrl as Shape;
                if (targetShape == null)
                {
                    return;
                }

                backColorBrush = targetShape.Fill as SolidColorBrush;
                if (backColorBrush == null)
                {
                    gradientFillColorBrush = targetShape.Fill as LinearGradientBrush;
                }
                borderColorBrush = targetShape.Stroke as SolidColorBrush;
            }

            // The array is sized to all Children, including ones that are not AnimationColorItem,
            // so its unused slots stay null.
            m_ColorItemArray = new AnimationColorItem[Children.Count];
            int index = 0;
            foreach (UIElement ctrEle in Children)
            {
                AnimationColorItem colorItem = ctrEle as AnimationColorItem;
                if (colorItem != null)
                {
                    m_ColorItemArray[index] = colorItem;
                    // Children that are not color items are skipped; a color item whose Value
                    // equals the previous kept item's overwrites that slot, so later duplicates
                    // win. The array therefore keeps null slots at its end, which FindColorItem
                    // treats as its end.
                    if (index <= 0 || m_ColorItemArray[index - 1].Value != colorItem.Value)
                    {
                        ++index;
                    }
                }
            }

            if (backColorBrush != null)
            {
                m_TargetColoringDetail.ObjectOriginalBackColor = backColorBrush.Color;
            }
            else if (gradientFillColorBrush != null)
            {
                GradientStopCollection gradientCollection = gradientFillColorBrush.GradientStops;
                System.Collections.Generic.IEnumerator<GradientStop> gradientlist = gradientCollection.GetEnumerator();
                // Only the first gradient stop is used as the original back color. A brush with no
                // stops would make Current invalid here.
                gradientlist.MoveNext();
                m_TargetColoringDetail.ObjectOriginalBackColor = gradientlist.Current.Color;
            }

            if (borderColorBrush != null)
            {
                m_TargetColoringDetail.ObjectOriginalForeColor = borderColorBrush.Color;
            }

            // The minimum is applied after the children are created, so a group's children receive
            // the unclamped BlinkRate. Each child clamps its own rate in its own
            // InitializeTransform.
            BlinkRate = Math.Max(MinimumBlinkRate, BlinkRate);
        }

        /// <summary>
        /// When TagValue Changes triggered and calls this function.
        /// </summary>
        /// <param name="dataItems">ObraTraDataItems</param>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem defaultProperty = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            IsTagValueValid = ObraTraDataItem.ParseTagValue(defaultProperty, out m_ParsedTagValue);

            // A non-numeric string value with quality 192 is still treated as valid, using the maximum value.
            if(!IsTagValueValid)
            {
                if (defaultProperty != null)
                {
                    if (defaultProperty.Value != null)
                    {
                        if (defaultProperty.Quality == 192
                            && defaultProperty.Value is string)
                        {
                            // Quality 192 together with a non-numeric string maps to
                            // double.MaxValue, which selects the highest range.
                            m_ParsedTagValue = double.MaxValue;
                            IsTagValueValid = true;
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Set Back and Fore Colors for Target
        /// </summary>
        /// <param name="backColor">BackColor should be applied</param>
        /// <param name="foreColor">ForeColor should be applied</param>
        private void SetColor(Color backColor, Color foreColor)
        {
            SolidColorBrush backColorBrush = null;
            LinearGradientBrush gradientFillColorBrush = null;
            SolidColorBrush borderColorBrush = null;

            ICompoundControl control = m_TargetCtrl as ICompoundControl;
            if (control != null)
            {
                backColorBrush = control.Fill as SolidColorBrush;
                if (backColorBrush == null)
                {
                    gradientFillColorBrush = control.Fill as LinearGradientBrush;
                }
                borderColorBrush = control.Stroke as SolidColorBrush;
            }
            else
            {
                Shape targetShape = m_TargetCtrl as Shape;
                if (targetShape != null)
                {
                    backColorBrush = targetShape.Fill as SolidColorBrush;
                    if (backColorBrush == null)
                    {
                        gradientFillColorBrush = targetShape.Fill as LinearGradientBrush;
                    }
                    borderColorBrush = targetShape.Stroke as SolidColorBrush;
                }
            }

            if (backColorBrush != null)
            {
                backColorBrush.Color = backColor;
            }
            else if (gradientFillColorBrush != null)
            {
                GradientStopCollection gradientCollection = gradientFillColorBrush.GradientStops;
                System.Collections.Generic.IEnumerator<GradientStop> gradientlist = gradientCollection.GetEnumerator();
                gradientlist.MoveNext();
                gradientlist.Current.Color = backColor;
            }

            if (borderColorBrush != null)
            {
                borderColorBrush.Color = foreColor;
            }
        }

        /// <summary>
        /// Begin the dispatch timer and invokes the TimerHandler.
        /// </summary>
        private void StartTimer()
        {
            if (m_DispatchTimer == null)
            {
                m_DispatchTimer = new DispatcherTimer();
                // the Interval determines delay between calling the handler
                m_DispatchTimer.Interval = new TimeSpan(0, 0, 0, 0, (int)(BlinkRate / 2 * 1000));
                // specify what handler to call when the Timer raises the 'Tick' event
                m_DispatchTimer.Tick += new EventHandler(TimerHandler);
            }

            if (!m_DispatchTimer.IsEnabled)
            {
                // start the Timer counting down
                // the Timer is a simple counter that raises a Tick event when it reaches zero
                m_DispatchTimer.Start();
            }
        }

        /// <summary>
        /// Reset the Value of dispatch Timer.
        /// </summary>
        private void ResetTimer()
        {
            if (m_DispatchTimer != null)
            {
                // Stop the DispatcherTimer
                m_DispatchTimer.Stop();
                // Blinking restarts on the on-phase, because the next tick passes !false as
                // blinkOn.
                m_FirstBlinkColor = false;
            }
        }

        /// <summary>
        /// Method invoked when the Timer reach a specified number of time interval.
        /// </summary>
        private void TimerHandler(object sender, EventArgs e)
        {
            Color backColor, foreColor;
            DetermineColors(out backColor, out foreColor, !m_FirstBlinkColor);
            SetColor(backColor, foreColor);
            
            m_FirstBlinkColor = !m_FirstBlinkColor;
        }

        /// <summary>
        /// Find Current Color Item based on the given value from ColorItemArray.
        /// </summary>
        /// <param name="tagValue">tagValue</param>
        /// <returns>AnimationColorItem</returns>
        AnimationColorItem FindColorItem(double tagValue)
        {
            if (m_ColorItemArray == null)
                return null;

            AnimationColorItem colorItem = null;

            if (!(m_ColorItemArray.Length > 0))
                return colorItem;

            for (int index = 0; index < m_ColorItemArray.Length; index++)
            {
                // The first null slot ends the usable items, as left by the packing in
                // InitializeTransform.
                if (m_ColorItemArray[index] == null)
                    break;

                // Items are expected in ascending Value order: an item matches when the value is
                // at or above its Value and below the next item's. With Values 0, 50, 100, a value
                // of 75 picks 50, and a value below 0 matches nothing.
                if (tagValue >= m_ColorItemArray[index].Value)
                {
                    // The last filled slot has no upper bound, whether it is the last array slot
                    // or is followed by a null slot.
                    if (index == (m_ColorItemArray.Length - 1) ||
                        m_ColorItemArray[index + 1] == null ||
                        tagValue < m_ColorItemArray[index + 1].Value)
                    {
                        colorItem = m_ColorItemArray[index];
                        break;
                    }
                }
            }

            return colorItem;
        }

        /// <summary>
        /// Determine the Back and Fore Colors for the current color item
        /// </summary>
        /// <param name="backColor">BackColor should be applied</param>
        /// <param name="foreColor">ForeColor should be applied</param>
        /// <param name="blinkOn">Calculate the colors for blink rate on?</param>
        private void DetermineColors(out Color backColor, out Color foreColor, bool blinkOn)
        {
            foreColor = blinkOn ? FrameworkUtils.ConvertColorFromString(m_CurrentColorItem.ForeColor2) :
                m_CurrentColorItem.FillColorMode == AnimationColorItem.FillStyle.Original ? m_TargetColoringDetail.ObjectOriginalForeColor :
                FrameworkUtils.ConvertColorFromString(m_CurrentColorItem.ForeColor1);

            // A transparent original fill stays transparent in every state, including blink, so
            // hidden shapes are not painted.
            if (m_TargetColoringDetail.ObjectOriginalBackColor == Colors.Transparent)
            {
                backColor = Colors.Transparent;
            }
            else
            {
                if (blinkOn)
                {
                    backColor = FrameworkUtils.ConvertColorFromString(m_CurrentColorItem.BackColor2);
                    // In the blink on-phase, shading applies only to group members whose mode is
                    // Original or Inherit. Shaded mode is not shaded in this phase.
                    if ((m_CurrentColorItem.FillColorMode == AnimationColorItem.FillStyle.Original || m_CurrentColorItem.FillColorMode == AnimationColorItem.FillStyle.Inherit) && isPartOfGroup)
                    {
                        backColor = GetShadedColor(m_TargetColoringDetail.ObjectOriginalBackColor, backColor);
                    }
                }
                else
                {
                    backColor = FrameworkUtils.ConvertColorFromString(m_CurrentColorItem.BackColor1);
                    if (m_CurrentColorItem.FillColorMode == AnimationColorItem.FillStyle.Original)
                    {
                        backColor = m_TargetColoringDetail.ObjectOriginalBackColor;
                    }
                    else if (m_CurrentColorItem.FillColorMode == AnimationColorItem.FillStyle.Shaded)
                    {
                        backColor = (isPartOfGroup) ? GetShadedColor(m_TargetColoringDetail.ObjectOriginalBackColor, backColor) : backColor;
                    } 
                }
            }
        }

        private static Color GetShadedColor(Color original, Color target)
        {
            Color shadedColor = original;

            Byte averageBrightness;
            Boolean shadedColorCalculated = true;

            // Black, white and transparent are returned unchanged rather than shaded.
            if (original == Colors.Black || original == Colors.White || original == Colors.Transparent)
            {
                shadedColorCalculated = false;
            }

            if (shadedColorCalculated)
            {
                // The average brightness of the original color picks the blend. For example, an
                // average of 64 blends black toward the target by 500/1000. An average of 192
                // blends the target toward white by 500/1000.
                averageBrightness = (Byte)((original.R + original.G + original.B) / 3);

                shadedColor = (averageBrightness < 128)
                    ? GetInterpolatedColor(Colors.Black, target, 1000 * averageBrightness / 128)
                    : GetInterpolatedColor(target, Colors.White, 1000 * (averageBrightness - 128) / 128);
            }


            return shadedColor;
        }

        /// <summary>
        /// Function to interpolate between two colors
        /// </summary>
        /// <param name="from">starting color</param>
        /// <param name="to">end color</param>
        /// <param name="mills">byte factor between 0 - 1000</param>
        /// <returns>interpolated color</returns>
        private static Color GetInterpolatedColor(Color from, Color to, int mills)
        {

            if (mills == 0)
                return from;

            if (mills == 1000)
                return to;

            mills = Math.Min(Math.Max(mills, 0), 1000);

            // Each channel difference may be negative, but the result always stays between the two
            // channel values, so the byte cast does not wrap. For example, from 200 to 100 at 250
            // mills gives 200 - 25 = 175.
            byte rWeight = (byte)(from.R + (mills * (to.R - from.R) / 1000));
            byte gWeight = (byte)(from.G + (mills * (to.G - from.G) / 1000));
            byte bWeight = (byte)(from.B + (mills * (to.B - from.B) / 1000));

            // Alpha is always opaque, whatever the alpha of the inputs.
            return new Color() { A = 255, R = rWeight, G = gWeight, B = bWeight };
        }


       
       

        #region IAnimate Members


        /// <summary>
        /// Does this animation require a connection?
        /// </summary>
        public bool IsRequireConnection
        {
            get { return true; }
        }

        #endregion

        /// <summary>
        /// Compare two animations based on the apply animation order.
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo(IAnimate other)
        {
            return this.ApplyAnimationOrder.CompareTo(other.ApplyAnimationOrder);
        }
    }
}
