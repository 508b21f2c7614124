using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ObraTra.Client.API;
using System.Windows.Shapes;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// This class implements animation for rotation of closed path shapes possibly defined by non matrix transform
    /// </summary>
    public class AnimateRotationByTransform : Panel, IAnimationTagValueRange, IAnimate, ITagValueUpdateSubscriber, IRamlResourceItem, IComparable<IAnimate>
    {
        // Closed path FrameworkElement
        FrameworkElement m_TargetCtrl;

        // Path geometry of rectangle
        private Path m_TargetPath;

        /// <summary>
        /// Gets or sets rotation angle used in ApplyAnimation when rotation type is set to TagMinRotaion
        /// </summary>
        public int RotationMin { get; set; }

        /// <summary>
        /// Gets or sets rotation angle used in ApplyAnimation when rotation type is set to TagMaxRotaion
        /// </summary>
        public int RotationMax { get; set; }

        /// <summary>
        /// Gets or sets minimum rotation value
        /// </summary>
        public double TagMinValue { get; set; }

        /// <summary>
        /// Gets or sets maximum rotation value
        /// </summary>
        public double TagMaxValue { get; set; }

        /// <summary>
        /// Gets or sets center of rotation
        /// </summary>
        public int CenterOfRotation { get; set; }

        /// <summary>
        /// Gets or sets X offset to the center of rotation.
        /// </summary>
        public double OffsetX { get; set; }

        /// <summary>
        /// Gets or sets Y offset to the center of rotation.
        /// </summary>
        public double OffsetY { get; set; }

        // Left chooord before transformation
        double m_LeftBeforeTransform;

        // Top coord before transformation
        double m_TopBeforeTransform;

        // Parsed tag value, set when OnValueChanged is called
        private double m_ParsedTagValue;

        // Old bounds height
        private double m_OriginalBoundsHeight;

        // Old bounds width
        private double m_OriginalBoundsWidth;

        // Old transformation
        private double m_OriginalM11;

        // Old transformation
        private double m_OriginalM22;

        // Performs rotation by angle to an endpoint given in screen (user) coordinates
        // Updates the original transform to the same world transform
        public void ApplyAnimation(double rotateAngle, Point centerPoint)
        {
            // This overload is used by AnimateRotation for group members; it needs
            // InitializeRamlResource to have run on a Path, or m_TargetPath is null.
            MatrixTransform transform = m_TargetPath.Data.Transform as MatrixTransform;
            rotateAngle = rotateAngle * Math.PI / 180; // to radians
            Matrix rm = new Matrix();
            Matrix m = transform.Matrix;
            double cos = Math.Cos(rotateAngle);
            double sin = Math.Sin(rotateAngle);
            rm.M11 = m.M11 * cos - m.M12 * sin;
            rm.M12 = m.M11 * sin + m.M12 * cos;
            rm.M21 = m.M21 * cos - m.M22 * sin;
            rm.M22 = m.M21 * sin + m.M22 * cos;
            double cx = centerPoint.X;
            double cy = centerPoint.Y;
            // Same composition as AnimateRotation.Rotate, with the center point taken as given.
            rm.OffsetX = m.OffsetX * cos - m.OffsetY * sin + cx * (1 - cos) + cy * sin;
            rm.OffsetY = m.OffsetX * sin + m.OffsetY * cos - cx * sin + cy * (1 - cos);
            transform.Matrix = rm;
        }

        // Constructor
        public AnimateRotationByTransform()
        {
            IsTagMinValid = true;
            IsTagMaxValid = true;
        }

        // Initialize transforms
        private void InitializeTransform()
        {
            m_TargetPath = m_TargetCtrl as Path;
            if (m_TargetPath != null)
            {
                // Geometry with no MatrixTransform gets one holding the same matrix (identity when
                // there is none), so the composing code can always read one.
                MatrixTransform transform = m_TargetPath.Data.Transform as MatrixTransform;
                if (transform == null)
                {
                    transform = new MatrixTransform();
                    Matrix m = AnimateUtils.GetGeometryMatrix(m_TargetPath.Data);
                    transform.Matrix = m;
                    m_TargetPath.Data.Transform = transform;
                }
                Matrix m1 = transform.Matrix;
                // Size and diagonal scale are saved now, so later sizes can be rescaled from the
                // matrix's current scale.
                m_OriginalBoundsHeight = m_TargetPath.Data.Bounds.Height;
                m_OriginalBoundsWidth = m_TargetPath.Data.Bounds.Width;
                m_OriginalM11 = m1.M11;
                m_OriginalM22 = m1.M22;
                double top = m_TargetPath.Data.Bounds.Top;
                double left = m_TargetPath.Data.Bounds.Left;
                // Solves M·p + offset = (left, top) by Cramer's rule to recover the top-left point
                // before the transform; a singular matrix leaves the saved value at 0.
                double det = m1.M12 * m1.M21 - m1.M11 * m1.M22;
                if (det != 0)
                {
                    m_TopBeforeTransform = ((left - m1.OffsetX) * m1.M12 - m1.M11 * (top - m1.OffsetY)) / det;
                }
                det = m1.M22 * m1.M11 - m1.M12 * m1.M21;
                if (det != 0)
                {
                    m_LeftBeforeTransform = ((left - m1.OffsetX) * m1.M22 - m1.M21 * (top - m1.OffsetY)) / det;
                }
            }          
        }

        /// <summary>
        /// Value change notification for associated data items.
        /// </summary>
        /// <param name="dataItems">Data items associated with the control.</param>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem dataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            IsTagValueValid = ObraTraDataItem.ParseTagValue(dataItem, out m_ParsedTagValue);

            // Set MinMax value
            if (MinMaxType == AnimateUtils.MinMaxEnumType.Tag)
            {
                if (dataItem.PropertyBag != null)
                {
                    AnimateUtils.SetMinMax(dataItem, this);
                }
            }

            IsTagValueValid = IsTagValueValid && IsTagMaxValid && IsTagMinValid && TagMaxValue != TagMinValue;
        }

        /// <summary>
        /// Rotation animation always needs tag server connection
        /// </summary>
        public bool IsRequireConnection { get { return true; } }

        /// <summary>
        /// Set rotation animation minimum value
        /// </summary>
        /// <param name="value">Minimum value</param>
        public void SetTagMinValue(double value)
        {
            TagMinValue = value;
        }

        /// <summary>
        /// Set rotation animation Maximum value
        /// </summary>
        /// <param name="value">Maximum value</param>
        public void SetTagMaxValue(double value)
        {
            TagMaxValue = value;
        }

        /// <summary>
        /// Gets or sets flag indicating whether tag minimum value is valid or not.
        /// </summary>
        public bool IsTagMinValid { get; set; }

        /// <summary>
        /// Gets or sets flag indicating whether tag maximum value is valid or not.
        /// </summary>
        public bool IsTagMaxValid { get; set; }

        /// <summary>
        /// Gets or sets TagMinMax type
        /// </summary>
        public AnimateUtils.MinMaxEnumType MinMaxType { get; set; }

        /// <summary>
        /// Implement IComparable<IAnimate>.
        /// Order animation in apply process
        /// </summary>
        public int CompareTo(IAnimate iAnimate)
        {
            return ApplyAnimationOrder.CompareTo(iAnimate.ApplyAnimationOrder);
        }

        /// <summary>
        /// Initializer for animate rotation control
        /// </summary>
        /// <param name="displaySettings">Display settings with tag server instance</param>
        /// <param name="parent">Parent framework element</param>
        public void InitializeRamlResource(DisplaySettings displaySettings, FrameworkElement parent)
        {
            m_TargetCtrl = parent;
            InitializeTransform();
        }

        /// <summary>
        /// Gets value indicating whether tag value is valid
        /// </summary>
        public bool IsTagValueValid { get; set; }

        /// <summary>
        /// Shape rotation animation affects RenderTransform
        /// </summary>
        public bool IsTransformAnimation { get { return true; } }

        /// <summary>
        /// Value indicating Order of animation apply process. Animation with smaller value will be processed first.
        /// </summary>
        public int ApplyAnimationOrder { get { return 4; } }

        /// <summary>
        /// Updates Rotation Angle
        /// </summary>
        public void ApplyAnimation()
        {
            // A zero-width range is skipped, leaving the geometry transform unchanged.
            if (m_TargetPath != null && TagMaxValue - TagMinValue != 0.0)
            {
                // Validate tag range
                m_ParsedTagValue = AnimateUtils.CheckRangeForTagValue(TagMinValue, TagMaxValue, m_ParsedTagValue);

                // Calculate roatation angle based on parsed tag value and tag min/max
                double rotateAngle = RotationMin + (RotationMax - RotationMin) * (m_ParsedTagValue - TagMinValue) / (TagMaxValue - TagMinValue);

                // Update matrix
                MatrixTransform transform = m_TargetPath.Data.Transform as MatrixTransform;
                rotateAngle = rotateAngle * Math.PI / 180; // to radians
                Matrix rm = new Matrix();
                Matrix m = transform.Matrix;
                double h = 0;
                if (m_OriginalM22 != 0)
                {
                    // Height scales with M22 against its initial value; e.g. an initial height of
                    // 40 with M22 going from 1 to 0.5 gives 20. A zero initial scale leaves the
                    // size at 0.
                    h = m.M22 / m_OriginalM22 * m_OriginalBoundsHeight;
                }
                double w = 0;
                if (m_OriginalM11 != 0)
                {
                    w = m.M11 / m_OriginalM11 * m_OriginalBoundsWidth;
                }
                Point p0 = new Point(m_LeftBeforeTransform, m_TopBeforeTransform);
                // The saved point is mapped through the current matrix so corner choices follow
                // earlier moves.
                p0 = m.Transform(p0);
                double top = p0.Y;
                double left = p0.X;
                double cos = Math.Cos(rotateAngle);
                double sin = Math.Sin(rotateAngle);
                rm.M11 = m.M11 * cos - m.M12 * sin;
                rm.M12 = m.M11 * sin + m.M12 * cos;
                rm.M21 = m.M21 * cos - m.M22 * sin;
                rm.M22 = m.M21 * sin + m.M22 * cos;
                double cx = 0, cy = 0;
                // Corner and edge codes match AnimateRotation: 0 to 8 run row by row from
                // top-left, and 9 is the center plus the offset.
                switch (CenterOfRotation)
                {
                    case 0:
                        cx = left;
                        cy = top;
                        break;
                    case 1:
                        cx = left + w / 2;
                        cy = top;
                        break;
                    case 2:
                        cx = left + w;
                        cy = top;
                        break;
                    case 3:
                        cx = left;
                        cy = top + h / 2;
                        break;
                    case 4:
                        cx = left + w / 2;
                        cy = top + h / 2;
                        break;
                    case 5:
                        cx = left + w;
                        cy = top + h / 2;
                        break;
                    case 6:
                        cx = left;
                        cy = top + h;
                        break;
                    case 7:
                        cx = left + w / 2;
                        cy = top + h;
                        break;
                    case 8:
                        cx = left + w;
                        cy = top + h;
                        break;
                    case 9:
                        cx = left + w / 2 + OffsetX;
                        cy = top + h / 2 + OffsetY;
                        break;
                }

                // Composes the rotation about (cx, cy) onto the existing matrix. AnimateCoordinator
                // restores the original matrix before each pass, so updates do not add up.
                rm.OffsetX = m.OffsetX * cos - m.OffsetY * sin + cx * (1 - cos) + cy * sin;
                rm.OffsetY = m.OffsetX * sin + m.OffsetY * cos - cx * sin + cy * (1 - cos);
                transform.Matrix = rm;
            }
        }
    }
}
