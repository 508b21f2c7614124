/*
 * Scales a Path's geometry vertically in proportion to a tag value by editing a MatrixTransform on
 * Path.Data, keeping the top, middle or bottom of the original geometry bounds fixed.
 * InitializeRamlResource stores the path and calls InitializeTransform, which installs the
 * transform if needed and records the original matrix terms and bounds. OnValueChanged parses the
 * tag value and its validity. The parameterless ApplyAnimation rebuilds the vertical terms from
 * the recorded originals. The two-argument ApplyAnimation is used by a group AnimateHeight, which
 * supplies the ratio and anchor line itself.
 */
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
    public class AnimateHeightByTransform : Panel, IAnimationTagValueRange, IAnimate, ITagValueUpdateSubscriber, IRamlResourceItem,
        IComparable<IAnimate>
    {
        /// <summary>
        /// Percent of the original height at the tag minimum and maximum, divided by 100 in
        /// InitializeTransform. They must be set before InitializeRamlResource.
        /// </summary>
        public double VerticalChangeMin { get; set; }
        public double VerticalChangeMax { get; set; }
        /// <summary>
        /// Matched case-insensitively; any value other than top, middle or bottom leaves m_Anchor
        /// at Top.
        /// </summary>
        public string Anchor { get; set; }

        public double TagMinValue { get; set; }
        public double TagMaxValue { get; set; }

        public AnimateHeightByTransform()
        {
            IsTagMinValid = true;
            IsTagMaxValid = true;
        }

        private enum AnchorType
        {
            Top = 0,
            Middle = 1,
            Bottom = 2
        }
        /// <summary>
        /// These originals are captured in InitializeTransform. The parameterless ApplyAnimation
        /// derives M12, M22 and OffsetY from them rather than from the current matrix.
        /// </summary>
        private AnchorType m_Anchor;
        private FrameworkElement m_TargetCtrl;
        private double m_VerticalMinPercentage;
        private double m_VerticalMaxPercentage;
        private double m_OriginalHeight;
        private double m_OriginalM12;
        private double m_OriginalM22;
        private double m_OriginalOffsetY;
        private double m_OriginalTop;
        private double m_ParsedTagValue;

        private void InitializeTransform()
        {
            // Only a Path target is prepared; for any other element the originals stay 0.
            Path parentPath = m_TargetCtrl as Path;
            if (parentPath != null)
            {
                // Installs a MatrixTransform holding the geometry's current transform (identity when
                // there is none), so that transform is captured as the baseline.
                var matTransform = parentPath.Data.Transform as MatrixTransform;
                if (matTransform == null)
                {
                    matTransform = new MatrixTransform();
                    matTransform.Matrix = AnimateUtils.GetGeometryMatrix(parentPath.Data);
                    parentPath.Data.Transform = matTransform;
                }
                var mat = matTransform.Matrix;
                m_OriginalM12 = mat.M12;
                m_OriginalM22 = mat.M22;
                m_OriginalOffsetY = mat.OffsetY;
                // The top and height of the geometry bounds define the top, middle and bottom
                // anchor lines used by ApplyAnimation.
                m_OriginalHeight = parentPath.Data.Bounds.Height;
                m_OriginalTop = parentPath.Data.Bounds.Top;
            }
            if (string.Compare("top", Anchor, StringComparison.OrdinalIgnoreCase) == 0)
            {
                m_Anchor = AnchorType.Top;
            }
            else if (string.Compare("middle", Anchor, StringComparison.OrdinalIgnoreCase) == 0)
            {
                m_Anchor = AnchorType.Middle;
            }
            else if (string.Compare("bottom", Anchor, StringComparison.OrdinalIgnoreCase) == 0)
            {
                m_Anchor = AnchorType.Bottom;
            }
            // For example, 50 and 150 become 0.5 and 1.5.
            m_VerticalMinPercentage = (VerticalChangeMin / 100);
            m_VerticalMaxPercentage = (VerticalChangeMax / 100);
        }

        /// <summary>
        /// Called by a group AnimateHeight with its ratio and anchor line. It scales the current
        /// matrix about anchorY the same way AnimateHeight does for compound controls.
        /// </summary>
        public void ApplyAnimation(double heightRatio, double anchorY)
        {
            heightRatio = Math.Max(0.0, heightRatio); 
            Path parentPath = m_TargetCtrl as Path;
            if (parentPath != null)
            {
                var matTransform = parentPath.Data.Transform as MatrixTransform;
                if (matTransform != null)
                {
                    Matrix mat = matTransform.Matrix;
                    // A zero ratio collapses the geometry and moves it to OffsetY -100.
                    if (heightRatio == 0.0)
                    {
                        mat.M11 = 0.0;
                        mat.M22 = 0.0;
                        mat.OffsetY = -100;
                    }
                    else
                    {
                        mat.M12 *= heightRatio;
                        mat.M22 *= heightRatio;
                        mat.OffsetY = mat.OffsetY*heightRatio + anchorY*(1.0 - heightRatio);
                    }
                    matTransform.Matrix = mat;
                }                
            }
        }

        #region IRamlResourceItem Members

        /// <summary>
        /// displaySettings is not stored by this class.
        /// </summary>
        public void InitializeRamlResource(DisplaySettings displaySettings, FrameworkElement parent)
        {
            m_TargetCtrl = parent;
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

        /// <summary>
        /// Maps the tag value to a ratio as AnimateHeight does, then sets the vertical terms from
        /// the originals. For original top 10, height 100, OffsetY 0, Bottom anchor and ratio 0.5,
        /// OffsetY becomes 110*0.5 = 55, so y = 110 maps to 110*0.5 + 55 = 110.
        /// </summary>
        public void ApplyAnimation()
        {
            // A zero-width range would divide by zero, so nothing is applied.
            if (TagMaxValue - TagMinValue != 0.0)
            {
                m_ParsedTagValue = AnimateUtils.CheckRangeForTagValue(TagMinValue, TagMaxValue, m_ParsedTagValue);
                double ratio = m_VerticalMinPercentage + (m_VerticalMaxPercentage - m_VerticalMinPercentage) * (m_ParsedTagValue - TagMinValue) / (TagMaxValue - TagMinValue);
                ratio = Math.Max(ratio, 0.0);
                Path parentPath = m_TargetCtrl as Path;
                if (parentPath != null)
                {
                    // Relies on InitializeTransform having placed a MatrixTransform on Path.Data.
                    var matTransform = parentPath.Data.Transform as MatrixTransform;
                    var mat = matTransform.Matrix;
                    mat.M12 = m_OriginalM12 * ratio;
                    mat.M22 = m_OriginalM22 * ratio;
                    // At ratio zero the geometry collapses, and both offsets are set to 0 and
                    // -100.
                    if (ratio == 0.0)
                    {
                        mat.M11 = 0.0;
                        mat.M22 = 0.0;
                        mat.OffsetX = 0;
                        mat.OffsetY = -100;
                    }
                    else if (m_Anchor == AnchorType.Top)
                    {
                        mat.OffsetY = m_OriginalOffsetY * ratio + m_OriginalTop * (1.0 - ratio);
                    }
                    else if (m_Anchor == AnchorType.Bottom)
                    {
                        mat.OffsetY = m_OriginalOffsetY * ratio + (m_OriginalHeight + m_OriginalTop) * (1.0 - ratio);
                    }
                    else if (m_Anchor == AnchorType.Middle)
                    {
                        mat.OffsetY = m_OriginalOffsetY * ratio + (m_OriginalHeight / 2.0 + m_OriginalTop) * (1.0 - ratio);
                    }
                    matTransform.Matrix = mat;
                }
            }
        }
        #endregion
        #region ITagValueUpdateSubscriber Members

        /// <summary>
        /// Works the same way as AnimateHeight.OnValueChanged: the value counts as valid only if it
        /// parses, both limits are valid and the range is non-empty.
        /// </summary>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            var dataItemNative = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            IsTagValueValid = ObraTraDataItem.ParseTagValue(dataItemNative, out m_ParsedTagValue);
            if (this.MinMaxType == AnimateUtils.MinMaxEnumType.Tag)
            {
                bool isDataBag = dataItemNative.PropertyBag != null;
                if (isDataBag)
                {
                    AnimateUtils.SetMinMax(dataItemNative, this);
                }
            }
            this.IsTagValueValid = this.IsTagValueValid && this.IsTagMaxValid && this.IsTagMinValid && (TagMaxValue != TagMinValue);
            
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
        /// <summary>
        /// ApplyAnimationOrder is always 0 here, so this compares equal to any other order-0
        /// animation.
        /// </summary>
        public int CompareTo(IAnimate iAnimate)
        {
            return this.ApplyAnimationOrder.CompareTo(iAnimate.ApplyAnimationOrder);
        }
        #endregion
    }
}
