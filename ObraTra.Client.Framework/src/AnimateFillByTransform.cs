/*
 * Clips a single Path to a rectangle whose size follows a tag value. The rectangle is the path's
 * bounds enlarged by half the stroke thickness on each side. Unless InsideOnly is "false", a
 * shadow copy of the path is kept: it is found by the name Name + "_shadow" or cloned into the
 * same parent Canvas, and it takes the original's geometry transform and stroke color, so the
 * unclipped copy stays visible where the original is clipped away. ApplyAnimation drives it on its
 * own, and an AnimateFill group drives it through ApplyInsideOnlyAnimation with a rectangle the
 * group computed. Reset removes the clip and hides the shadow.
 */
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
	public class AnimateFillByTransform : Panel, IAnimationTagValueRange, IAnimate, ITagValueUpdateSubscriber, IRamlResourceItem, IComparable<IAnimate>
    {
        private FrameworkElement m_TargetCtrl;
        /// <summary>
        /// Shadow copy of the target; null until it is found by name or cloned on first use.
        /// </summary>
        private Path m_ShadowPath;
        private double m_FillMinRatio;
        private double m_FillMaxRatio;
        private double m_ParsedTagValue;

        public double FillMin { get; set; }
        public double FillMax { get; set; }
        public string FillDirection { get; set; }
        public double TagMinValue { get; set; }
        public double TagMaxValue { get; set; }
        public string InsideOnly { get; set; }

        public AnimateFillByTransform()
        {
           IsTagMinValid = true;
           IsTagMaxValid = true;
        }

        /// <summary>
        /// Turns FillMin/FillMax into ratios (FillMin 30 gives 0.3) and looks for an existing
        /// shadow path named after the target.
        /// </summary>
        private void InitializeTransform()
        {
            Path pathObj = m_TargetCtrl as Path;
            m_FillMinRatio = FillMin / 100;
            m_FillMaxRatio = FillMax / 100;
            m_ShadowPath = m_TargetCtrl.FindName(m_TargetCtrl.Name + "_shadow") as Path;
        }

        /// <summary>
        /// Shows the shadow and copies the target geometry's matrix onto the shadow geometry, so
        /// both draw in the same place. The stroke color is copied only when both strokes are
        /// SolidColorBrush. Both Data.Transform values are read as MatrixTransform.
        /// </summary>
        private void UpdateShadowPath(Path targetPath)
        {
            if (targetPath == null || m_ShadowPath == null) return;
            if (m_ShadowPath.Visibility == Visibility.Collapsed)
            {
                m_ShadowPath.Visibility = Visibility.Visible;
            }
            MatrixTransform groupPathMT = targetPath.Data.Transform as MatrixTransform;
            Matrix pathTransformMatrix = groupPathMT.Matrix;

            MatrixTransform shadowPathMT = m_ShadowPath.Data.Transform as MatrixTransform;
            shadowPathMT.Matrix = pathTransformMatrix;
            SolidColorBrush sourceStroke = targetPath.Stroke as SolidColorBrush;
            SolidColorBrush destStroke = m_ShadowPath.Stroke as SolidColorBrush;
            if (sourceStroke != null && destStroke != null)
            {
                if (sourceStroke.Color != destStroke.Color)
                {
                    destStroke.Color = sourceStroke.Color;
                }
            }
        }

        #region IRamlResourceItem Members

        /// <summary>
        /// Set Raml resource
        /// </summary>
        /// <param name="displaySettings">RamlDisplay settings</param>
        /// <param name="parent">FrameworkElement parsed based Raml</param>
        public void InitializeRamlResource(DisplaySettings displaySettings, FrameworkElement parent)
        {
            // FillMin and FillMax must be set before this call, because InitializeTransform reads
            // them.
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
        /// <summary>
        /// Same validation as AnimateFill: parse, optional range refresh from the tag's property
        /// bag, then the value is valid only if both limits are valid and differ.
        /// </summary>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem item = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            IsTagValueValid = ObraTraDataItem.ParseTagValue(item, out m_ParsedTagValue);
            if (MinMaxType == AnimateUtils.MinMaxEnumType.Tag)
            {
                if (item.PropertyBag != null)
                {
                    AnimateUtils.SetMinMax(item, this);
                }
            }
            IsTagValueValid = IsTagValueValid && IsTagMaxValid && IsTagMinValid && TagMaxValue != TagMinValue;
        }

        public bool IsRequireConnection
        {
            get { return true; }
        }
        #endregion

        #region IComparable Members

        /// <summary>
        /// Orders by ApplyAnimationOrder, which is 6 here as in AnimateFill.
        /// </summary>
        public int CompareTo(IAnimate iAnimate)
        {
            return ApplyAnimationOrder.CompareTo(iAnimate.ApplyAnimationOrder);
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
            get { return 6; }
        }

        /// <summary>
        /// Clips the path to groupRect. The rectangle is narrowed by the path's current
        /// RectangleGeometry clip, or by its stroke-inflated bounds, e.g. bounds (10, 10, 20, 20)
        /// with stroke 2 give (9, 9, 22, 22). The shadow is shown when the unnarrowed groupRect
        /// overlaps those bounds, or when isAtRootLevel is true.
        /// </summary>
        public void ApplyInsideOnlyAnimation(bool isAtRootLevel, Rect groupRect)
        {
            RectangleGeometry geo = new RectangleGeometry();

            Path pathCtrl = m_TargetCtrl as Path;
            // Rect is a struct, so this copy keeps the original groupRect for the shadow
            // visibility test after groupRect itself is narrowed.
            Rect intersectRect = groupRect;
            Rect boundingBoxRect = new Rect();
            if (pathCtrl != null)
            {
                Rect pathBounds = FrameworkUtils.GetBounds(pathCtrl);
                double xPrime = pathBounds.Left - pathCtrl.StrokeThickness / 2;
                double yPrime = pathBounds.Top  - pathCtrl.StrokeThickness / 2;
                double widthPrime = pathBounds.Width + pathCtrl.StrokeThickness;
                double heightPrime = pathBounds.Height + pathCtrl.StrokeThickness;
                boundingBoxRect = new Rect(xPrime, yPrime, widthPrime, heightPrime);
                RectangleGeometry txRect;
                if (pathCtrl.Clip != null)
                {
                    txRect = pathCtrl.Clip as RectangleGeometry;
                    if (txRect != null)
                    {
                        groupRect.Intersect(txRect.Rect);
                    }
                }
                else
                {

                    txRect = new RectangleGeometry();
                    txRect.Rect = boundingBoxRect;
                    groupRect.Intersect(txRect.Rect);
                }
                if (groupRect.IsEmpty)
                {
                    geo.Rect = FrameworkUtils.EMPTY_RECT;
                }
                else
                {
                    geo.Rect = groupRect;
                }
            }
            intersectRect.Intersect(boundingBoxRect);
            // Finds or creates the shadow lazily: first by name, then by cloning the path into its
            // parent Canvas.
            if (m_ShadowPath == null)
            {
                m_ShadowPath = m_TargetCtrl.FindName(m_TargetCtrl.Name + "_shadow") as Path;
                if (m_ShadowPath == null)
                {
                    m_ShadowPath = FrameworkUtils.ClonePath(pathCtrl);
                    if (m_ShadowPath != null)
                    {
                        Canvas parentCanvas = pathCtrl.Parent as Canvas;
                        if (parentCanvas != null)
                        {
                            parentCanvas.Children.Add(m_ShadowPath);
                        }
                    }
                }
            }
            if (m_ShadowPath != null)
            {
                UpdateShadowPath(pathCtrl);
                pathCtrl.Clip = geo;
                // Hides the shadow when the fill rectangle misses the path entirely, unless the
                // group sits at root level.
                if (!intersectRect.IsEmpty || isAtRootLevel)
                {
                    m_ShadowPath.Visibility = Visibility.Visible;
                }
                else
                {
                    m_ShadowPath.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Apply animation
        /// </summary>
        public void ApplyAnimation()
        {
            // An empty range returns early, avoiding division by zero in the ratio.
            if (TagMaxValue - TagMinValue == 0) return;

            m_ParsedTagValue = AnimateUtils.CheckRangeForTagValue(TagMinValue, TagMaxValue, m_ParsedTagValue);
            double fillRatio = m_FillMinRatio + (m_FillMaxRatio - m_FillMinRatio) * (m_ParsedTagValue - TagMinValue) / (TagMaxValue - TagMinValue);
            Path pathCtrl = m_TargetCtrl as Path;
            if (!(fillRatio >= 0 && fillRatio <= 1)) return;
            if (pathCtrl != null)
            {
                RectangleGeometry geo = new RectangleGeometry();
                Rect boundingBoxRect = FrameworkUtils.GetBounds(pathCtrl);
                if (boundingBoxRect.IsEmpty)
                {
                    return;
                }
                ////text 新的bounding rects大小和原有的路径不太一样,借助原有的宽和高画出填充的矩形
                double h = boundingBoxRect.Height + pathCtrl.StrokeThickness;
                double w = boundingBoxRect.Width + pathCtrl.StrokeThickness;
                double y = boundingBoxRect.Top - pathCtrl.StrokeThickness / 2;
                double x = boundingBoxRect.Left - pathCtrl.StrokeThickness / 2;
                // Bounds (10, 20, 40, 100) with stroke 2 give x 9, y 19, w 42, h 102; "down" at
                // ratio 0.5 gives (9, 19, 42, 51). "up" and "left" keep the full size but shift
                // the start, so only the offset start changes what stays visible.
                switch (FillDirection)
                {
                    case "up":
                        geo.Rect = new Rect(x, y + h * (1 - fillRatio), w, h);
                        break;
                    case "down":
                        geo.Rect = new Rect(x, y, w, h * fillRatio);
                        break;
                    case "left":
                        geo.Rect = new Rect(x + w * (1 - fillRatio), y, w, h);
                        break;
                    case "right":
                        geo.Rect = new Rect(x, y, w * fillRatio, h);
                        break;
                }
                // Only an InsideOnly of "false" clips without a shadow; any other value goes
                // through the shadow path.
                if (FrameworkUtils.QuickStringEquals(InsideOnly, "false", true))
                {
                    pathCtrl.Clip = geo;
                }
                else
                {
                    //construct shadow path
                    if (m_ShadowPath == null)
                    {
                        // On the first pass the clone is added to the parent canvas; on later
                        // passes the existing shadow is synced to the path's transform and stroke.
                        m_ShadowPath = FrameworkUtils.ClonePath(pathCtrl);
                        Canvas parentCanvas = pathCtrl.Parent as Canvas;
                        if (parentCanvas != null)
                        {
                            parentCanvas.Children.Add(m_ShadowPath);
                        }
                    }
                    else
                    {
                        UpdateShadowPath(pathCtrl);
                    }
                    pathCtrl.Clip = geo;
                }
            }
        }

        /// <summary>
        /// Reset animation to original state
        /// </summary>
        public void Reset()
        {
            // Removes the clip and hides, rather than removes, the shadow, so a later
            // ApplyAnimation reuses it.
            m_TargetCtrl.Clip = null;
            if (m_ShadowPath !=null)
            {
                m_ShadowPath.Visibility = Visibility.Collapsed;
            }
        }
        ////////////////////////////////////

        #endregion
    }
}
