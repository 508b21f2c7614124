/*
 * A canvas that groups paths and nested compound controls, reports their combined bounds and
 * switches the children into and out of a wireframe look. Bounds is recomputed on each read from
 * the child paths, each widened by its stroke and skipping names that contain "_shadow", and from
 * nested compound controls. Wireframing sets plain shapes to a transparent fill and black stroke
 * and keeps their original brushes per shape so they can be restored. It passes the request on to
 * children that implement IWireframe and turns off each child's "<name>_at" touch animation.
 * ApplyWireframe recurses into nested groups and checks the display's animate coordinators to
 * decide whether an animated child stays wireframed when the group wireframe is lifted.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using ObraTra.Client.Framework;

namespace ObraTra.Client.Controls
{
    /// <summary>
    /// A group that is a collection of paths and/or other groups
    /// </summary>
    public class Group : Canvas, ICompoundControl
    {
        #region Helper classes
        /// <summary>
        /// Brushes saved from a shape before it was wireframed, plus whether it is wireframed now.
        /// </summary>
        private class PathColorInfo
        {
            public Brush m_Fill;
            public Brush m_Stroke;
            public bool m_IsWireframed;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Result of the last bounds calculation; it is Rect.Empty when no child contributes.
        /// </summary>
        private Rect m_Bounds;
        /// <summary>
        /// Keyed by the shape itself, so shapes with the same name or no name keep their own
        /// colors.
        /// </summary>
        private System.Collections.Generic.Dictionary<Shape, PathColorInfo> m_ShapeToColorInfo;
        #endregion

        #region Constructor
        public Group()
        {
            m_ShapeToColorInfo = new System.Collections.Generic.Dictionary<Shape, PathColorInfo>();
        }
        #endregion

        #region Methods
        /// <summary>
        /// A union that starts from Rect.Empty yields just the first rectangle. Each path grows by
        /// half its stroke on every side; for example, bounds of (10,10,20,20) with stroke 2 become
        /// (9,9,22,22).
        /// </summary>
        private void CalculateBounds()
        {
            m_Bounds = Rect.Empty;

            foreach (UIElement child in Children)
            {
                Path path = child as Path;
                if (path != null)
                {
                    // exclude path that has "_shadow" in its name
                    if (!path.Name.Contains("_shadow"))
                    {
                        Rect bounds = ObraTra.Client.Framework.FrameworkUtils.GetBounds(path);

                        double l = bounds.Left - path.StrokeThickness / 2;
                        double t = bounds.Top - path.StrokeThickness / 2;
                        double w = bounds.Width + path.StrokeThickness;
                        double h = bounds.Height + path.StrokeThickness;

                        m_Bounds.Union(new Rect(l, t, w, h));
                    }
                }
                else
                {
                    // Children that are neither paths nor compound controls do not affect the
                    // bounds.
                    ICompoundControl compoundControl = child as ICompoundControl;
                    if (compoundControl != null)
                    {
                        m_Bounds.Union(compoundControl.Bounds);
                    }
                }
            }
        }
        #endregion

        #region ICompound members
        public bool IsGroup
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Recomputed on each get, and nested groups recompute theirs in turn, so the cost grows
        /// with the whole subtree.
        /// </summary>
        public Rect Bounds
        {
            get
            {
                CalculateBounds();
                return m_Bounds;
            }
        }

        public Brush Fill
        {
            get
            {
                return null;
            }
        }

        public Brush Stroke
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Elements implementing IWireframe handle the source themselves. For plain shapes the
        /// source is ignored, so group and object wireframing share one saved state per shape.
        /// </summary>
        private void EnableWireFrame(UIElement uiElement, WireframeSource wireframeSource)
        {
            if (uiElement is IWireframe)
            {
                ((IWireframe)uiElement).EnableWireframe(wireframeSource);
            }
            else if (uiElement is Shape)
            {
                Shape shape = (Shape)uiElement;

                PathColorInfo pathColorInfo;
                // The first wireframe call saves the shape's current brushes; entries are not
                // removed here.
                if (!m_ShapeToColorInfo.TryGetValue(shape, out pathColorInfo))
                {
                    pathColorInfo = new PathColorInfo
                    {
                        m_Fill = shape.Fill,
                        m_Stroke = shape.Stroke,
                        m_IsWireframed = false
                    };

                    m_ShapeToColorInfo.Add(shape, pathColorInfo);
                }

                // Repeat calls while a shape is wireframed change nothing, so the saved originals
                // are never overwritten by the wireframe brushes.
                if (!pathColorInfo.m_IsWireframed)
                {
                    shape.Fill = ControlUtilities.TransparentBrush;
                    shape.Stroke = ControlUtilities.BlackBrush;
                    pathColorInfo.m_IsWireframed = true;
                }
            }

            // Since we can't disable the touchable area of controls other than buttons and other specialized controls 
            // directly, we need to remove the animateTouch Storyboard in order to remove the touchable ability of controls.
            FrameworkElement feElement = uiElement as FrameworkElement;
            if (feElement != null)
            {
                // Looks up a resource keyed by the element's name plus "_at"; if it is missing or
                // of another type, nothing is disabled.
                AnimateTouch touch = feElement.Resources[feElement.Name + "_at"] as AnimateTouch;

                if (touch != null)
                {
                    touch.Disable();
                }
            }
        }

        /// <summary>
        /// A shape's brushes are restored only if this group wireframed it; a shape that was never
        /// wireframed keeps its brushes. Because shapes ignore the source, lifting either source
        /// restores their colors.
        /// </summary>
        private void DisableWireFrame(UIElement child, WireframeSource wireframeSource)
        {
            if (child is IWireframe)
            {
                ((IWireframe)child).DisableWireframe(wireframeSource);
            }
            else if (child is Shape)
            {
                Shape shape = (Shape)child;

                PathColorInfo pathColorInfo;
                if (m_ShapeToColorInfo.TryGetValue(shape, out pathColorInfo) && pathColorInfo.m_IsWireframed)
                {
                    shape.Fill = pathColorInfo.m_Fill;
                    shape.Stroke = pathColorInfo.m_Stroke;
                    pathColorInfo.m_IsWireframed = false;
                }
            }

            FrameworkElement feElement = child as FrameworkElement;
            if (feElement != null)
            {
                AnimateTouch touch = feElement.Resources[feElement.Name + "_at"] as AnimateTouch;

                if (touch != null)
                {
                    touch.Enable();
                }
            }
        }

        /// <summary>
        /// Turning wireframe on marks each child's coordinator as wireframed by the group,
        /// wireframes the child and recurses into nested groups. Turning it off restores children
        /// that have no coordinator. A child with a coordinator changes only when it also needs
        /// replay; it is then rewireframed as an object animation if any tag value is invalid, and
        /// restored otherwise.
        /// </summary>
        public void ApplyWireframe(bool isWireframe, Display display)
        {
            if (isWireframe)
            {
                // Draw wireframe for all children
                foreach (UIElement child in Children)
                {
                    FrameworkElement fChild = child as FrameworkElement;
                    // With a null display, wireframing still applies; only the coordinator flag is
                    // skipped.
                    if (display != null && fChild != null)
                    {
                        AnimateCoordinator ac;
                        if (display.AnimateCoordinators.TryGetValue(fChild, out ac))
                        {
                            ac.IsWireFramedByGroup = true;
                        }
                    }

                    EnableWireFrame(child, WireframeSource.GroupAnimationWireframe);

                    ICompoundControl childCC = child as ICompoundControl;
                    if (childCC != null && childCC.IsGroup)
                    {
                        childCC.ApplyWireframe(isWireframe, display);
                    }
                }
            }
            else
            {
                // Show animation again
                foreach (UIElement child in Children)
                {
                    FrameworkElement fChild = child as FrameworkElement;
                    // With a null display, no child is changed when the wireframe is lifted.
                    if (display != null && fChild != null)
                    {
                        ICompoundControl childCC = child as ICompoundControl;
                        AnimateCoordinator ac;

                        if (display.AnimateCoordinators.TryGetValue(fChild, out ac))
                        {
                            // If found in AnimateCoordinator, element is animated.
                            if (display.AnimateCoordinatorsNeedReplay != null && display.AnimateCoordinatorsNeedReplay.TryGetValue(fChild, out ac))
                            {
                                // The child was animated, and we need reactivate it.
                                ac.IsWireFramedByGroup = false;

                                DisableWireFrame(child, WireframeSource.GroupAnimationWireframe);

                                // An invalid tag keeps the child wireframed as an object
                                // animation; a nested group is wireframed again with the group
                                // flag set.
                                if (!ac.IsAllTagValueValid())
                                {
                                    EnableWireFrame(child, WireframeSource.ObjectAnimationWireframe);
                                    if (childCC != null && childCC.IsGroup)
                                    {
                                        ac.IsWireFramedByGroup = true;

                                        childCC.ApplyWireframe(true, display);
                                    }
                                }
                                else
                                {
                                    // Without this, wires are still black after a screen touch
                                    DisableWireFrame(child, WireframeSource.ObjectAnimationWireframe);

                                    if (childCC != null && childCC.IsGroup)
                                    {
                                        childCC.ApplyWireframe(false, display);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Children with no coordinator are not animated, so they are restored
                            // directly.
                            DisableWireFrame(child, WireframeSource.GroupAnimationWireframe);

                            if (childCC != null && childCC.IsGroup)
                            {
                                childCC.ApplyWireframe(false, display);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region ICompoundControl Members
        System.Windows.Controls.UIElementCollection ICompoundControl.Children
        {
            get { return this.Children; }
        }
        #endregion

        #region Dependency properties
        // A dependency property is required to make this a source for a binding
        public static readonly DependencyProperty BoundsProperty =
            DependencyProperty.Register("Bounds", typeof(Rect), typeof(Group), null);
        #endregion
    }
}
