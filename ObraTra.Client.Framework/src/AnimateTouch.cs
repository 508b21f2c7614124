/*
 * Gives a display element touch behavior. It adds a transparent rectangle to the nearest enclosing
 * Panel, which serves as a hover highlight or as the hit area itself, and runs the configured
 * press and release command strings through CommandProcessor when the element is pressed, released
 * or clicked. InitializeRamlResource must run first, since it sets the target and builds the
 * rectangle through InitializeBoundingBox. The Loaded handler then strips commands a read-only
 * display may not run and calls Enable, which needs the rectangle. The m_Suspend flag, set by
 * Disable and cleared by Enable, gates every mouse handler, and ApplyAnimation keeps the rectangle
 * sized to the target after other animations move it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Resources;
using System.Collections.Generic;
using System.Globalization;
using System.ServiceModel;
using ObraTra.Client.API;

namespace ObraTra.Client.Framework
{
    /// <summary>
    /// Ordered among other IAnimate items by ApplyAnimationOrder, which reports the Touch step of
    /// AnimateUtils.AnimateSequence.
    /// </summary>
    public class AnimateTouch : System.Windows.Controls.Control, IAnimate, ITagValueUpdateSubscriber, IRamlResourceItem, IComparable<IAnimate>, IBehaviorInteractiveObject
    {
        /// <summary>
        /// Element the behavior is attached to, set by InitializeRamlResource; its concrete type
        /// (Path, ICompoundControl, IRamlClickable) decides how the rectangle and handlers are
        /// wired.
        /// </summary>
        private FrameworkElement m_TargetCtrl = null;
        /// <summary>
        /// Highlight rectangle added to the parent panel; stays null until InitializeBoundingBox
        /// runs.
        /// </summary>
        private Rectangle m_BoundingBox = null;
        /// <summary>
        /// True while disabled; every mouse handler checks it and does nothing when it is set.
        /// </summary>
        private bool m_Suspend = false;


        public event MouseButtonEventHandler MouseDown;
        public event MouseButtonEventHandler MouseUp;

        public string PressAction { get; set; }
        public string ReleaseAction { get; set; }

        public double BoxHeight { get; set; }
        public double BoxWidth { get; set; }

        public SolidColorBrush FocusHighlightColor { get; set; }
        public bool DisableFocusHighlight { get; set; }
        public bool HighlightWhenCursorPassesOver { get; set; }
        public SolidColorBrush InteractiveHighlightColor { get; set; }
        /// <summary>
        /// Derived on Loaded from the display's write authorization; it decides whether actions are
        /// filtered and whether Enable may activate the behavior.
        /// </summary>
        private bool ReadOnly { get; set; }

        /// <summary>
        /// Resizes the rectangle around the target's current bounds. For a Path the margin on every
        /// side is the stroke thickness plus 3: bounds of 100 by 40 at left 10, top 20 with stroke
        /// 2 give a 110 by 50 box at left 5, top 15. Compound controls get a flat 3-pixel margin.
        /// Empty bounds leave the box unchanged, and other target types are ignored.
        /// </summary>
        private void UpdateBoundingBox()
        {
            Rect bounds;
            Path path = m_TargetCtrl as Path;
            if (path != null && m_BoundingBox != null)
            {
                bounds = FrameworkUtils.GetBounds(path);
                if (bounds.IsEmpty == false)
                {
                    m_BoundingBox.Height = bounds.Height + (path.StrokeThickness + 3.0) * 2.0;
                    m_BoundingBox.Width = bounds.Width + (path.StrokeThickness + 3.0) * 2.0;
                    m_BoundingBox.SetValue(Canvas.TopProperty, bounds.Top - path.StrokeThickness - 3.0);
                    m_BoundingBox.SetValue(Canvas.LeftProperty, bounds.Left - path.StrokeThickness - 3.0);
                }
            }
            else
            {
                ICompoundControl group = m_TargetCtrl as ICompoundControl;
                if (group != null && m_BoundingBox != null)
                {
                    bounds = group.Bounds;
                    if (bounds.IsEmpty == false)
                    {
                        m_BoundingBox.Height = bounds.Height + 6.0;
                        m_BoundingBox.Width = bounds.Width + 6.0;
                        m_BoundingBox.SetValue(Canvas.TopProperty, bounds.Top - 3.0);
                        m_BoundingBox.SetValue(Canvas.LeftProperty, bounds.Left - 3.0);
                    }
                }
            }
        }

        /// <summary>
        /// Bounds are refreshed on every enter so the box matches a target that has moved, but the
        /// box only becomes visible when the display setting asks for hover highlighting.
        /// </summary>
        private void OnTargetCtrlMouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (m_Suspend == false)
            {
                UpdateBoundingBox();
                if (HighlightWhenCursorPassesOver)
                {
                    m_BoundingBox.Opacity = 1.0;
                }
            }
        }
        /// <summary>
        /// Hides the box by opacity rather than visibility, so it keeps receiving mouse events
        /// where it is the hit area.
        /// </summary>
        private void OnTargetCtrlMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (m_Suspend == false)
            {
                m_BoundingBox.Opacity = 0.0;
            }
        }

        public AnimateTouch()
        {
            // Setup that needs the display tree waits for Loaded, since the owning display is
            // found from the target control.
            this.Loaded += new RoutedEventHandler(AnimateTouch_Loaded);
        }

        /// <summary>
        /// Read-only displays get their press and release strings rewritten by
        /// FrameworkUtils.ParseActions, then Enable decides whether the behavior stays active.
        /// </summary>
        void AnimateTouch_Loaded(object sender, RoutedEventArgs e)
        {
            // A null display leaves ReadOnly at its default false, so no filtering happens.
            Display display = DisplayManager.Current.GetDisplayByChild(m_TargetCtrl);
            if (display != null)
            {
                ReadOnly = !display.IsWriteAuthorized;
            }


            if (ReadOnly)
            {
                // Both outputs start empty, so an action that ParseActions does not write back
                // becomes an empty string.
                string sanitisedAction = string.Empty;
                string cmdWithoutReadOnlyCmds = string.Empty;

                FrameworkUtils.ParseActions(PressAction, ref sanitisedAction);
                PressAction = sanitisedAction;

                FrameworkUtils.ParseActions(ReleaseAction, ref cmdWithoutReadOnlyCmds);
                ReleaseAction = cmdWithoutReadOnlyCmds;
            }

            // Enable uses m_BoundingBox, so InitializeRamlResource must already have run when
            // Loaded fires.
            Enable();
            // Unhook the Loaded event handler
            this.Loaded -= new RoutedEventHandler(AnimateTouch_Loaded);
        }

        #region IRamlResourceItem Members

        /// <summary>
        /// Entry point from the display loader; parent is the element to make touchable. Highlight
        /// settings are copied before InitializeBoundingBox because it uses
        /// InteractiveHighlightColor as the stroke. A null parent throws.
        /// </summary>
        public void InitializeRamlResource(DisplaySettings displaySettings, System.Windows.FrameworkElement parent)
        {
            m_TargetCtrl = parent;
            if (m_TargetCtrl == null)
            {
                throw (new System.Exception(string.Format(CultureInfo.InvariantCulture, "AnimateTouch {0}: cannot find ctrl", Name)));
            }
            DisableFocusHighlight = displaySettings.DisableFocusHighlight;
            FocusHighlightColor = new SolidColorBrush(FrameworkUtils.ConvertColorFromString(displaySettings.FocusHighlightColor));
            HighlightWhenCursorPassesOver = displaySettings.HighlightWhenCursorPassesOver;
            InteractiveHighlightColor = new SolidColorBrush(FrameworkUtils.ConvertColorFromString(displaySettings.InteractiveHighlightColor));
            InitializeBoundingBox();
        }

        /// <summary>
        /// Left-button handler for the box or a Path target: runs PressAction with the clicked
        /// element as sender, then gives keyboard focus to the target when it is an interactive,
        /// writable Control.
        /// </summary>
        internal void OnTargetCtrlMouseLeftButtonDown(object sender, MouseButtonEventArgs ea)
        {
            if (m_Suspend == false)
            {
                if (string.IsNullOrEmpty(PressAction) == false)
                {
                    CommandProcessor.ExecuteCmd(PressAction, sender);
                }

                // Focus is taken only when the target implements both IBehaviorInteractiveObject
                // and ITagStatusSubscriber, reports ReadOnly false and is a Control.
                IBehaviorInteractiveObject behaviorInteractiveObject = m_TargetCtrl as IBehaviorInteractiveObject;
                if (behaviorInteractiveObject != null)
                {
                    ITagStatusSubscriber targetControl = m_TargetCtrl as ITagStatusSubscriber;
                    if (targetControl != null && targetControl.ReadOnly == false)
                    {
                        if (m_TargetCtrl is Control)
                        {
                            ((Control)m_TargetCtrl).Focus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of the press handler; runs only ReleaseAction and never changes focus.
        /// </summary>
        internal void OnTargetCtrlMouseLeftButtonUp(object sender, MouseButtonEventArgs ea)
        {
            if (m_Suspend == false)
            {
                if (string.IsNullOrEmpty(ReleaseAction) == false)
                {
                    CommandProcessor.ExecuteCmd(ReleaseAction, sender);
                }
            }
        }

        /// <summary>
        /// Handler for IRamlClickable targets, which raise Click instead of separate button events.
        /// </summary>
        internal void OnTargetCtrlClick(object sender, EventArgs ea)
        {
            if (m_Suspend == false)
            {

                // Both actions run in one ExecuteCmd call, joined by a semicolon with a null side
                // as empty text: PressAction "A" and no ReleaseAction send "A;".
                if (string.IsNullOrEmpty(PressAction) == false || string.IsNullOrEmpty(ReleaseAction) == false)
                {
                    //We need to do this because if we want to use it within a slider, there is no mouse up or down event we listen to 
                    string cmd = string.Format(CultureInfo.InvariantCulture, "{0};{1}", PressAction == null ? string.Empty : PressAction, ReleaseAction == null ? string.Empty : ReleaseAction);

                    CommandProcessor.ExecuteCmd(cmd, sender);
                }

                // Same focus rule as the press handler.
                IBehaviorInteractiveObject behaviorInteractiveObject = m_TargetCtrl as IBehaviorInteractiveObject;
                if (behaviorInteractiveObject != null)
                {
                    ITagStatusSubscriber targetControl = m_TargetCtrl as ITagStatusSubscriber;
                    if (targetControl != null && targetControl.ReadOnly == false)
                    {
                        if (m_TargetCtrl is Control)
                        {
                            ((Control)m_TargetCtrl).Focus();
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Builds the highlight rectangle and wires input according to the target's type. It throws
        /// when no Panel is found above the target.
        /// </summary>
        public void InitializeBoundingBox()
        {
            FrameworkElement currentContext = m_TargetCtrl.Parent as FrameworkElement;
            // Climbing skips enclosing compound controls and stops at the first ancestor that is
            // not one; that ancestor must be a Panel.
            while (currentContext != null && currentContext is ICompoundControl)
            {
                currentContext = (FrameworkElement)currentContext.Parent;
            }
            Panel parentCtrl = currentContext as Panel;
            if (parentCtrl == null)
            {
                throw (new System.Exception(string.Format(CultureInfo.InvariantCulture, "AnimateTouch {0}: cannot find parent panel object", Name)));
            }

            m_BoundingBox = new Rectangle();

            // Starts at 3 by 3 and keeps that size for targets whose bounds are empty or whose
            // type gets no sizing here.
            m_BoundingBox.Height = 3.0;
            m_BoundingBox.Width = 3.0;

            ICompoundControl targetGroup = m_TargetCtrl as ICompoundControl;
            if (targetGroup != null)
            {
                // Clickable groups keep their own hit testing: the box only serves as a hover
                // highlight, and commands come from the Click event.
                if (m_TargetCtrl is IRamlClickable)
                {
                    m_TargetCtrl.MouseEnter += (OnTargetCtrlMouseEnter);
                    m_TargetCtrl.MouseLeave += (OnTargetCtrlMouseLeave);

                    ((IRamlClickable)m_TargetCtrl).Click += (OnTargetCtrlClick);
                }
                else
                {
                    // Other groups use the box itself as the hit area, placed over the bounds with
                    // a 3-pixel margin; empty bounds leave the box unwired.
                    Rect bounds = targetGroup.Bounds;
                    if (bounds.IsEmpty == false)
                    {
                        m_BoundingBox.Height = bounds.Height + 6.0;
                        m_BoundingBox.Width = bounds.Width + 6.0;
                        m_BoundingBox.SetValue(Canvas.TopProperty, bounds.Top - 3.0);
                        m_BoundingBox.SetValue(Canvas.LeftProperty, bounds.Left - 3.0);

                        m_BoundingBox.MouseEnter += (OnTargetCtrlMouseEnter);
                        m_BoundingBox.MouseLeave += (OnTargetCtrlMouseLeave);

                        m_BoundingBox.MouseLeftButtonDown += (OnTargetCtrlMouseLeftButtonDown);
                        m_BoundingBox.MouseLeftButtonUp += (OnTargetCtrlMouseLeftButtonUp);

                        // A transparent fill, unlike no fill, makes the interior hit-testable, so
                        // a click anywhere inside the box reaches the handlers.
                        m_BoundingBox.Fill = new SolidColorBrush(Colors.Transparent);
                    }
                }
            }
            else
            {
                Path path = m_TargetCtrl as Path;
                if (path != null)
                {
                    // The Path's geometry gets a MatrixTransform seeded from
                    // AnimateUtils.GetGeometryMatrix if it lacks one; an existing MatrixTransform
                    // is left in place.
                    MatrixTransform matrixTransform = path.Data.Transform as MatrixTransform;
                    if (matrixTransform == null)
                    {
                        matrixTransform = new MatrixTransform();
                        matrixTransform.Matrix = AnimateUtils.GetGeometryMatrix(path.Data);
                        path.Data.Transform = matrixTransform;
                    }
                    // Paths receive input directly; the box only highlights them.
                    m_TargetCtrl.MouseEnter += (OnTargetCtrlMouseEnter);
                    m_TargetCtrl.MouseLeave += (OnTargetCtrlMouseLeave);

                    m_TargetCtrl.MouseLeftButtonDown += (OnTargetCtrlMouseLeftButtonDown);
                    m_TargetCtrl.MouseLeftButtonUp += (OnTargetCtrlMouseLeftButtonUp);
                }
            }

            // The tooltip is copied so it still shows where the box covers the target.
            object tootip = ToolTipService.GetToolTip(m_TargetCtrl);
            if (tootip != null)
            {
                ToolTipService.SetToolTip(m_BoundingBox, tootip);
            }

            // The target's name plus "_bounding_box" is the name registered with the panel below.
            m_BoundingBox.SetValue(Rectangle.NameProperty, m_TargetCtrl.Name + "_bounding_box");
            m_BoundingBox.StrokeThickness = 2.0;
            m_BoundingBox.Stroke = InteractiveHighlightColor;
            // Opacity 0 hides the box while keeping it hit-testable; only MouseEnter raises it to
            // 1.
            m_BoundingBox.Opacity = 0.0;


            parentCtrl.Children.Add(m_BoundingBox);
            // WPF's FindName sees only registered names; AnimateVisibility finds the box by name.
            parentCtrl.RegisterName(m_BoundingBox.Name, m_BoundingBox);
        }
        #endregion

        /// <summary>
        /// Activates unless the display is read-only and filtering left both actions empty, in
        /// which case it falls back to Disable.
        /// </summary>
        public void Enable()
        {
            if ((ReadOnly == false) || (ReadOnly == true && (string.IsNullOrEmpty(PressAction) == false || string.IsNullOrEmpty(ReleaseAction) == false)))
            {
                m_Suspend = false;
                m_BoundingBox.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                Disable();
            }
        }

        /// <summary>
        /// Collapsing, unlike opacity 0, also takes the box out of hit testing.
        /// </summary>
        public void Disable()
        {
            m_Suspend = true;
            m_BoundingBox.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Always valid; assignments are ignored because this behavior reads no tag.
        /// </summary>
        public bool IsTagValueValid
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        #region IAnimationTag Members

        public bool IsTransformAnimation
        {
            get { return false; }
        }

        public int ApplyAnimationOrder
        {
            get { return (int)AnimateUtils.AnimateSequence.Touch; }
        }

        #endregion

        #region IAnimate Members

        /// <summary>
        /// A visible box is resized to follow the target; a hidden one is refreshed only for group
        /// targets.
        /// </summary>
        public void ApplyAnimation()
        {
            if (m_BoundingBox.Opacity == 1.0)
            {
                //Update if the group or path were animated
                UpdateBoundingBox();
            }
            else
            {
                ICompoundControl group = m_TargetCtrl as ICompoundControl;
                if (group != null)
                {
                    if (group.IsGroup)
                        UpdateBoundingBox();
                }
            }
        }

        #endregion

        #region ITagValueUpdateSubscriber Members

        /// <summary>
        /// Tag updates are ignored; IsRequireConnection is false for this behavior.
        /// </summary>
        public void OnValueChanged(List<API.ObraTraDataItem> dataItems)
        {
        }

        #endregion

        #region IAnimationTag Members

        public bool IsRequireConnection
        {
            get { return false; }
        }

        #endregion

        #region IComparable<IAnimate> Members

        /// <summary>
        /// Orders by sequence step only, so items with equal steps compare as 0; a null other
        /// throws.
        /// </summary>
        public int CompareTo(IAnimate other)
        {
            return ApplyAnimationOrder.CompareTo(other.ApplyAnimationOrder);
        }

        #endregion
    }
}
