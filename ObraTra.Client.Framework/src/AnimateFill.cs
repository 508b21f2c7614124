using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ObraTra.Client.Util;

using ObraTra.Client.API;
using ObraTra.Client.Toolkit;

namespace ObraTra.Client.Framework
{
	/// <summary>
	/// Clips a shape or group to a rectangle sized by a tag value. For a group, one child animation
	/// is built per shape, and the group drives them with the same fill rectangle.
	/// </summary>
	public class AnimateFill : Panel, IAnimationTagValueRange, IAnimate, ITagValueUpdateSubscriber, IRamlResourceItem, IComparable<IAnimate>
    {
        private FrameworkElement m_TargetCtrl;
        private double m_FillMinRatio;
        private double m_FillMaxRatio;
        private double m_ParsedTagValue;
        private Dictionary<FrameworkElement, IAnimate> m_FillAnimations;
        private DisplaySettings m_DisplaySettings;
        private MatrixTransform m_MatrixTransform;

        public double FillMin { get; set; }
        public double FillMax { get; set; }
        public string FillDirection { get; set; }
        public double TagMinValue { get; set; }
        public double TagMaxValue { get; set; }
        public string InsideOnly { get; set; }

        /// <summary>
        /// Walks nested groups and builds one child animation per non-group compound control and
        /// per Path, keyed by element. A second visit to the same element throws on Add, since
        /// dictionary keys must be unique.
        /// </summary>
        private void CreateAnimateFillList(ICompoundControl root)
        {
            foreach (UIElement item in root.Children)
            {
                ICompoundControl groupObj = item as ICompoundControl;
                if (groupObj != null)
                {
                    if (groupObj.IsGroup)
                    {
                        CreateAnimateFillList(groupObj);
                    }
                    else
                    {
                        FrameworkElement ctrlObj = item as FrameworkElement;
                        if (item != null)
                        {
                            // The child is built with default FillMin and FillMax, so its own
                            // ratios are zero. Only its ApplyAnimation(Rect) overload is used,
                            // which clips by the rectangle and not by a tag value.
                            AnimateFill ani = new AnimateFill();
                            IRamlResourceItem fillItem = ani;
                            if (fillItem != null)
                            {
                                fillItem.InitializeRamlResource(m_DisplaySettings, ctrlObj);
                            }
                            m_FillAnimations.Add(ctrlObj, ani);
                        }
                    }
                }
                // A Path is checked on its own, not as an alternative to the compound-control
                // case. An element matching both would be added twice and throw.
                Path pathObj = item as Path;
                if (pathObj != null)
                {
                    AnimateFillByTransform ani = new AnimateFillByTransform();
                    IRamlResourceItem fillItem = ani;
                    if (fillItem != null)
                    {
                        fillItem.InitializeRamlResource(m_DisplaySettings, pathObj);
                    }
                    m_FillAnimations.Add(pathObj, ani);
                }
            }
        }

        /// <summary>
        /// Limits start valid, so that with fixed limits only the parsed value and the TagMin !=
        /// TagMax check decide validity.
        /// </summary>
        public AnimateFill()
        {
           IsTagMinValid = true;
           IsTagMaxValid = true;
        }

        #region IRamlResourceItem Members
        ////////////////////////////////////
        
        /// <summary>
        /// Set Raml resource
        /// </summary>
        /// <param name="displaySettings">RamlDisplay settings</param>
        /// <param name="parent">FrameworkElement parsed based Raml</param>
        public void InitializeRamlResource(DisplaySettings displaySettings, FrameworkElement parent)
        {
            m_TargetCtrl = parent;
            m_DisplaySettings = displaySettings;
            // InitializeTransform reads FillMin and FillMax, so those must be set before this
            // call, or the ratios stay zero.
            InitializeTransform();
        }
        ////////////////////////////////////
        #endregion

        #region IAnimationTagValueRange Members
        ////////////////////////////////////

        public void SetTagMinValue(double value) { 
             TagMinValue  = value;
        }

        public void SetTagMaxValue(double value) {
            TagMaxValue = value;
        }

        public bool IsTagMinValid { get; set; }
        public bool IsTagMaxValid { get; set; }

        public AnimateUtils.MinMaxEnumType MinMaxType { get; set; }
        ////////////////////////////////////
        #endregion

        private void InitializeTransform()
        {            
            ICompoundControl obj = m_TargetCtrl as ICompoundControl;
            if (obj != null)
            {
                if (obj.IsGroup)
                {
                    m_FillAnimations = new Dictionary<FrameworkElement, IAnimate>();
                    CreateAnimateFillList(obj);
                }
                else
                {
                    // Single controls get a MatrixTransform at index 0 of a TransformGroup.
                    // Canvas.Left and Canvas.Top are moved into its offset and then zeroed, so the
                    // position lives in the transform.
                    TransformGroup transformGroup = m_TargetCtrl.GetValue(Control.RenderTransformProperty) as TransformGroup;
                    if (transformGroup == null)
                    {
                        transformGroup = new TransformGroup();
                        m_TargetCtrl.SetValue(Control.RenderTransformProperty, transformGroup);
                    }
                    // An existing first child is reused only if it is a MatrixTransform. Otherwise
                    // a new one is inserted ahead of it.
                    if (transformGroup.Children.Count > 0)
                    {
                        m_MatrixTransform = transformGroup.Children[0] as MatrixTransform;
                    }
                    if (m_MatrixTransform == null)
                    {
                        m_MatrixTransform = new MatrixTransform();
                        Matrix mx = m_MatrixTransform.Matrix;
                        mx.OffsetX = AnimateUtils.GetCanvasPosition(m_TargetCtrl, Canvas.LeftProperty);
                        mx.OffsetY = AnimateUtils.GetCanvasPosition(m_TargetCtrl, Canvas.TopProperty);
                        m_MatrixTransform.Matrix = mx;
                        m_TargetCtrl.SetValue(Canvas.LeftProperty, 0.0);
                        m_TargetCtrl.SetValue(Canvas.TopProperty, 0.0);
                        transformGroup.Children.Insert(0, m_MatrixTransform);
                    }
                }
            }
            // FillMin and FillMax are percentages. For example, FillMin 10 and FillMax 90 give
            // ratios of 0.1 and 0.9.
            m_FillMinRatio = FillMin / 100;
            m_FillMaxRatio = FillMax / 100;
        }

        #region ITagValueUpdateSubscriber Members
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem item = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            // A single data item is read. When MinMaxType is Tag, the limits come from its
            // property bag, which may also clear IsTagMinValid and IsTagMaxValid.
            IsTagValueValid = ObraTraDataItem.ParseTagValue(item, out m_ParsedTagValue);
            if (MinMaxType == AnimateUtils.MinMaxEnumType.Tag)
            {
                if (item.PropertyBag != null)
                {
                    AnimateUtils.SetMinMax(item, this);
                }
            }
            // Equal limits are treated as invalid, because they would make the scaling divide by
            // zero.
            IsTagValueValid = IsTagValueValid && IsTagMaxValid && IsTagMinValid && TagMaxValue != TagMinValue;
        }

        public bool IsRequireConnection
        {
            get { return true; }
        }
        #endregion

        #region IComparable Members

        public int CompareTo(IAnimate other)
        {
            return ApplyAnimationOrder.CompareTo(other.ApplyAnimationOrder);
        }
        #endregion

        #region IAnimate Members
        ////////////////////////////////////
        
        /// <summary>
        /// Tag value is valid or not
        /// </summary>
        public bool IsTagValueValid { get; set; }

        /// <summary>
        /// Value to indicate whether this animation is TransformAnimation or not.
        /// </summary>
        public bool IsTransformAnimation
        {
            get { return false; }
        }
        /// <summary>
        /// Gets the animation priority.
        /// </summary>
        public int ApplyAnimationOrder
        {
            // Fill and fill-by-transform both use order 6, so CompareTo ranks them equally.
            get { return 6; }
        }

        /// <summary>
        /// Without insideOnly, the whole group is clipped to the fill rectangle. With insideOnly,
        /// each child is clipped on its own, so that shadow outlines stay visible.
        /// </summary>
        private void ApplyFillAnimation(ICompoundControl group, bool insideOnly, Rect groupRect)
        {
            if (!insideOnly)
            {
                FrameworkElement element = group as FrameworkElement;
                if (element != null)
                {
                    RectangleGeometry geo = new RectangleGeometry();
                    geo.Rect = groupRect;
                    element.Clip = geo;
                }
            }
            else
            {
                bool atParent = false;
                Canvas canvasObj = group as Canvas;
                if (canvasObj != null)
                {
                    // atParent is set when the group's canvas sits in a Canvas that is not itself
                    // inside a compound control. It is passed on as root level, so the shadow
                    // stays visible even when the fill misses the path.
                    if (canvasObj.Parent is Canvas)
                    {
                        if (!(((Canvas)canvasObj.Parent).Parent is ICompoundControl))
                        {
                            atParent = true;
                        }
                    }
                }
                // The children are copied to an array first, because a child animation may add a
                // shadow path to a canvas during the loop.
                UIElement[] children = new UIElement[group.Children.Count];
                group.Children.CopyTo(children, 0); 
                foreach (UIElement item in children)
                {
                    if (item == null)
                    {
                        // A null child ends the whole pass, so later siblings are not updated.
                        return;
                    }
                    ICompoundControl groupObj = item as ICompoundControl;
                    if (groupObj != null)
                    {
                        if (groupObj.IsGroup)
                        {
                            Rect bound = groupObj.Bounds;
                            bound.Intersect(groupRect);
                            // A nested group is hidden when it lies wholly outside the fill. A
                            // zero-width or zero-height overlap also counts as outside.
                            if ((bound.IsEmpty || bound.Width == 0 || bound.Height == 0))
                            {
                                item.Visibility = Visibility.Collapsed;
                            }
                            else
                            {
                                item.Visibility = Visibility.Visible;
                                ApplyFillAnimation(groupObj, insideOnly, groupRect);
                            }
                        }
                        else
                        {
                            FrameworkElement element = item as FrameworkElement;
                            if (element != null)
                            {
                                // The indexer throws if the element was added to the group after
                                // CreateAnimateFillList ran.
                                AnimateFill animateFill = m_FillAnimations[element] as AnimateFill;
                                if (animateFill != null) 
                                { 
                                    animateFill.ApplyAnimation(groupRect); 
                                }
                            }
                        }
                    }
                    else
                    {
                        Path pathObj = item as Path;
                        if (pathObj != null)
                        {
                            // Shadow copies are skipped, so they keep their full outline and are
                            // never clipped.
                            if (!pathObj.Name.Contains("_shadow"))
                            {
                                AnimateFillByTransform animateFill = m_FillAnimations[pathObj] as AnimateFillByTransform;
                                if (animateFill != null) 
                                {
                                    animateFill.ApplyInsideOnlyAnimation(atParent, groupRect);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This overload is used for a child inside a group. The rectangle is in group coordinates
        /// and is narrowed by the child's existing rectangle clip, or by its bounds when it has no
        /// clip. For a target that is itself a group, the clip becomes an empty RectangleGeometry.
        /// </summary>
        public void ApplyAnimation(Rect groupRect)
        {
            RectangleGeometry geo = new RectangleGeometry();
            ICompoundControl group = m_TargetCtrl as ICompoundControl;
            if (group != null)
            {
                if (!group.IsGroup)
                {
                    RectangleGeometry rectGeo;
                    if (m_TargetCtrl.Clip != null)
                    {
                        rectGeo = m_TargetCtrl.Clip as RectangleGeometry;
                        if (rectGeo != null)
                        {
                            groupRect.Intersect(rectGeo.Rect);
                        }
                    }
                    else
                    {
                        rectGeo = new RectangleGeometry();
                        rectGeo.Rect = group.Bounds;
                        groupRect.Intersect(rectGeo.Rect);
                    }
                    if (groupRect.IsEmpty)
                    {
                        // An empty intersection becomes EMPTY_RECT, so nothing is drawn.
                        geo.Rect = FrameworkUtils.EMPTY_RECT;
                    }
                    else
                    {
                        geo.Rect = groupRect;
                    }
                }
                m_TargetCtrl.Clip = geo;
            }
        }

        /// <summary>
        /// Apply animation
        /// </summary>
        public void ApplyAnimation()
        {
            // Equal limits leave the current clip unchanged.
            if (TagMaxValue - TagMinValue == 0) return;

            m_ParsedTagValue = AnimateUtils.CheckRangeForTagValue(TagMinValue, TagMaxValue, m_ParsedTagValue);
            // Linear map from value to ratio. For example, limits 0 to 200, value 50, FillMin 0
            // and FillMax 100 give a ratio of 0.25.
            double fillRatio = m_FillMinRatio + (m_FillMaxRatio - m_FillMinRatio) * (m_ParsedTagValue - TagMinValue) / (TagMaxValue - TagMinValue);
            // A ratio outside 0 to 1, or NaN, leaves the previous clip in place.
            if (!(fillRatio >= 0 && fillRatio <= 1)) return;

            ICompoundControl group = m_TargetCtrl as ICompoundControl;
            if (group != null)
            {
                Rect b = group.Bounds;
                if (b.IsEmpty)
                {
                    return;
                }
                double h = b.Height;
                double w = b.Width;
                double y = b.Top;
                double x = b.Left;
                RectangleGeometry geo = new RectangleGeometry();
                // Any other direction, including null, leaves geo.Rect at its default empty value.
                switch (FillDirection)
                {
                    case "up":
                        geo.Rect = new Rect(x, y + h * (1 - fillRatio), w, h * fillRatio);
                        break;
                    case "down":
                        geo.Rect = new Rect(x, y, w, h * fillRatio);
                        break;
                    case "left":
                        geo.Rect = new Rect(x + w*(1-fillRatio), y, w*fillRatio, h);
                        break;
                    case "right":
                        geo.Rect = new Rect(x, y, w*fillRatio, h);
                        break;
                }
                if (group.IsGroup)
                {
                    ApplyFillAnimation(group, FrameworkUtils.QuickStringEquals(InsideOnly, "true", true), geo.Rect);
                }
                else
                {
                    RectangleGeometry localGeo = new RectangleGeometry();
                    // For a single control, the rectangle is shifted by the bounds origin into the
                    // control's local space.
                    localGeo.Rect = new Rect(geo.Rect.Left - x, geo.Rect.Top - y, geo.Rect.Width, geo.Rect.Height);
                    m_TargetCtrl.Clip = localGeo;
                }
            }
        }

        /// <summary>
        /// Reset animation to original state
        /// </summary>
        public void Reset()
        {
            m_TargetCtrl.Clip = null;
            if (m_FillAnimations != null)
            {
                foreach (KeyValuePair<FrameworkElement, IAnimate> item in m_FillAnimations)
                {
                    AnimateFill fillAnimation = item.Value as AnimateFill;
                    if (fillAnimation != null)
                    {
                        fillAnimation.Reset();
                    }
                    else
                    {
                        AnimateFillByTransform transformAnimation = item.Value as AnimateFillByTransform;
                        if (transformAnimation != null)
                        {
                            transformAnimation.Reset();
                        }
                    }
                }
            }
        }
        ////////////////////////////////////

        #endregion
    }
}
