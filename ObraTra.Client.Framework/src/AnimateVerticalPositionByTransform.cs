using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using ObraTra.Client.API;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Windows.Shapes;


namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Moves a Path vertically by adding a tag-scaled pixel offset to the OffsetY of the
    /// MatrixTransform on its geometry. Only Path targets are moved; any other target is left
    /// untouched.
    /// </summary>
    public class AnimateVerticalPositionByTransform : Panel, IAnimationTagValueRange, IAnimate
    {
        #region Private data.

        private FrameworkElement m_TargetCtrl;
        private double m_ParsedTagValue;

        #endregion



        #region Internal members of IAnimate

        public double VerticalOffsetMin
        {
            get;
            set;
        }

        public double VerticalOffsetMax
        {
            get;
            set;
        }

        public double TagMinValue
        {
            get;
            set;
        }

        public double TagMaxValue
        {
            get;
            set;
        }

        #endregion // Internal members of IAnimate

        #region Public methods

        /// <summary>
        /// Adds pixelToMove to the current OffsetY, so repeated calls accumulate rather than set an
        /// absolute position. InitializeTransform gave the Path's geometry a MatrixTransform.
        /// </summary>
        public void ApplyAnimation(double pixelToMove)
        {
 

            Path pathObject = m_TargetCtrl as Path;

            if (pathObject != null)
            {
                MatrixTransform transform = pathObject.Data.Transform as MatrixTransform;
                Matrix widthMatrix = transform.Matrix;

                // Matrix is a struct, so the edited copy has to be assigned back to the transform
                // for the change to take effect.
                widthMatrix.OffsetY += pixelToMove;

                transform.Matrix = widthMatrix;

            }

        }

        #endregion

        #region Constructor

        public AnimateVerticalPositionByTransform()
        {
            // Limits count as valid until a tag-supplied range says otherwise, so fixed limits
            // work without any tag properties.
            IsTagMinValid = true;
            IsTagMaxValid = true;
        }

        #endregion // Constructor

        #region Private helper methods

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

        #endregion // Private helper methods



        #region ITagValueUpdateSubscriber Members

        /// <summary>
        /// Control is informed of a tag value change by the containing RamlPage.  All tag value updates
        /// (including RealTime and Simulated) will arrive via this callback.
        /// </summary>
        /// <param name="dataItems"></param>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            var dataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            // Parsing sets validity first; the final line below then also folds in the limit flags
            // and the range check.
            IsTagValueValid = ObraTraDataItem.ParseTagValue(dataItem, out m_ParsedTagValue);

            // With tag-driven limits, the tag's property bag may overwrite TagMinValue,
            // TagMaxValue and their validity flags before validity is decided.
            if (MinMaxType == AnimateUtils.MinMaxEnumType.Tag)
            {
                if (dataItem.PropertyBag != null)
                {
                    AnimateUtils.SetMinMax(dataItem, this);
                }
            }
            // An equal min and max would make the scaling in ApplyAnimation divide by zero, so
            // such a value is treated as invalid.
            IsTagValueValid = ((IsTagValueValid && IsTagMaxValid) && IsTagMinValid) && ((TagMaxValue != TagMinValue));
        }


        #endregion

        #region ITagValueUpdateSubscriber Members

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

        #region IComparable<IAnimate> Members

        /// <summary>
        /// Compares the order of animation
        /// </summary>
        /// <param name="iAnimate"></param>
        /// <returns></returns>
        public int CompareTo(IAnimate iAnimate)
        {
            // Animations are sorted by ApplyAnimationOrder, and this one runs third (3), after
            // width (1).
            return ApplyAnimationOrder.CompareTo(iAnimate.ApplyAnimationOrder);
        }

        #endregion

        #region IRamlResourceItem Members

        public void InitializeRamlResource(DisplaySettings displaySettings, FrameworkElement parent)
        {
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


        #region Public properties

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
            get { return 3; }
        }
        #endregion // Public properties

        #region IAnimate Members

        /// <summary>
        /// Apply visual attribute change of target UIElement based on data controlled by this object.
        /// </summary>
        public void ApplyAnimation()
        {
            // Guards the division below. When min equals max, the shape is simply not moved.
            if (TagMaxValue - TagMinValue != 0)
            {
                // Clamps the value into the tag range, so the offset stays between
                // VerticalOffsetMin and VerticalOffsetMax.
                m_ParsedTagValue = AnimateUtils.CheckRangeForTagValue(TagMinValue, TagMaxValue, m_ParsedTagValue);

                // Calculate the pixel to move on y axis
                double pixelToMove = VerticalOffsetMin + (VerticalOffsetMax - VerticalOffsetMin) * (m_ParsedTagValue - TagMinValue) / (TagMaxValue - TagMinValue);


                // Example: offsets 0..50, tag 0..100 and value 40 give 0 + 50 * 40 / 100 = 20
                // pixels. The offset is added to the existing OffsetY rather than replacing it.
                Path pathObject = m_TargetCtrl as Path;

                if (pathObject != null)
                {
                    MatrixTransform transform = pathObject.Data.Transform as MatrixTransform;
                    Matrix widthMatrix = transform.Matrix;

                    widthMatrix.OffsetY += pixelToMove;

                    transform.Matrix = widthMatrix;

                }
            }

        }
        #endregion // IAnimate Members


    }


}
