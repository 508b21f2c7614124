/*
 * Animates a Path's horizontal size from a live tag value by rewriting the matrix of its geometry
 * transform. InitializeRamlResource takes the parent element as the target and calls
 * InitializeTransform, which captures the original matrix terms and geometry bounds once and turns
 * the Anchor text and percentage limits into working values. OnValueChanged parses each incoming
 * tag value and decides whether it is valid. ApplyAnimation then maps that value linearly between
 * the two width percentages and scales from the captured originals about the anchor point.
 * Initialization must therefore come before ApplyAnimation, and a target that is not a Path is
 * left untouched.
 */
namespace ObraTra.Client.Framework
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using ObraTra.Client.API;
    using System.Windows.Controls;

    public class AnimateWidthByTransform : Panel, IAnimationTagValueRange, IAnimate, ITagValueUpdateSubscriber, IRamlResourceItem, IComparable<IAnimate>
    {
        #region - Properties and Definitions

        private enum AnchorType { Left, Center, Right }

        /// <summary>
        /// Set from the Anchor string in InitializeTransform; if no string matches, it keeps the
        /// enum default, Left.
        /// </summary>
        private AnchorType m_Anchor;

        private System.Windows.FrameworkElement m_TargetCtrl;

        /// <summary>
        /// HorizontalChangeMin and HorizontalChangeMax divided by 100, so a setting of 50 becomes a
        /// width ratio of 0.5.
        /// </summary>
        private double m_HorizontalMinPercentage;

        private double m_HorizontalMaxPercentage;

        /// <summary>
        /// Captured once in InitializeTransform; the parameterless ApplyAnimation always scales
        /// from these values rather than from the current matrix, so repeated tag updates don't
        /// compound.
        /// </summary>
        private double m_OriginalWidth;

        /// <summary>
        /// Left and Width of the geometry bounds give the three anchor positions: left edge, right
        /// edge, or Left + Width / 2 for the centre.
        /// </summary>
        private double m_OriginalLeft;

        private double m_OriginalM11;

        private double m_OriginalM21;

        private double m_OriginalOffsetX; 
        #endregion

        #region - PublicParameters

        /// <summary>
        /// Latest value parsed in OnValueChanged; the parameterless ApplyAnimation overwrites it
        /// with the result of CheckRangeForTagValue.
        /// </summary>
        private double m_ParsedTagValue;

        #endregion

        #region - Private Members

        /// <summary>
        /// Private member for HorizontalChange.Min
        /// </summary>
        private double m_HorizontalChangeMin;

        /// <summary>
        /// Private member for HorizontalChange.Max
        /// </summary>
        private double m_HorizontalChangeMax;

        /// <summary>
        /// Private member for Anchor
        /// </summary>
        private string m_AnchorName;

        /// <summary>
        /// Private member for TagMinValue
        /// </summary>
        private double m_TagMinValue;

        /// <summary>
        /// Private member for TagMaxValue
        /// </summary>
        private double m_TagMaxValue;

        #endregion
        #region PublicProperty

        /// <summary>
        /// Gets or sets the Hor Min 
        /// </summary>
        public double HorizontalChangeMin
        {
            get { return m_HorizontalChangeMin; }
            set { m_HorizontalChangeMin = value; }
        }
        /// <summary>
        /// Gets or sets the Hor Max 
        /// </summary>
        public double HorizontalChangeMax
        {
            get { return m_HorizontalChangeMax; }
            set { m_HorizontalChangeMax = value; }
        }

        /// <summary>
        /// Gets or sets the Anchor 
        /// </summary>
        public string Anchor
        {
            get { return m_AnchorName; }
            set { m_AnchorName = value; }
        }


        /// <summary>
        /// Gets or sets the TagMinValue.
        /// </summary>
        public double TagMinValue
        {
            get
            {
                return m_TagMinValue;
            }

            set
            {
                m_TagMinValue = value;

            }
        }

        /// <summary>
        /// Gets or sets the TagMaxValue.
        /// </summary>
        public double TagMaxValue
        {
            get
            {
                return m_TagMaxValue;
            }

            set
            {
                m_TagMaxValue = value;

            }
        }

        #endregion

        #region- Constructor

        public AnimateWidthByTransform()
        {
            // Both flags start true; OnValueChanged requires them, a parsed value and distinct
            // limits before it treats the tag value as valid.
            IsTagMinValid = true;
            IsTagMaxValid = true;
        }

        #endregion

        #region - Transform Animation

        /// <summary>
        /// Initialize transform datas.
        /// </summary>
        private void InitializeTransform()
        {
            #region - Save original Garphic information

            Path path = m_TargetCtrl as Path;

            if (path != null)
            {
                // A missing or non-matrix transform is replaced by a MatrixTransform holding the same
                // matrix, so ApplyAnimation can always cast it back without a null check.
                MatrixTransform mt = path.Data.Transform as MatrixTransform;   

                if (mt == null)
                {
                    mt = new MatrixTransform();
                    mt.Matrix = AnimateUtils.GetGeometryMatrix(path.Data);
                    path.Data.Transform = mt;
                }

                // These are the three terms that produce the transformed x (x*M11 + y*M21 +
                // OffsetX), the only coordinate this class scales.
                Matrix tmpMat = mt.Matrix;

                m_OriginalM11 = tmpMat.M11;
                m_OriginalM21 = tmpMat.M21;
                m_OriginalOffsetX = tmpMat.OffsetX;
                m_OriginalWidth = path.Data.Bounds.Width;
                m_OriginalLeft = path.Data.Bounds.Left;
            }
            #endregion

            #region - Change for animation

            // OrdinalIgnoreCase accepts any casing; a null or unmatched Anchor leaves m_Anchor as
            // it was.
            if (0 == string.Compare("left", Anchor, StringComparison.OrdinalIgnoreCase))
            {
                m_Anchor = AnchorType.Left;
            }
            else if (0 == string.Compare("center", Anchor, StringComparison.OrdinalIgnoreCase))
            {
                m_Anchor = AnchorType.Center;
            }
            else if (0 == string.Compare("right", Anchor, StringComparison.OrdinalIgnoreCase))
            {
                m_Anchor = AnchorType.Right;
            }

            m_HorizontalMinPercentage = HorizontalChangeMin / 100.0;
            m_HorizontalMaxPercentage = HorizontalChangeMax / 100.0;

            #endregion
        }



        /// <summary>
        /// Apply animation for Transform.
        /// </summary>
        /// <param name="widthRatio">width ratio</param>
        /// <param name="anchorX">anchor x</param>
        public void ApplyAnimation(double widthRatio, double anchorX)
        {
            // Unlike the parameterless overload, this one scales the matrix currently in place, so
            // two calls with 0.5 leave a quarter of the width; anchorX is the x position that
            // stays fixed.
            Path path = m_TargetCtrl as Path;

            if (path != null)
            {
                MatrixTransform mt = path.Data.Transform as MatrixTransform;
                Matrix mat = mt.Matrix; 
                
                // Change width.
                if (widthRatio == 0)
                {
                    // A zero ratio bypasses the blend: it also zeroes M22 and sets OffsetX to a
                    // fixed -100.
                    mat.M11 = 0;
                    mat.M22 = 0;

                    mat.OffsetX = -100;
                }
                else
                {
                    mat.M11 = mat.M11 * widthRatio;
                    mat.M21 = mat.M21 * widthRatio;
                    // Blending the old offset with anchorX keeps anchorX fixed: a point at x'
                    // moves to widthRatio*x' + (1-widthRatio)*anchorX, so with 0.5 and anchor 100
                    // a point at 60 moves to 80.
                    mat.OffsetX = mat.OffsetX * widthRatio + anchorX * (1 - widthRatio);
                }

                mt.Matrix = mat;
            }
        }
        #endregion

        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem item = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            // The parsed number lands in m_ParsedTagValue, and the parse result is the first part
            // of IsTagValueValid.
            IsTagValueValid = ObraTraDataItem.ParseTagValue(item, out m_ParsedTagValue);
            // Only a Tag-driven range reads its limits from the item's PropertyBag, through
            // SetMinMax, which is handed this object.
            if (MinMaxType == AnimateUtils.MinMaxEnumType.Tag)
            {
                if (item.PropertyBag != null)
                {
                    AnimateUtils.SetMinMax(item, this);
                }
            }

            // Equal limits are rejected because the interpolation in ApplyAnimation divides by
            // TagMaxValue - TagMinValue.
            IsTagValueValid = IsTagValueValid && IsTagMaxValid && IsTagMinValid && (TagMaxValue != TagMinValue);
        }

        public bool IsRequireConnection
        {
            get { return true; }
        }

        public void ApplyAnimation()
        {
            // Guards the same zero divisor; the matrix is left as it is.
            if (0 == TagMaxValue - TagMinValue)
            {
                return;
            }
            m_ParsedTagValue = AnimateUtils.CheckRangeForTagValue(TagMinValue, TagMaxValue, m_ParsedTagValue);
            // Linear map from the tag range to a width ratio: with a tag range of 0..200,
            // HorizontalChange 20..100 (0.2..1.0) and a tag of 50, ratio = 0.2 + 0.8*50/200 = 0.4.
            double ratio = m_HorizontalMinPercentage + (m_HorizontalMaxPercentage - m_HorizontalMinPercentage) * (m_ParsedTagValue - TagMinValue) / (TagMaxValue - TagMinValue);
            // Negative results, possible when a percentage limit is negative, are raised to 0 so
            // the horizontal scale never changes sign.
            ratio = Math.Max(ratio, 0);

            Path path = m_TargetCtrl as Path;

            if (path != null)
            {
                MatrixTransform mt = path.Data.Transform as MatrixTransform;

                Matrix tmpMat = mt.Matrix;
                tmpMat.M11 = m_OriginalM11 * ratio;
                tmpMat.M21 = m_OriginalM21 * ratio;

                // A zero ratio skips the anchor formula: it also zeroes M22 and OffsetY and puts
                // OffsetX at a fixed -100 instead of at the anchor.
                if (ratio == 0)
                {
                    tmpMat.M11 = 0;
                    tmpMat.M22 = 0;
                    tmpMat.OffsetY = 0;

                    tmpMat.OffsetX = -100;
                }
                else
                {
                    // Each case uses offset = original*ratio + anchor*(1-ratio) so the anchor x
                    // stays put. With bounds left 40, width 80, ratio 0.5 and the Center anchor at
                    // 80, a point at 40 moves to 60 and one at 120 moves to 100.
                    switch (m_Anchor)
                    {
                        case AnchorType.Left:
                            tmpMat.OffsetX = m_OriginalOffsetX * ratio + m_OriginalLeft * (1 - ratio);
                            break;
                        case AnchorType.Right:
                            tmpMat.OffsetX = m_OriginalOffsetX * ratio + (m_OriginalLeft + m_OriginalWidth) * (1 - ratio);
                            break;
                        case AnchorType.Center:
                            tmpMat.OffsetX = m_OriginalOffsetX * ratio + (m_OriginalLeft + m_OriginalWidth / 2) * (1 - ratio);
                            break;
                    }

                }
                
                mt.Matrix = tmpMat;
            }
        }


        #region - IComparable<IAnimate> Members

        /// <summary>
        /// Orders animations by ApplyAnimationOrder, which this class fixes at 1.
        /// </summary>
        public int CompareTo(IAnimate iAnimate)
        {
            return ApplyAnimationOrder.CompareTo(iAnimate.ApplyAnimationOrder);
        }

        public void InitializeRamlResource(DisplaySettings displaySettings, FrameworkElement parent)
        {
            // The element this resource is attached to becomes the target; InitializeTransform
            // reads it, so it must be set first.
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

        public bool IsTagMinValid
        {
            get;
            set;
        }

        public bool IsTagMaxValid
        {
            get;
            set;
        }

        public AnimateUtils.MinMaxEnumType MinMaxType
        {
            get;
            set;
        }
        public bool IsTagValueValid
        {
            get;
            set;
        }
        #endregion

        public bool IsTransformAnimation
        {
            get { return true; }
        }

        public int ApplyAnimationOrder
        {
            get { return 1; }
        }
    }
}
