using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ObraTra.Client.API;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// This class encapuslates the rotation animation for Path elements.
    /// </summary>
    public class AnimateRotation : Panel, IAnimationTagValueRange, IAnimate, ITagValueUpdateSubscriber, IRamlResourceItem, IComparable<IAnimate>
    {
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

        // Target control
        private FrameworkElement m_TargetCtrl;

        // MatrixTransform object to animate
        private MatrixTransform m_MatrixTransform;

        // Parsed tag value, set when OnValueChanged is called
        private double m_ParsedTagValue;

        // Original bounding rectangle of group elements
        private Rect m_OriginalBounds;

        // List of animation objects for the group element
        private List<IAnimate> m_RotationAnimations;

        // Display Settings
        private DisplaySettings m_DisplaySettings;

        // Initialize transform
        private void InitializeTransform()
        {
            // Only ICompoundControl targets are prepared; for any other element no transform is
            // captured, so ApplyAnimation(double, Point) on this instance leaves it untouched.
            ICompoundControl group = m_TargetCtrl as ICompoundControl;
            if (group != null)
            {
                // target is a group
                if (group.IsGroup)
                {
                    // Bounds are captured once, before any rotation, so later center points stay
                    // fixed to the unrotated layout instead of drifting as children turn.
                    m_OriginalBounds = group.Bounds;
                    m_RotationAnimations = new List<IAnimate>();
                    // Child animations are built once here; children added to the group afterwards
                    // get no rotation.
                    CreateRotationAnimationList(group);
                }
                else
                {
                    // target is not a group
                    TransformGroup rtGroup = m_TargetCtrl.GetValue(UIElement.RenderTransformProperty) as TransformGroup;
                    // Reuses an existing TransformGroup so other transform animations on the same
                    // element keep their entries.
                    if (rtGroup == null)
                    {
                        rtGroup = new TransformGroup();
                        m_TargetCtrl.SetValue(UIElement.RenderTransformProperty, rtGroup);
                    }
                    if (rtGroup.Children.Count > 0)
                    {
                        // Slot 0 is treated as this animation's matrix, so a second
                        // InitializeRamlResource call finds and reuses it instead of stacking
                        // another one.
                        m_MatrixTransform = rtGroup.Children[0] as MatrixTransform;
                    }
                    if (m_MatrixTransform == null)
                    {
                        // Canvas.Left/Top are moved into the matrix offset and zeroed, so the
                        // rotation offsets below act in the same coordinates as the position;
                        // reading them back afterwards gives 0.
                        m_MatrixTransform = new MatrixTransform();
                        Matrix matrix = m_MatrixTransform.Matrix;
                        matrix.OffsetX = AnimateUtils.GetCanvasPosition(m_TargetCtrl, Canvas.LeftProperty);
                        matrix.OffsetY = AnimateUtils.GetCanvasPosition(m_TargetCtrl, Canvas.TopProperty);
                        m_MatrixTransform.Matrix = matrix;
                        m_TargetCtrl.SetValue(Canvas.LeftProperty, 0.0);
                        m_TargetCtrl.SetValue(Canvas.TopProperty, 0.0);
                        // Inserted first so any later transforms in the group are applied after
                        // this one.
                        rtGroup.Children.Insert(0, m_MatrixTransform);
                    }
                }
            }
        }

        // Create rotation animations for elements in group
        private void CreateRotationAnimationList(ICompoundControl root)
        {
            // Walks nested groups depth first, making one flat list with an entry per leaf so each
            // leaf is rotated about the group's shared center.
            foreach (UIElement child in root.Children)
            {
                ICompoundControl group = child as ICompoundControl;
                if (group != null)
                {
                    if (group.IsGroup)
                    {
                        CreateRotationAnimationList(group);
                    }
                    else
                    {
                        // Non-group compound controls get a full AnimateRotation, which moves them
                        // through their RenderTransform matrix.
                        FrameworkElement element = child as FrameworkElement;
                        if (child != null)
                        {
                            AnimateRotation rotation = new AnimateRotation();
                            IRamlResourceItem ri = rotation as IRamlResourceItem;
                            if (ri != null)
                            {
                                ri.InitializeRamlResource(m_DisplaySettings, element);
                            }
                            m_RotationAnimations.Add(rotation);
                        }
                    }
                }
                else
                {
                    // Bare Path children are rotated through their geometry transform instead;
                    // children of any other type are skipped.
                    System.Windows.Shapes.Path path = child as System.Windows.Shapes.Path;
                    if (path != null)
                    {
                        AnimateRotationByTransform rotation = new AnimateRotationByTransform();
                        IRamlResourceItem ri = rotation as IRamlResourceItem;
                        if (ri != null)
                        {
                            ri.InitializeRamlResource(m_DisplaySettings, path);
                        }
                        m_RotationAnimations.Add(rotation);
                    }
                }
            }
        }

        /// <summary>
        /// Constructor for rotation animation
        /// </summary>
        public AnimateRotation()
        {
            // Limits default to valid so a fixed, non-tag range works without SetMinMax ever being
            // called.
            IsTagMinValid = true;
            IsTagMaxValid = true;
        }

        /// <summary>
        /// Initializer for animate rotation control
        /// </summary>
        /// <param name="displaySettings">Display settings with tag server instance</param>
        /// <param name="parent">Parent framework element</param>
        public void InitializeRamlResource(DisplaySettings displaySettings, FrameworkElement parent)
        {
            m_DisplaySettings = displaySettings;
            m_TargetCtrl = parent;
            InitializeTransform();
        }

        /// <summary>
        /// Value change notification for associated data items.
        /// </summary>
        /// <param name="dataItems">Data items associated with the control.</param>
        public void OnValueChanged(List<ObraTraDataItem> dataItems)
        {
            ObraTraDataItem dataItem = CommonClientAPIUtilities.GetDataItemForDefaultProperty(dataItems);
            // Validity from the parse is kept but further narrowed below; ApplyAnimation itself
            // does not read this flag.
            IsTagValueValid = ObraTraDataItem.ParseTagValue(dataItem, out m_ParsedTagValue);

            // Set MinMax value
            if (MinMaxType == AnimateUtils.MinMaxEnumType.Tag)
            {
                if (dataItem.PropertyBag != null)
                {
                    // With tag-supplied limits, a property bag may replace TagMinValue/TagMaxValue
                    // and their valid flags on every update.
                    AnimateUtils.SetMinMax(dataItem, this);
                }
            }

            // Equal limits would make the angle formula divide by zero, so such a range counts as
            // invalid.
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
        /// Gets a flag indicating whether tag value is valid.
        /// </summary>
        public bool IsTagValueValid { get; set; }

        /// <summary>
        /// Rotation animation affects RenderTransform
        /// </summary>
        public bool IsTransformAnimation { get { return true; } }

        /// <summary>
        /// Value indicating Order of animation apply process. Animation with smaller value will be processed first.
        /// </summary>
        public int ApplyAnimationOrder { get { return 4; } }

        // Applies rotation, moves rotation center
        private void Rotate(double rotateAngle, Point centerPoint)
        {
            if (m_MatrixTransform != null)
            {
                // The rotation is composed onto the current matrix, so each call adds to the
                // rotation already present rather than setting an absolute angle.
                rotateAngle = rotateAngle * Math.PI / 180; // to radians
                Matrix rm = new Matrix();
                Matrix m = m_MatrixTransform.Matrix;
                double cos = Math.Cos(rotateAngle);
                double sin = Math.Sin(rotateAngle);
                // Post-multiplies the existing matrix by a rotation about (cx, cy); e.g. 90
                // degrees about (10, 0) sends the point (20, 0) to (10, 10).
                rm.M11 = m.M11 * cos - m.M12 * sin;
                rm.M12 = m.M11 * sin + m.M12 * cos;
                rm.M21 = m.M21 * cos - m.M22 * sin;
                rm.M22 = m.M21 * sin + m.M22 * cos;
                double cx = centerPoint.X;
                double cy = centerPoint.Y;
                rm.OffsetX = m.OffsetX * cos - m.OffsetY * sin + cx * (1 - cos) + cy * sin;
                rm.OffsetY = m.OffsetX * sin + m.OffsetY * cos - cx * sin + cy * (1 - cos);
                m_MatrixTransform.Matrix = rm;
            }
        }

        /// <summary>
        /// Updates RenderTransform.
        /// Handles rotation with extra rotation, moves rotation center
        /// </summary>
        public void ApplyAnimation(double rotateAngle, Point centerPoint)
        {
            ICompoundControl group = m_TargetCtrl as ICompoundControl;
            if (group != null)
            {
                // Called by the parent group with the group's center, so every member turns about
                // the same point.
                Rotate(rotateAngle, centerPoint);

                // Incorrect calculations of RenderTransform caused by rotation around center at Angle of 90.
                // Workaround for that is to rotate backwards correcting error.
                Rect bounds = group.Bounds;
                if (!bounds.IsEmpty)
                {
                    double centerX = (bounds.Left + bounds.Right) / 2;
                    double centerY = (bounds.Top + bounds.Bottom) / 2;
                    // Rotating back by the same angle about the element's new bounds center undoes
                    // the turn while keeping the displacement from the first step, so the element
                    // ends up moved around the group center but unrotated.
                    Rotate(-rotateAngle, new Point(centerX, centerY));
                }
            }
        }

        /// <summary>
        /// Updates Rotation Angle
        /// </summary>
        public void ApplyAnimation()
        {
            // Skips the update entirely on a zero-width range, leaving the previous transform as
            // it is.
            if (TagMaxValue - TagMinValue != 0.0)
            {
                // Validate tag range
                m_ParsedTagValue = AnimateUtils.CheckRangeForTagValue(TagMinValue, TagMaxValue, m_ParsedTagValue);

                // Calculate rotation angle based on parsed tag value and tag min/max
                double rotateAngle = RotationMin + (RotationMax - RotationMin) * (m_ParsedTagValue - TagMinValue) / (TagMaxValue - TagMinValue);

                // Calculate center point
                ICompoundControl group = m_TargetCtrl as ICompoundControl;
                double centerX = 0.0, centerY = 0.0;
                if (group != null)
                {
                    Rect bounds;
                    if (group.IsGroup)
                    {
                        // A Rect stored in Tag takes priority over the bounds captured at
                        // initialization.
                        if (m_TargetCtrl.Tag is Rect)
                        {
                            bounds = (Rect)m_TargetCtrl.Tag;
                        }
                        else
                        {
                            bounds = m_OriginalBounds;
                        }

                    }
                    else
                    {
                        bounds = group.Bounds;
                    }
                    if (bounds.IsEmpty)
                    {
                        // Empty bounds give no reference point, so nothing is rotated.
                        return;
                    }
                    // 0 to 8 pick a corner or edge midpoint, row by row from top-left to
                    // bottom-right; 9 is the center shifted by OffsetX/OffsetY. Any other value
                    // leaves the center at (0, 0).
                    switch (CenterOfRotation)
                    {
                        case 0:
                            centerX = bounds.Left;
                            centerY = bounds.Top;
                            break;
                        case 1:
                            centerX = bounds.Left + bounds.Width / 2;
                            centerY = bounds.Top;
                            break;
                        case 2:
                            centerX = bounds.Left + bounds.Width;
                            centerY = bounds.Top;
                            break;
                        case 3:
                            centerX = bounds.Left;
                            centerY = bounds.Top + bounds.Height / 2;
                            break;
                        case 4:
                            centerX = bounds.Left + bounds.Width / 2;
                            centerY = bounds.Top + bounds.Height / 2;
                            break;
                        case 5:
                            centerX = bounds.Left + bounds.Width;
                            centerY = bounds.Top + bounds.Height / 2;
                            break;
                        case 6:
                            centerX = bounds.Left;
                            centerY = bounds.Top + bounds.Height;
                            break;
                        case 7:
                            centerX = bounds.Left + bounds.Width / 2;
                            centerY = bounds.Top + bounds.Height;
                            break;
                        case 8:
                            centerX = bounds.Left + bounds.Width;
                            centerY = bounds.Top + bounds.Height;
                            break;
                        case 9:
                            centerX = bounds.Left + bounds.Width / 2 + OffsetX;
                            centerY = bounds.Top + bounds.Height / 2 + OffsetY;
                            break;
                    }

                    // Handle group rotation animation
                    if (group.IsGroup)
                    {
                        // The group itself is not transformed; only each member is moved about the
                        // shared center.
                        foreach (var item in m_RotationAnimations)
                        {
                            AnimateRotationByTransform apply = item as AnimateRotationByTransform;
                            if (apply != null)
                            {
                                apply.ApplyAnimation(rotateAngle, new Point(centerX, centerY));
                            }
                            else
                            {
                                AnimateRotation rot = item as AnimateRotation;
                                if (rot != null)
                                {
                                    rot.ApplyAnimation(rotateAngle, new Point(centerX, centerY));
                                }
                            }
                        }
                    }
                    else
                    {
                        // Apply rotation and smove rotation center
                        if (CenterOfRotation != 4)
                        {
                            Rotate(rotateAngle, new Point(centerX, centerY));

                            // Incorrect calculations of RenderTransform caused by rotation around center at Angle of 90.
                            // Workaround for that is to rotate backwards correcting error.
                            Rect newBounds = group.Bounds;
                            if (!newBounds.IsEmpty)
                            {
                                // Rotating back about the element's own center keeps only the
                                // displacement from the first rotation.
                                centerX = (newBounds.Left + newBounds.Right) / 2;
                                centerY = (newBounds.Top + newBounds.Bottom) / 2;
                                Rotate(-rotateAngle, new Point(centerX, centerY));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Implement IComparable<IAnimate>.
        /// Order animation in apply process
        /// </summary>
        public int CompareTo(IAnimate other)
        {
            return ApplyAnimationOrder.CompareTo(other.ApplyAnimationOrder);
        }
    }
}
