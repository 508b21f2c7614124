using System;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using ObraTra.Client.API;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Collections.Generic;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Scales a shape's width around an anchor from a tag value. For a group, it builds child
    /// animations and drives them with the group's anchor so the whole group shrinks as one.
    /// </summary>
    public class AnimateWidth : Panel, IAnimationTagValueRange, IAnimate
    {
        #region Enumerations

        private enum AnchorType
        {
            Left,
            Center,
            Right,
        }

        #endregion


        #region Private data.

        private AnchorType m_Anchor;
        private FrameworkElement m_TargetCtrl;
        private double m_HorizontalMinPercentage;
        private double m_HorizontalMaxPercentage;
        private MatrixTransform m_MatrixTransform;
        private List<IAnimate> m_WidthAnimations;
        private double m_AnchorX;
        private Rect m_OriginalBounds;
        private DisplaySettings m_DisplaySettings;
        private double m_ParsedTagValue;

        #endregion

        #region Public properties

        #region HorizontalChangeMin
        /// <summary>
        /// Minimum horizontal change when TagMin is 0%
        /// </summary>
        public double HorizontalChangeMin
        {
            get;
            set;
        }
        #endregion

        #region HorizontalChangeMax
        /// <summary>
        /// Maximum horizontal change when TagMax is 100%
        /// </summary>
        public double HorizontalChangeMax
        {
            get;
            set;
        }
        #endregion

        #region Anchor
        /// <summary>
        /// The horizontal position that is unanimating
        /// </summary>
        public string Anchor
        {
            get;
            set;
        }
        #endregion

        #region TagMinValue
        /// <summary>
        /// Tag value when it's 0%
        /// </summary>
        public double TagMinValue
        {
            get;
            set;
        }
        #endregion

        #region TagMaxValue
        /// <summary>
        /// Tag value when it's 100%
        /// </summary>
        public double TagMaxValue
        {
            get;
            set;
        }
        #endregion
        #endregion // Public properties

        #region Private helper methods

        /// <summary>
        /// Walks nested groups recursively. Each non-group compound child (a box) gets its own
        /// AnimateWidth, and each Path gets an AnimateWidthByTransform. All of them are created
        /// with this object's display settings.
        /// </summary>
        private void CreateWidthAnimationList(ICompoundControl root)
        {
            foreach (UIElement element in root.Children)
            {
                ICompoundControl groupOrBox = element as ICompoundControl;
                if (groupOrBox != null)
                {
                    if (groupOrBox.IsGroup)
                    {
                        CreateWidthAnimationList(groupOrBox);
                    }
                    else
                    {
                        FrameworkElement box = element as FrameworkElement;
                        if (element != null)
                        {
                            AnimateWidth animationWidth = new AnimateWidth();

                            IRamlResourceItem resourceItem = animationWidth;
                            if (resourceItem != null)
                            {
                                resourceItem.InitializeRamlResource(m_DisplaySettings, box);
                            }

                            m_WidthAnimations.Add(animationWidth);
                        }
                    }
                }

                // This check runs separately from the compound check above, so an element that is
                // both would be added twice.
                Path path = element as Path;
                if (path != null)
                {
                    AnimateWidthByTransform animationWidth = new AnimateWidthByTransform();

                    IRamlResourceItem resourceItem = animationWidth;
                    if (resourceItem != null)
                    {
                        resourceItem.InitializeRamlResource(m_DisplaySettings, path);
                    }

                    m_WidthAnimations.Add(animationWidth);
                }
            }
        }

        private void InitializeTransform()
        {
            ICompoundControl compoundObject = m_TargetCtrl as ICompoundControl;

            if (compoundObject != null)
            {
                // Find out the anchor position

                Rect bounds = compoundObject.Bounds;
                // Empty bounds, or an Anchor other than "left", "center" or "right"
                // (case-sensitive), leaves the anchor at Left with an x of 0.
                if (!bounds.IsEmpty)
                {
                    if (String.Compare("left", Anchor, StringComparison.Ordinal) == 0)
                    {
                        m_Anchor = AnchorType.Left;
                        m_AnchorX = bounds.Left;
                    }
                    else if (String.Compare("center", Anchor, StringComparison.Ordinal) == 0)
                    {
                        m_Anchor = AnchorType.Center;
                        m_AnchorX = (bounds.Left + bounds.Right) / 2;
                    }
                    else if (String.Compare("right", Anchor, StringComparison.Ordinal) == 0)
                    {
                        m_Anchor = AnchorType.Right;
                        m_AnchorX = bounds.Right;
                    }
                }

                if (compoundObject.IsGroup)
                {
                    CreateWidthAnimationList(compoundObject);

                    // Saved so the group's bounding rectangle can be recomputed from its original
                    // size on every update.
                    m_OriginalBounds = bounds;
                }
                else
                {
                    // Match the width ratio to TransformGroup

                    TransformGroup group = m_TargetCtrl.GetValue(FrameworkElement.RenderTransformProperty) as TransformGroup;
                    if (group == null)
                    {
                        group = new TransformGroup();
                        m_TargetCtrl.SetValue(FrameworkElement.RenderTransformProperty, group);
                    }

                    // Reuses a MatrixTransform already at index 0, so repeated initialization does
                    // not stack transforms.
                    if (group.Children.Count > 0)
                    {
                        m_MatrixTransform = group.Children[0] as MatrixTransform;
                    }

                    if (m_MatrixTransform == null)
                    {
                        // Move Canvas.Left and Canvas.Top to matrix.

                        m_MatrixTransform = new MatrixTransform();
                        Matrix matrix = m_MatrixTransform.Matrix;
                        matrix.OffsetX = AnimateUtils.GetCanvasPosition(m_TargetCtrl, Canvas.LeftProperty);
                        matrix.OffsetY = AnimateUtils.GetCanvasPosition(m_TargetCtrl, Canvas.TopProperty);
                        m_MatrixTransform.Matrix = matrix;

                        m_TargetCtrl.SetValue(Canvas.LeftProperty, 0.0);
                        m_TargetCtrl.SetValue(Canvas.TopProperty, 0.0);

                        // Index 0 is where ApplyAnimation(double, double) looks for this
                        // transform.
                        group.Children.Insert(0, m_MatrixTransform);
                    }
                }

                // The configured values are percentages. For example, HorizontalChangeMax = 150
                // gives a ratio of 1.5.
                m_HorizontalMinPercentage = HorizontalChangeMin / 100;
                m_HorizontalMaxPercentage = HorizontalChangeMax / 100;
            }
        }

        #endregion // Private helper methods

        #region Constructor

        public AnimateWidth()
        {
            IsTagMinValid = true;
            IsTagMaxValid = true;
            m_WidthAnimations = new List<IAnimate>();
        }

        #endregion // Constructor

        #region Public methods
        
        /// <summary>
        /// Called by a parent group with the parent's anchor x. The ratio multiplies the current
        /// matrix, so calls compound on each other.
        /// </summary>
        public void ApplyAnimation(double widthRatio, double anchorX)
        {
            // The input width can't be negative.

            widthRatio = Math.Max(0, widthRatio);

            ICompoundControl compoundObject = m_TargetCtrl as ICompoundControl;

            if (compoundObject != null)
            {
                TransformGroup group = m_TargetCtrl.GetValue(FrameworkElement.RenderTransformProperty) as TransformGroup;

                if (group != null)
                {
                    // Expects the group's first transform to be the MatrixTransform inserted
                    // during initialization.
                    MatrixTransform transform = group.Children[0] as MatrixTransform;

                    if (transform != null)
                    {
                        Matrix widthMatrix = transform.Matrix;
                        if (widthRatio == 0)
                        {
                            // A zero scale cannot be undone by later multiplication, because any
                            // ratio times 0 is still 0.
                            widthMatrix.M11 = 0;
                            widthMatrix.M22 = 0;
                            widthMatrix.OffsetX = -100; // Put the group out of the canvas to hide.
                        }
                        else
                        {
                            widthMatrix.M11 *= widthRatio;
                            widthMatrix.M21 *= widthRatio;
                            // Scales about anchorX: a point at x maps to anchorX + (x - anchorX) *
                            // r. Example: offset 100, anchor 0, ratio 0.5 gives 50.
                            widthMatrix.OffsetX = widthMatrix.OffsetX * widthRatio + anchorX * (1 - widthRatio);
                        }

                        transform.Matrix = widthMatrix;
                    }
                }
            }
        }
        #endregion // Public methods

        #region ITagValueUpdateSubscriber Members

        /// <summary>
        /// Control is informed of a tag value change by the containing RamlPage.  All tag value updates
        /// (including RealTime and Simulated) will arrive via this callback.
        /// </summary>
        /// <param name="dataItems"></param>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            var dataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            IsTagValueValid = ObraTraDataItem.ParseTagValue(dataItem, out m_ParsedTagValue);

            if (MinMaxType == AnimateUtils.MinMaxEnumType.Tag)
            {
                if (dataItem.PropertyBag != null)
                {
                    AnimateUtils.SetMinMax(dataItem, this);
                }
            }
            
            // Equal limits would divide by zero when the ratio is computed, so they mark the value
            // invalid.
            IsTagValueValid = ((IsTagValueValid && IsTagMaxValid) && IsTagMinValid) && ((TagMaxValue != TagMinValue));
        }


        /// <summary>
        /// Determines whether if this control requires tag connection.
        /// </summary>
        public bool IsRequireConnection
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region IRamlResourceItem Members

        public void InitializeRamlResource(DisplaySettings displaySettings, FrameworkElement parent)
        {
            m_DisplaySettings = displaySettings;
            m_TargetCtrl = parent;
            InitializeTransform();
        }

        #endregion

        #region IAnimationTagValueRange Members

        /// <summary>
        /// Set tag's minimum value
        /// </summary>
        /// <param name="value"></param>
        public void SetTagMinValue(double value)
        {
            TagMinValue = value;
        }

        /// <summary>
        /// Set tag value's maximum value
        /// </summary>
        /// <param name="value"></param>
        public void SetTagMaxValue(double value)
        {
            TagMaxValue = value;
        }

        #endregion

        #region IAnimationTagValueRange Members

        /// <summary>
        /// Indicates whether tag value min boundary value is valid or invalid. 
        /// </summary>
        public bool IsTagMinValid
        {
            get;
            set;
        }

        /// <summary>
        /// Indicates whether tag value max boundary value is valid or invalid. 
        /// </summary>
        public bool IsTagMaxValid
        {
            get;
            set;
        }

        /// <summary>
        /// Inidicates whether we should use static min/max or tag values
        /// </summary>
        public AnimateUtils.MinMaxEnumType MinMaxType
        {
            get;
            set;
        }
        #endregion

        #region IComparable<IAnimate> Members

        public int CompareTo(IAnimate other)
        {
            return ApplyAnimationOrder.CompareTo(other.ApplyAnimationOrder);
        }

        #endregion

        #region IAnimate Members

        /// <summary>
        /// parsed tag value is valid or not
        /// </summary>
        public bool IsTagValueValid
        {
            get;
            set;
        }

        /// <summary>
        /// Returns wether this animation deal with transformation of UI element.
        /// 
        /// If it's true, the argument of ApplyAnimation() is percentage of the amount of animation to do.
        /// If it's false, the argument of ApplyAnimation() is a boolean.
        /// </summary>
        public bool IsTransformAnimation
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Apply animation orders 
        /// </summary>
        public int ApplyAnimationOrder
        {
            get
            {
                // Runs first, before other transform animations such as the vertical move (3).
                return 1;
            }
        }

        /// <summary>
        /// Apply visual attribute change of target UIElement based on data controlled by this object.
        /// </summary>
        public void ApplyAnimation()
        {
            // Guards the division. When min equals max, the width is left unchanged.
            if (TagMaxValue - TagMinValue != 0)
            {
                m_ParsedTagValue = AnimateUtils.CheckRangeForTagValue(TagMinValue, TagMaxValue, m_ParsedTagValue);
                // Example: change 50%..100%, tag 0..10 and value 5 give 0.5 + 0.5 * 5 / 10 = 0.75.
                double widthRatio = m_HorizontalMinPercentage +
                                    (m_HorizontalMaxPercentage - m_HorizontalMinPercentage) * (m_ParsedTagValue - TagMinValue) / (TagMaxValue - TagMinValue);

                widthRatio = Math.Max(widthRatio, 0);

                if (widthRatio >= 0)
                {
                    ICompoundControl compoundObject = m_TargetCtrl as ICompoundControl;

                    if (compoundObject != null)
                    {
                        if (compoundObject.IsGroup)
                        {
                            // Children scale about the group's anchor, not their own, so the group
                            // keeps its layout as it shrinks.
                            foreach (IAnimate iAnimate in m_WidthAnimations)
                            {
                                AnimateWidthByTransform animationWidthByTransform = iAnimate as AnimateWidthByTransform;
                                if (animationWidthByTransform != null)
                                {
                                    animationWidthByTransform.ApplyAnimation(widthRatio, m_AnchorX);
                                }
                                else
                                {
                                    AnimateWidth animationWidth = iAnimate as AnimateWidth;
                                    if (animationWidth != null)
                                    {
                                        animationWidth.ApplyAnimation(widthRatio, m_AnchorX);
                                    }
                                }
                            }

                            // Apply the width change to the bounding box of the compound object also.
                            if (!m_OriginalBounds.IsEmpty)
                            {
                                double left = m_OriginalBounds.X;
                                if (m_Anchor == AnchorType.Center)
                                {
                                    // Keeps the center fixed. Example: left 0, right 100 and ratio
                                    // 0.5 give left = (100 - 50) / 2 = 25.
                                    left = (m_OriginalBounds.Left + m_OriginalBounds.Right - m_OriginalBounds.Width * widthRatio) / 2;
                                }
                                else if (m_Anchor == AnchorType.Right)
                                {
                                    // Keeps the right edge fixed. Example: x 0, width 100 and
                                    // ratio 0.5 give left = 50.
                                    left = m_OriginalBounds.X + m_OriginalBounds.Width * (1 - widthRatio);
                                }

                                // Consider the change of Y value also.
                                Rect rectTag;
                                // The Tag may hold a Rect already updated by another animation, so
                                // its Y and height are kept while width and left are recomputed.
                                if (m_TargetCtrl.Tag is Rect)
                                {
                                    rectTag = (Rect) m_TargetCtrl.Tag;
                                }
                                else
                                {
                                    rectTag = m_OriginalBounds;
                                }

                                // Set it to Tag directly, because width of AnimateBox is controlled by the scale transform.
                                m_TargetCtrl.Tag = new Rect(left, rectTag.Y, rectTag.Width * widthRatio, rectTag.Height);
                            }
                        }
                        else
                        {
                            // Multiplies the current matrix, so each update compounds on the
                            // previous scale instead of applying an absolute width.
                            Matrix widthMatrix = m_MatrixTransform.Matrix;
                            widthMatrix.M11 *= widthRatio;
                            widthMatrix.M21 *= widthRatio;
                            widthMatrix.OffsetX = widthMatrix.OffsetX * widthRatio + m_AnchorX * (1 - widthRatio);

                            m_MatrixTransform.Matrix = widthMatrix;
                        }
                    }
                }
            }
        }
        #endregion // IAnimate Members
    }

}
