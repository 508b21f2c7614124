using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ObraTra.Client.API;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Slides its target horizontally in proportion to a live value. A group target fans the offset
    /// out to one child animation per leaf element and Path, while a single element is moved
    /// through a MatrixTransform it owns.
    /// </summary>
    public class AnimateHorizontalPosition : Panel, IAnimationTagValueRange, IAnimate, IRamlResourceItem, IComparable<IAnimate>
    {
        private FrameworkElement m_TargetCtrl;
        private double m_ParsedTagValue;
        private List<IAnimate> m_HorizontalPositionAnimations;
        private Rect m_OriginalBounds;
        private MatrixTransform m_MatrixTransform;
        private DisplaySettings m_DisplaySettings;
        public double HorizontalOffsetMin { get; set; }
        public double HorizontalOffsetMax { get; set; }
        public double TagMinValue { get; set; }
        public double TagMaxValue { get; set; }

        /// <summary>
        /// Must run after m_TargetCtrl and m_DisplaySettings are set, since child animations are
        /// created with the same display settings.
        /// </summary>
        private void InitializeTransform()
        {
            var compoundControl = m_TargetCtrl as ICompoundControl;
            if (compoundControl != null)
            {
                // have to do this as compute is different for group and element
                if (compoundControl.IsGroup)
                {
                    // Kept as the starting rectangle used by ApplyAnimation when the group's Tag
                    // does not yet hold a Rect.
                    m_OriginalBounds = compoundControl.Bounds;

                    // create group animation list
                    m_HorizontalPositionAnimations = new List<IAnimate>();
                    CreateHorizontalPositionAnimationList(compoundControl);
                }
                else
                {
                    var transformGroup = m_TargetCtrl.GetValue(UIElement.RenderTransformProperty) as TransformGroup;
                    if (transformGroup == null)
                    {
                        transformGroup = new TransformGroup();
                        m_TargetCtrl.SetValue(UIElement.RenderTransformProperty, transformGroup);
                    }
                    
                    // Only a MatrixTransform at index 0 is reused; any other first child leaves
                    // m_MatrixTransform null, so a new matrix is inserted ahead of it.
                    if (transformGroup.Children.Count > 0)
                    {
                        m_MatrixTransform = transformGroup.Children[0] as MatrixTransform;
                    }
                   
                    if (m_MatrixTransform == null)
                    {
                        m_MatrixTransform = new MatrixTransform();
                        var origMatrix = m_MatrixTransform.Matrix;
                        // The Canvas position moves into the matrix offset and Canvas.Left/Top are
                        // zeroed, so the element stays where it was while the offset becomes the
                        // single place that holds its position. For example, Left 40 and Top 10
                        // become OffsetX 40 and OffsetY 10.
                        origMatrix.OffsetX = AnimateUtils.GetCanvasPosition(m_TargetCtrl, Canvas.LeftProperty);
                        origMatrix.OffsetY = AnimateUtils.GetCanvasPosition(m_TargetCtrl, Canvas.TopProperty);
                        m_MatrixTransform.Matrix = origMatrix;

                        m_TargetCtrl.SetValue(Canvas.LeftProperty, 0.0);
                        m_TargetCtrl.SetValue(Canvas.TopProperty, 0.0);

                        // Inserted at index 0 because the group-level ApplyAnimation(double) looks
                        // for the MatrixTransform only at Children[0].
                        transformGroup.Children.Insert(0, m_MatrixTransform);
                    }
                }
            }
        }

        /// <summary>
        /// Walks nested groups recursively, so every leaf element and Path gets its own animation
        /// and receives the same pixel offset.
        /// </summary>
        private void CreateHorizontalPositionAnimationList(ICompoundControl root)
        {
            foreach (UIElement element in root.Children)
            {
                var group = element as ICompoundControl;
                if (group != null)
                {
                    if (group.IsGroup)
                    {
                        CreateHorizontalPositionAnimationList(group);
                    }
                    else
                    {
                        var fElement = element as FrameworkElement;
                        if (element != null)
                        {
                            AnimateHorizontalPosition horizontalPosition = new AnimateHorizontalPosition();
                            IRamlResourceItem ri = horizontalPosition as IRamlResourceItem;
                            if (ri != null)
                            {
                                ri.InitializeRamlResource(m_DisplaySettings, fElement);
                            }

                            m_HorizontalPositionAnimations.Add(horizontalPosition);
                        }
                    }
                }

                // Checked separately from the compound case, so an element that is both an
                // ICompoundControl and a Path gets two animations.
                var path = element as Path;
                if (path != null)
                {
                    AnimateHorizontalPositionByTransform horizontalPosition = new AnimateHorizontalPositionByTransform();
                    IRamlResourceItem ri = horizontalPosition as IRamlResourceItem;

                    if (ri != null)
                    {
                        ri.InitializeRamlResource(m_DisplaySettings, path);
                    }

                    m_HorizontalPositionAnimations.Add(horizontalPosition);
                }
            }
        }

        public AnimateHorizontalPosition()
        {
            IsTagMinValid = true;
            IsTagMaxValid = true;
        }

        /// <summary>
        /// Called by a parent group with an offset already computed. It adds to OffsetX rather than
        /// setting it, so each call moves the element further.
        /// </summary>
        public void ApplyAnimation(double pixelToMove)
        {
            var compoundControl = m_TargetCtrl as ICompoundControl;
            if (compoundControl != null)
            {
                TransformGroup transformGroup = m_TargetCtrl.GetValue(UIElement.RenderTransformProperty) as TransformGroup;
                if (transformGroup != null)
                {
                    var matrixTransform = transformGroup.Children[0] as MatrixTransform;
                    if (matrixTransform != null)
                    {
                        Matrix finalMatrix = matrixTransform.Matrix;
                        finalMatrix.OffsetX += pixelToMove;

                        matrixTransform.Matrix = finalMatrix;
                    }
                }
            }
        }

        public void InitializeRamlResource(DisplaySettings displaySettings, FrameworkElement parent)
        {
            m_DisplaySettings = displaySettings;
            m_TargetCtrl = parent;
            InitializeTransform();
        }

        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            // Min and max from the data item's PropertyBag are applied only when MinMaxType is
            // Tag. Otherwise they come from the properties or from AnimateMin/AnimateMax.
            ObraTraDataItem defaultDataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            IsTagValueValid = ObraTraDataItem.ParseTagValue(defaultDataItem, out m_ParsedTagValue);
            if (MinMaxType == AnimateUtils.MinMaxEnumType.Tag)
            {
                if (defaultDataItem.PropertyBag != null)
                {
                    AnimateUtils.SetMinMax(defaultDataItem, this);
                }
            }

            // The value is reported invalid if the value, min or max failed to parse, or if min
            // equals max, which would divide by zero in ApplyAnimation.
            IsTagValueValid = IsTagValueValid && IsTagMaxValid && IsTagMinValid && TagMaxValue != TagMinValue;
        }

        public bool IsRequireConnection
        {
            get { return true; }
        }

        public void ApplyAnimation()
        {
            // Guards the division below against a zero range, independently of IsTagValueValid.
            if (TagMaxValue - TagMinValue != 0)
            {
                m_ParsedTagValue = AnimateUtils.CheckRangeForTagValue(TagMinValue, TagMaxValue, m_ParsedTagValue);

                // Linear map from the tag range to the offset range. For example, tag range
                // 0..100, offset range 0..200 and value 25 gives 50 pixels.
                double pixelToMove = HorizontalOffsetMin + (HorizontalOffsetMax - HorizontalOffsetMin) * (m_ParsedTagValue - TagMinValue) / (TagMaxValue - TagMinValue);

                var compoundControl = m_TargetCtrl as ICompoundControl;
                if (compoundControl != null)
                {
                    if (compoundControl.IsGroup)
                    {
                        foreach (IAnimate animate in m_HorizontalPositionAnimations)
                        {
                            AnimateHorizontalPositionByTransform horizontalPositionTransform = animate as AnimateHorizontalPositionByTransform;
                            if (horizontalPositionTransform != null)
                            {
                                horizontalPositionTransform.ApplyAnimation(pixelToMove);
                            }
                            else
                            {
                                AnimateHorizontalPosition horizontalPosition = animate as AnimateHorizontalPosition;
                                if (horizontalPosition != null)
                                {
                                    horizontalPosition.ApplyAnimation(pixelToMove);
                                }
                            }
                        }

                        // The group's current bounds live in Tag as a Rect and are shifted by the
                        // same offset, so they follow the children as they accumulate movement.
                        Rect bounds;
                        if (m_TargetCtrl.Tag is Rect)
                        {
                            bounds = (Rect)m_TargetCtrl.Tag;
                        }
                        else
                        {
                            bounds = m_OriginalBounds;
                        }

                        if (!bounds.IsEmpty)
                        {
                            bounds.X = (bounds.X + pixelToMove);
                            m_TargetCtrl.Tag = new Rect(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                        }
                    }
                    else
                    {
                        Matrix finalMatrix = m_MatrixTransform.Matrix;
                        // Adds to the existing offset instead of replacing it, so successive
                        // updates accumulate movement.
                        finalMatrix.OffsetX += pixelToMove;

                        m_MatrixTransform.Matrix = finalMatrix;
                    }
                }
            }
        }

        public int CompareTo(IAnimate other)
        {
            // Ordering uses only ApplyAnimationOrder, so animations with equal order compare as
            // equal.
            return (ApplyAnimationOrder.CompareTo(other.ApplyAnimationOrder));
        }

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

        public bool IsTagValueValid { get; set; }

        public bool IsTransformAnimation
        {
            get { return true; }
        }
        public int ApplyAnimationOrder
        {
            get { return 2; }
        }
    }

    /// <summary>
    /// Moves a Path by changing its geometry's transform rather than the element's RenderTransform.
    /// This is used for Paths inside animated groups.
    /// </summary>
    public class AnimateHorizontalPositionByTransform : Panel, IAnimationTagValueRange, IAnimate, IRamlResourceItem, IComparable<IAnimate>
    {
        private FrameworkElement m_TargetCtrl;
        private double m_ParsedTagValue;
        public double HorizontalOffsetMin { get; set; }
        public double HorizontalOffsetMax { get; set; }
        public double TagMinValue { get; set; }
        public double TagMaxValue { get; set; }

        public void ApplyAnimation(double pixelToMove)
        {
            Path path = m_TargetCtrl as Path;
            if (path != null)
            {
                // InitializeTransform gave the geometry a MatrixTransform.
                MatrixTransform matrixTransform = path.Data.Transform as MatrixTransform;
                Matrix finalMatrix = matrixTransform.Matrix;
                finalMatrix.OffsetX += pixelToMove;

                matrixTransform.Matrix = finalMatrix;
            }
        }

        public AnimateHorizontalPositionByTransform()
        {
            IsTagMinValid = true;
            IsTagMaxValid = true;
        }

        private void InitializeTransform()
        {
            // A Path whose geometry has no MatrixTransform gets one holding the same matrix
            // (identity when there is none), so ApplyAnimation always has one to move.
            Path path = m_TargetCtrl as Path;
            if (path != null && !(path.Data.Transform is MatrixTransform))
            {
                MatrixTransform matrixTransform = new MatrixTransform();
                matrixTransform.Matrix = AnimateUtils.GetGeometryMatrix(path.Data);
                path.Data.Transform = matrixTransform;
            }
        }

        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem defaultDataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            IsTagValueValid = ObraTraDataItem.ParseTagValue(defaultDataItem, out m_ParsedTagValue);
            if (MinMaxType == AnimateUtils.MinMaxEnumType.Tag)
            {
                if (defaultDataItem.PropertyBag != null)
                {
                    AnimateUtils.SetMinMax(defaultDataItem, this);
                }
            }
           
            IsTagValueValid = IsTagValueValid && IsTagMaxValid && IsTagMinValid && TagMaxValue != TagMinValue;
        }

        public bool IsRequireConnection
        {
            get { return true; }
        }

        public int CompareTo(IAnimate iAnimate)
        {
            return (ApplyAnimationOrder.CompareTo(iAnimate.ApplyAnimationOrder));
        }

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

        public void InitializeRamlResource(DisplaySettings displaySettings, FrameworkElement parent)
        {
            m_TargetCtrl = parent;
            InitializeTransform();
        }

        public bool IsTagValueValid { get; set; }
        public bool IsTransformAnimation
        {
            get { return true; }
        }
        public int ApplyAnimationOrder
        {
            get { return 2; }
        }

        public void ApplyAnimation()
        {
            if (TagMaxValue - TagMinValue != 0)
            {
                m_ParsedTagValue = AnimateUtils.CheckRangeForTagValue(TagMinValue, TagMaxValue, m_ParsedTagValue);

                // Uses the same linear mapping as AnimateHorizontalPosition. For example, offsets
                // -50..50 with the value at mid-range gives 0.
                double pixelToMove = HorizontalOffsetMin + (HorizontalOffsetMax - HorizontalOffsetMin) * (m_ParsedTagValue - TagMinValue) / (TagMaxValue - TagMinValue);
                
                Path path = m_TargetCtrl as Path;
                if (path != null)
                {
                    MatrixTransform matrixTransform = path.Data.Transform as MatrixTransform;
                    Matrix finalMatrix = matrixTransform.Matrix;
                    finalMatrix.OffsetX += pixelToMove;

                    matrixTransform.Matrix = finalMatrix;
                }
            }
        }
    }
}
