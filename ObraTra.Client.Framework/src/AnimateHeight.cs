using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using System.Windows.Shapes;
using System.Windows.Controls.Primitives;
using ObraTra.Client.API;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Scales a target's height from a live value. A group is handled by building one child
    /// animation per non-group member and driving them all with the same ratio and anchor; a single
    /// control is scaled through a matrix at the head of its render transform group.
    /// </summary>
    public class AnimateHeight : Panel, IAnimationTagValueRange, IAnimate, ITagValueUpdateSubscriber, IRamlResourceItem,
        IComparable<IAnimate>
    {
        public double VerticalChangeMin { get; set; }
        public double VerticalChangeMax { get; set; }
        public string Anchor { get; set; }

        public double TagMinValue { get; set; }
        public double TagMaxValue { get; set; }

        /// <summary>
        /// Called by a parent group's animation. Negative ratios are raised to zero. Only the first
        /// child of the render transform group is touched, so this relies on InitializeTransform of
        /// this instance having put a MatrixTransform there.
        /// </summary>
        public void ApplyAnimation(double heightRatio, double anchorY)
        {
            heightRatio = Math.Max(0.0, heightRatio);
            var targetContent = m_TargetCtrl as ICompoundControl;
            if (targetContent != null)
            {
                var transformGroup = m_TargetCtrl.GetValue(FrameworkElement.RenderTransformProperty) as TransformGroup;
                if (transformGroup != null)
                {
                    var matTransform = transformGroup.Children[0] as MatrixTransform;
                    if (matTransform != null)
                    {
                        Matrix mat = matTransform.Matrix;
                        // A zero ratio collapses the element to nothing and moves it up by 100
                        // rather than scaling in place.
                        if (heightRatio == 0.0)
                        {
                            mat.M11 = 0.0;
                            mat.M22 = 0.0;
                            mat.OffsetY = -100;
                        }
                        else
                        {
                            // Scales in place, so each call compounds on the matrix left by the
                            // previous call instead of starting from the original values.
                            mat.M12 *= heightRatio;
                            mat.M22 *= heightRatio;
                            // Keeps anchorY fixed: a point at y maps to y*r + anchorY*(1-r). For
                            // example, with anchorY 200, offset 100 and ratio 0.5 the new offset
                            // is 150.
                            mat.OffsetY = mat.OffsetY*heightRatio + anchorY*(1.0 - heightRatio);
                        }
                        matTransform.Matrix = mat;
                    }
                }
            }
        }

        /// <summary>
        /// This function is used to make a concreate list of animations that will be used
        /// for animating.  This function is called only if the animation is attached to a group.
        /// </summary>
        private void CreateHeightAnimationList(ICompoundControl root)
        {
            // Walks the group depth first, so nested groups add their leaves to the same flat
            // list.
            foreach (UIElement childElement in root.Children)
            {
                var childGroup = childElement as ICompoundControl;
                if (childGroup != null)
                {
                    if (childGroup.IsGroup)
                    {
                        CreateHeightAnimationList(childGroup);
                    }
                    else
                    {
                        var fe = childElement as FrameworkElement;
                        if (childElement != null)
                        {
                            var animateChild = new AnimateHeight();
                            IRamlResourceItem iri = animateChild;
                            if (iri != null)
                            {
                                iri.InitializeRamlResource(m_DisplaySettings, fe);
                            }
                            m_HeightAnimations.Add(animateChild);
                        }
                    }
                }
                // A Path gets its own transform-based animation. This check runs for every child,
                // including those already handled as compound controls above.
                var pathString = childElement as Path;
                if (pathString != null)
                {
                    var animateChild = new AnimateHeightByTransform();
                    IRamlResourceItem iri = animateChild;
                    if (iri != null)
                    {
                        iri.InitializeRamlResource(m_DisplaySettings, pathString);
                    }
                    m_HeightAnimations.Add(animateChild);
                }
            }
        }
        private enum AnchorType
        {
            Top = 0,
            Middle = 1,
            Bottom = 2
        }

        private AnchorType m_Anchor;
        private FrameworkElement m_TargetCtrl;
        private double m_VerticalMinPercentage;
        private double m_VerticalMaxPercentage;
        private double m_ParsedTagValue;
        private MatrixTransform m_MatrixTransform;
        private List<IAnimate> m_HeightAnimations;
        private double m_AnchorY;
        private Rect m_OriginalBounds;
        private DisplaySettings m_DisplaySettings;

        private void InitializeTransform()
        {
            var root = m_TargetCtrl as ICompoundControl;
            if (root != null)
            {
                var bounds = root.Bounds;

                // The anchor name is matched case-insensitively. An unmatched or null name leaves
                // Top and an anchor Y of zero.
                if (string.Compare("top", Anchor, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    m_Anchor = AnchorType.Top;
                    m_AnchorY = bounds.Top;
                }
                else if (string.Compare("middle", Anchor, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    m_Anchor = AnchorType.Middle;
                    m_AnchorY = (bounds.Top + bounds.Bottom) / 2;
                }
                else if (string.Compare("bottom", Anchor, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    m_Anchor = AnchorType.Bottom;
                    m_AnchorY = bounds.Bottom;
                }

                // A group records its bounds here; the rectangle stored in Tag is later derived
                // from them.
                if (root.IsGroup)
                {
                    m_HeightAnimations = new List<IAnimate>();
                    CreateHeightAnimationList(root);
                    m_OriginalBounds = bounds;
                }
                else
                {
                    TransformGroup transformGroup = m_TargetCtrl.GetValue(FrameworkElement.RenderTransformProperty) as TransformGroup;
                    if (transformGroup == null)
                    {
                        transformGroup = new TransformGroup();
                        m_TargetCtrl.SetValue(FrameworkElement.RenderTransformProperty, transformGroup);
                    }

                    // The matrix must stay at index 0, because ApplyAnimation(double, double)
                    // reads only Children[0].
                    if (transformGroup.Children.Count > 0)
                    {
                        m_MatrixTransform = transformGroup.Children[0] as MatrixTransform;
                    }
                    if (m_MatrixTransform == null)
                    {
                        // Canvas.Left and Canvas.Top are moved into the matrix offset and reset to
                        // zero, so the matrix alone places the element and vertical scaling pivots
                        // on a known offset.
                        m_MatrixTransform = new MatrixTransform();
                        Matrix mat = m_MatrixTransform.Matrix;
                        mat.OffsetX = AnimateUtils.GetCanvasPosition(m_TargetCtrl, Canvas.LeftProperty);
                        mat.OffsetY = AnimateUtils.GetCanvasPosition(m_TargetCtrl, Canvas.TopProperty);
                        m_MatrixTransform.Matrix = mat;
                        m_TargetCtrl.SetValue(Canvas.LeftProperty, 0.0);
                        m_TargetCtrl.SetValue(Canvas.TopProperty, 0.0);
                        transformGroup.Children.Insert(0, m_MatrixTransform);
                    }
                }
            }
            // Settings are given in percent, so a setting of 50 becomes 0.5.
            m_VerticalMinPercentage = (VerticalChangeMin / 100);
            m_VerticalMaxPercentage = (VerticalChangeMax / 100);
        }

        public AnimateHeight()
        {
            IsTagMinValid = true;
            IsTagMaxValid = true;
        }

        #region IRamlResourceItem Members

        public void InitializeRamlResource(DisplaySettings displaySettings, FrameworkElement parent)
        {
            m_TargetCtrl = parent;
            m_DisplaySettings = displaySettings;
            InitializeTransform();
        }

        #endregion

        #region IValueRange Members

        public void SetTagMinValue(double value)
        {
            TagMinValue = value;
        }

        public void SetTagMaxValue(double value)
        {
            TagMaxValue = value;
        }

        public bool IsTagMinValid { get; set; }

        public bool IsTagMaxValid { get; set; }

        public AnimateUtils.MinMaxEnumType MinMaxType { get; set; }

        #endregion
        #region ITagValueUpdateSubscriber Members

        /// <summary>
        /// The value parsed here is kept for ApplyAnimation. With Tag-sourced limits, a value is
        /// flagged invalid when either limit is invalid or the two limits are equal, which would
        /// divide by zero.
        /// </summary>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem dataItemNative = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
           
            IsTagValueValid = ObraTraDataItem.ParseTagValue(dataItemNative, out m_ParsedTagValue);
            

            if (this.MinMaxType == AnimateUtils.MinMaxEnumType.Tag)
            {
                // Limits are read from the data only when a property bag is present; otherwise the
                // previous limits remain.
                bool isDataBag = dataItemNative.PropertyBag != null;
                if (isDataBag)
                {
                    AnimateUtils.SetMinMax(dataItemNative, this);
                }
            }
            this.IsTagValueValid = this.IsTagValueValid && IsTagMaxValid && IsTagMinValid && (TagMaxValue != TagMinValue);
            
        }

        public bool IsRequireConnection
        {
            get
            {
                return true;
            }
        }

        #endregion
        #region IComparable<IAnimate> Members

        public int CompareTo(IAnimate other)
        {
            return ApplyAnimationOrder.CompareTo(other.ApplyAnimationOrder);
        }

        #endregion

        #region IAnimate Members

        public bool IsTagValueValid { get; set; }

        public bool IsTransformAnimation
        {
            get
            {
                return true;
            }
        }

        public int ApplyAnimationOrder
        {
            get
            {
                return 0;
            }
        }

        public void ApplyAnimation()
        {
            // Equal limits would divide by zero, so the value is left unchanged.
            if (TagMaxValue - TagMinValue != 0.0)
            {
                m_ParsedTagValue = AnimateUtils.CheckRangeForTagValue(TagMinValue, TagMaxValue, m_ParsedTagValue);
                // Linear map from the tag range onto the percentage range. For example, with tag
                // 0..200, value 50 and percentages 0.2..1.0, the ratio is 0.2 + 0.8*0.25 = 0.4.
                double ratio = m_VerticalMinPercentage + (m_VerticalMaxPercentage - m_VerticalMinPercentage) * (m_ParsedTagValue - TagMinValue) / (TagMaxValue - TagMinValue);
                ratio = Math.Max(ratio, 0.0);
                if (ratio >= 0.0)
                {
                    var root = m_TargetCtrl as ICompoundControl;
                    if (root != null)
                    {
                        if (root.IsGroup)
                        {
                            // Only AnimateHeightByTransform and AnimateHeight children respond.
                            // The same group anchor Y is passed to every child.
                            foreach (IAnimate animLine in m_HeightAnimations)
                            {
                                var animByTransform = animLine as AnimateHeightByTransform;
                                if (animByTransform != null)
                                {
                                    animByTransform.ApplyAnimation(ratio, m_AnchorY);
                                }
                                else
                                {
                                    var animByHeight = animLine as AnimateHeight;
                                    if (animByHeight != null)
                                    {
                                        animByHeight.ApplyAnimation(ratio, m_AnchorY);
                                    }
                                }
                            }
                            if (!m_OriginalBounds.IsEmpty)
                            {
                                double top = m_OriginalBounds.Y;

                                if (m_Anchor == AnchorType.Middle)
                                {
                                    // Keeps the vertical centre fixed. For example, with top 0,
                                    // bottom 100 and ratio 0.5, the new top is (0+100-50)/2 = 25.
                                    top = (m_OriginalBounds.Top + m_OriginalBounds.Bottom - m_OriginalBounds.Height * ratio) / 2.0;
                                }
                                else if (m_Anchor == AnchorType.Bottom)
                                {
                                    top = m_OriginalBounds.Y + m_OriginalBounds.Height * (1.0 - ratio);
                                }
                                // Publishes the scaled group bounds through Tag, leaving the
                                // original X and width unchanged.
                                m_TargetCtrl.Tag = new Rect(m_OriginalBounds.X, top, m_OriginalBounds.Width, m_OriginalBounds.Height * ratio);
                            }
                        }
                        else
                        {
                            // This matrix is multiplied by the ratio on every update, so repeated
                            // updates compound rather than using the original matrix.
                            Matrix mat = m_MatrixTransform.Matrix;
                            mat.M12 *= ratio;
                            mat.M22 *= ratio;
                            mat.OffsetY = mat.OffsetY*ratio+m_AnchorY*(1.0-ratio);
                            m_MatrixTransform.Matrix = mat;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
