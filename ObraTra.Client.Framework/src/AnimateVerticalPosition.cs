using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Resources;
using System.Collections.Generic;
using System.ServiceModel;
using ObraTra.Client.API;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Moves a path or group vertically in linear proportion to a tag value between TagMinValue and
    /// TagMaxValue. The value maps onto VerticalOffsetMin..VerticalOffsetMax.
    /// </summary>
    public class AnimateVerticalPosition : Panel, IAnimationTagValueRange, IAnimate, ITagValueUpdateSubscriber, IRamlResourceItem, IComparable<IAnimate>
    {
        /// <summary>
        /// Valid range for vertical position value
        /// </summary>
        public double VerticalOffsetMin { get; set; }
        public double VerticalOffsetMax { get; set; }
        public double TagMinValue { get; set; }
        public double TagMaxValue { get; set; }

        private FrameworkElement m_TargetCtrl = null;
        private double m_ParsedTagValue = 0.0;

        private Rect m_OriginalBounds;
        private List<IAnimate> m_VerticalPositionAnimations;
        private MatrixTransform m_MatrixTransform = null;
        private DisplaySettings m_DisplaySettings;

        private void InitializeTransform()
        {
            ICompoundControl group = m_TargetCtrl as ICompoundControl;
            if (group != null)
            {
                if (group.IsGroup)
                {
                    // For groups, the bounds at load time are kept as the baseline when the Tag
                    // holds no previously moved Rect.
                    m_OriginalBounds = group.Bounds;
                    m_VerticalPositionAnimations = new List<IAnimate>();
                    // A group is not moved as a unit. Each nested element gets its own child
                    // animation instead.
                    CreateVerticalPositionAnimationList(group);
                }
                else
                {
                    TransformGroup transformGroup = m_TargetCtrl.GetValue(UIElement.RenderTransformProperty) as TransformGroup;
                    if (transformGroup == null)
                    {
                        transformGroup = new TransformGroup();
                        m_TargetCtrl.SetValue(UIElement.RenderTransformProperty, transformGroup);
                    }
                    if (transformGroup.Children.Count > 0)
                    {
                        // An existing leading MatrixTransform is reused, so other transforms in
                        // the group keep their positions after it.
                        m_MatrixTransform = transformGroup.Children[0] as MatrixTransform;
                    }
                    if (m_MatrixTransform == null)
                    {
                        m_MatrixTransform = new System.Windows.Media.MatrixTransform();
                        Matrix matrix = m_MatrixTransform.Matrix;
                        // Canvas.Left/Top are moved into the matrix offset and then zeroed. This
                        // lets the animation shift OffsetY without changing the placement.
                        matrix.OffsetX = AnimateUtils.GetCanvasPosition(m_TargetCtrl, Canvas.LeftProperty);
                        matrix.OffsetY = AnimateUtils.GetCanvasPosition(m_TargetCtrl, Canvas.TopProperty);
                        m_MatrixTransform.Matrix = matrix;
                        m_TargetCtrl.SetValue(Canvas.LeftProperty, 0.0);
                        m_TargetCtrl.SetValue(Canvas.TopProperty, 0.0);
                        // The matrix is inserted at index 0 because ApplyAnimation(double) reads
                        // Children[0].
                        transformGroup.Children.Insert(0, m_MatrixTransform);
                    }
                }
            }
        }

        private void CreateVerticalPositionAnimationList(ICompoundControl root)
        {
            foreach (UIElement ctrl in root.Children)
            {
                ICompoundControl grouptCtrl = ctrl as ICompoundControl;
                if (grouptCtrl != null)
                {
                    if (grouptCtrl.IsGroup)
                    {
                        // Nested groups are flattened recursively. Only leaf elements receive
                        // child animations.
                        CreateVerticalPositionAnimationList(grouptCtrl);
                    }
                    else
                    {
                        FrameworkElement frameworkCtrl = ctrl as FrameworkElement;
                        if (ctrl != null)
                        {
                            AnimateVerticalPosition animationTag = new AnimateVerticalPosition();

                            IRamlResourceItem ramlResourceItem = animationTag as IRamlResourceItem;
                            if (ramlResourceItem != null)
                            {
                                ramlResourceItem.InitializeRamlResource(m_DisplaySettings, frameworkCtrl);
                            }

                            m_VerticalPositionAnimations.Add(animationTag);
                        }
                    }
                }

                // This check is separate from the compound check above, so an element that is both
                // a path and a compound control gets two animations.
                Path path = ctrl as Path;
                if (path != null)
                {
                    AnimateVerticalPositionByTransform pathAnimationTag = new AnimateVerticalPositionByTransform();

                    IRamlResourceItem pathRamlResourceItem = pathAnimationTag as IRamlResourceItem;
                    if (pathRamlResourceItem != null)
                    {
                        pathRamlResourceItem.InitializeRamlResource(m_DisplaySettings, path);
                    }

                    m_VerticalPositionAnimations.Add(pathAnimationTag);
                }
            }

        }

        public AnimateVerticalPosition()
        {
            this.IsTagMinValid = true;
            this.IsTagMaxValid = true;
        }

        #region IAnimationTag Members


        /// <summary>
        /// Adds pixelToMove to the current offset, so repeated calls accumulate instead of setting
        /// an absolute position.
        /// </summary>
        public void ApplyAnimation(double pixelToMove)
        {
            ICompoundControl group = m_TargetCtrl as ICompoundControl;
            if (group != null)
            {
                TransformGroup transformGroup = m_TargetCtrl.GetValue(UIElement.RenderTransformProperty) as TransformGroup;
                if (transformGroup != null)
                {
                    MatrixTransform matrixTransform = transformGroup.Children[0] as MatrixTransform;
                    if (matrixTransform != null)
                    {
                        var matrix = matrixTransform.Matrix;
                        matrix.OffsetY += pixelToMove;
                        matrixTransform.Matrix = matrix;
                    }
                }
            }
        }

        #endregion

        #region IRamlResourceItem Members

        public void InitializeRamlResource(DisplaySettings displaySettings, System.Windows.FrameworkElement parent)
        {
            m_DisplaySettings = displaySettings;

            m_TargetCtrl = parent;
            InitializeTransform();
        }

        #endregion

        #region IAnimationTagValueRange Members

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
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem dataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            // validate tag value
            IsTagValueValid = ObraTraDataItem.ParseTagValue(dataItem, out m_ParsedTagValue);
            if (MinMaxType == AnimateUtils.MinMaxEnumType.Tag)
            {
                var isPropertyBagsExist = (dataItem.PropertyBag != null);
                if (isPropertyBagsExist)
                {
                    AnimateUtils.SetMinMax(dataItem, this);
                }
            }
            // A value is only usable when the parse succeeded, both limits are valid and they
            // differ. Equal limits would divide by zero in ApplyAnimation.
            IsTagValueValid = IsTagValueValid && IsTagMaxValid && IsTagMinValid && (TagMaxValue != TagMinValue);
        }

        #endregion

        #region IAnimationTag Members

        public bool IsRequireConnection
        {
            get { return true; }
        }

        public bool IsTagValueValid { get; set; }

        public bool IsTransformAnimation
        {
            get { return true; }
        }

        public int ApplyAnimationOrder
        {
            get { return (int)AnimateUtils.AnimateSequence.VerticalPosition; }
        }

        public void ApplyAnimation()
        {
            //Nothing to do if the min and max are the same
            if (TagMaxValue - TagMinValue != 0)
            {
                // The value is passed through CheckRangeForTagValue using TagMinValue and
                // TagMaxValue before it is mapped.
                m_ParsedTagValue = AnimateUtils.CheckRangeForTagValue(TagMinValue, TagMaxValue, m_ParsedTagValue);

                // Linear interpolation: with offsets 0..100 and tag range 0..50, a value of 25
                // gives 50 pixels.
                double pixelToMove = VerticalOffsetMin + (VerticalOffsetMax - VerticalOffsetMin) * (m_ParsedTagValue - TagMinValue) / (TagMaxValue - TagMinValue);

                ICompoundControl group = m_TargetCtrl as ICompoundControl;
                if (group != null)
                {

                    if (group.IsGroup)
                    {
                        foreach (IAnimate tag in m_VerticalPositionAnimations)
                        {
                            AnimateVerticalPositionByTransform animateVerticalPositionByTransform = tag as AnimateVerticalPositionByTransform;
                            if (animateVerticalPositionByTransform != null)
                            {
                                animateVerticalPositionByTransform.ApplyAnimation(pixelToMove);
                            }
                            else
                            {
                                AnimateVerticalPosition animateVerticalPosition = tag as AnimateVerticalPosition;
                                if (animateVerticalPosition != null)
                                {
                                    animateVerticalPosition.ApplyAnimation(pixelToMove);
                                }
                            }
                        }

                        Rect bounds;
                        // The Tag holds the group's bounds after the last move, so each call
                        // shifts them by this step's pixelToMove.
                        if (m_TargetCtrl.Tag is Rect)
                        {
                            bounds = (Rect)m_TargetCtrl.Tag;
                        }
                        else
                        {
                            bounds = m_OriginalBounds;
                        }

                        if (bounds.IsEmpty == false)
                        {
                            bounds.Y += pixelToMove;
                            m_TargetCtrl.Tag = new Rect(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                        }
                    }
                    else
                    {
                        // m_MatrixTransform is only created for non-group compound controls, so
                        // this branch relies on InitializeTransform having run.
                        var matrix = m_MatrixTransform.Matrix;
                        matrix.OffsetY += pixelToMove;
                        m_MatrixTransform.Matrix = matrix;
                    }
                }
            }
        }

        #endregion

        #region IComparable<IAnimate> Members

        public int CompareTo(IAnimate other)
        {
            return ApplyAnimationOrder.CompareTo(other.ApplyAnimationOrder);
        }

        #endregion

    }
}
