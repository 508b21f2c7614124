/*
 * Shows a strip of display thumbnails docked to one edge of the window, with previous and next
 * buttons that slide the strip and a toggle button that slides the whole viewer open or closed.
 * The control picks up its named parts in OnApplyTemplate, and every handler wired there depends
 * on those parts. LoadViewer fills the strip once, adding one thumbnail per entry in
 * Area.Displays. The Dock value drives the layout, the toggle placement, the clip geometry and
 * which axis the two animations move along. A click on a thumbnail is passed on through
 * DisplayThumbClicked along with the Area and that thumbnail's Display.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using ObraTra.Client.Toolkit.Controls.Drawers.Data;
using ObraTra.Client.Toolkit.Utilities;
using System.Windows.Input;

namespace ObraTra.Client.Toolkit.Controls
{
    public class DisplayViewer : Control
    {
        #region Declarations
        private const string LeftData = "M 12.5,0 L 12.5,25 L 0,12.5 L 12.5,0 Z";
        private const string UpData = "M 0,12.5 L 25,12.5 L 12.5,0 L 0,12.5 Z";
        private const string RightData = "M 0,0 L 0,25 L 12.5,12.5 L 0,0 Z";
        private const string DownData = "M 0,12.5 L 25,12.5 L 12.5,25 L 0,12.5 Z";
        internal const string RootElement = "RootElement";
        internal const string RootStoryBoard = "RootStoryBoard";
        internal const string DisplayPanelAnimate = "DisplayPanelAnimate";
        internal const string Previous = "Previous";
        internal const string PreviousPath = "PreviousPath";
        internal const string DisplayViewport = "DisplayViewport";
        internal const string DisplayPanel = "DisplayPanel";
        internal const string Next = "Next";
        internal const string NextPath = "NextPath";
        internal const string ToggleButtonTransform = "ToggleButtonTransform";
        internal const string ToggleOpenClose = "ToggleOpenClose";
        internal const string ViewerStoryBoard = "ViewerStoryBoard";
        internal const string ViewerAnimate = "ViewerAnimate";
        /// <summary>
        /// Template parts found by name in OnApplyTemplate; each is null until a template holding
        /// that name has been applied.
        /// </summary>
        internal FrameworkElement _root;
        internal Storyboard _rootStoryBoard;
        internal DoubleAnimation _displayPanelAnimate;
        internal Button _previous;
        internal Path _previousPath;
        internal Canvas _displayViewport;
        internal StackPanel _displayPanel;
        internal Button _next;
        internal Path _nextPath;
        internal RotateTransform _toggleButtonTransform;
        internal ToggleButton _toggleOpenClose;
        internal Storyboard _viewerStoryBoard;
        internal DoubleAnimation _viewerAnimate;

        private event RoutedEventHandler Event_DisplayThumbClicked;
        public event RoutedEventHandler DisplayThumbClicked { add { Event_DisplayThumbClicked += value; } remove { Event_DisplayThumbClicked -= value; } }
        /// <summary>
        /// Scroll position of the thumbnail strip: 0 at the first thumbnail, then zero or negative
        /// as Next moves it by one thumbnail size at a time.
        /// </summary>
        private double Offset { get; set; }

        #endregion

        private void DisplayViewer_Loaded(object sender, RoutedEventArgs e)
        {
            // Forces the template to apply so the part fields are set before LoadViewer, Next or
            // the toggle use them.
            this.ApplyTemplate();
        }

        /// <summary>
        /// Called only from the Dock setter, so a Dock value that arrives through SetValue, a
        /// binding or a style skips it, because DockProperty has no change callback. Left and Right
        /// swap in the vertical template from application resources, while Top and Bottom keep the
        /// current template.
        /// </summary>
        private void AdjustOrientation()
        {
            //Set the vertical alignment
            switch (this.Dock)
            {
                case System.Windows.Controls.Dock.Bottom:
                    this.VerticalAlignment = VerticalAlignment.Bottom;
                    this.HorizontalAlignment = HorizontalAlignment.Center;
                    break;
                case System.Windows.Controls.Dock.Left:
                    this.VerticalAlignment = VerticalAlignment.Center;
                    this.HorizontalAlignment = HorizontalAlignment.Left;
                    this.Template = Application.Current.Resources["DisplayViewerLeftRight"] as ControlTemplate;
                    break;
                case System.Windows.Controls.Dock.Right:
                    this.VerticalAlignment = VerticalAlignment.Center;
                    this.HorizontalAlignment = HorizontalAlignment.Right;
                    this.Template = Application.Current.Resources["DisplayViewerLeftRight"] as ControlTemplate;
                    break;
                case System.Windows.Controls.Dock.Top:
                    this.VerticalAlignment = VerticalAlignment.Top;
                    this.HorizontalAlignment = HorizontalAlignment.Center;
                    break;
            }
        }

        private void Root_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Sizes the control to its template root so that base.Width and base.Height, used as
            // the slide distance when closing, match the rendered size.
            this.Width = _root.ActualWidth;
            this.Height = _root.ActualHeight;
            this.SetDisplayViewportClip();
        }

        /// <summary>
        /// Builds a clip from two non-overlapping rectangles: the viewport itself and the rest of
        /// the window on the side facing away from the docked edge. Anything past the viewport's
        /// ends along the strip, or beyond the docked edge, is hidden. For Bottom, with a 1000x800
        /// window and a 600x100 viewport, the second rectangle is (-200, -700, 1000, 700), which
        /// covers everything above the viewport, assuming the viewport is centred.
        /// </summary>
        private void SetDisplayViewportClip()
        {
            if (_displayViewport != null)
            {
                RectangleGeometry viewportGeom = new RectangleGeometry()
                {
                    Rect = new Rect(0, 0, _displayViewport.ActualWidth, _displayViewport.ActualHeight)
                };
                // The window size comes from the application's root visual, not from this control.
                Size currentWindow = Application.Current.RootVisual.RenderSize;

                double length;
                double width;
                RectangleGeometry unavailableGeometry;
                if (this.Dock == System.Windows.Controls.Dock.Bottom || this.Dock == System.Windows.Controls.Dock.Top)
                {
                    // Top and Bottom: the extra area spans the full window width and the height
                    // left over outside the viewport, offset left by half the spare width.
                    length = currentWindow.Height - _displayViewport.ActualHeight;
                    width = currentWindow.Width;
                    if (this.Dock == System.Windows.Controls.Dock.Bottom)
                    {
                        unavailableGeometry = new RectangleGeometry()
                        {
                            Rect = new Rect(-(currentWindow.Width - _displayViewport.ActualWidth) / 2, _displayViewport.ActualHeight - currentWindow.Height, width, length)
                        };
                    }
                    else
                    {
                        unavailableGeometry = new RectangleGeometry()
                        {
                            Rect = new Rect(-(currentWindow.Width - _displayViewport.ActualWidth) / 2, _displayViewport.ActualHeight, width, length)
                        };
                    }
                }
                else if (this.Dock == System.Windows.Controls.Dock.Left || this.Dock == System.Windows.Controls.Dock.Right)
                {
                    // Left and Right: the extra area spans the full window height and the width
                    // left over, offset up by half the spare height. This offset uses the
                    // viewport's set Height rather than ActualHeight.
                    length = currentWindow.Height;
                    width = currentWindow.Width - _displayViewport.ActualWidth;
                    if (this.Dock == System.Windows.Controls.Dock.Left)
                    {
                        unavailableGeometry = new RectangleGeometry()
                        {
                            Rect = new Rect(_displayViewport.ActualWidth, -(currentWindow.Height - _displayViewport.Height) / 2, width, length)
                        };
                    }
                    else
                    {
                        unavailableGeometry = new RectangleGeometry()
                        {
                            Rect = new Rect(_displayViewport.ActualWidth - currentWindow.Width, -(currentWindow.Height - _displayViewport.Height) / 2, width, length)
                        };
                    }
                }
                else
                {
                    // Any other Dock value only adds an empty rectangle, so the clip is the
                    // viewport alone.
                    unavailableGeometry = new RectangleGeometry()
                    {
                        Rect = new Rect(0, 0, 0, 0)
                    };
                }

                _displayViewport.Clip = new GeometryGroup()
                {
                    Children =
                    {
                        viewportGeom, unavailableGeometry
                    }
                };
            }
        }

        private void Previous_Click(object sender, RoutedEventArgs e)
        {
            // At offset 0 the first thumbnail is already showing, so there is nothing to step back
            // to.
            if (this.Offset != 0)
            {
                // Steps by thumbnail width in a horizontal strip and by thumbnail height in a
                // vertical one, which moves the strip back toward 0, e.g. -200 becomes -100 with
                // 100-wide thumbnails.
                var thumbHeightWidth = this.Dock == System.Windows.Controls.Dock.Top || this.Dock == System.Windows.Controls.Dock.Bottom
                    ? this.DisplayThumbWidth
                    : this.DisplayThumbHeight;
                this.Offset = this.Offset + thumbHeightWidth;
                this.Animate();
            }
        }

        private void Next_Click(object sender, RoutedEventArgs e)
        {
            double displaysHeightWidth;
            double thumbHeightWidth;
            if (this.Dock == System.Windows.Controls.Dock.Top || this.Dock == System.Windows.Controls.Dock.Bottom)
            {
                // Overflow is the panel's measured length minus the viewport's set Width or
                // Height, which is how far the strip can travel.
                displaysHeightWidth = (this._displayPanel.ActualWidth - this._displayViewport.Width);
                thumbHeightWidth = this.DisplayThumbWidth;
            }
            else
            {
                displaysHeightWidth = (this._displayPanel.ActualHeight - this._displayViewport.Height);
                thumbHeightWidth = this.DisplayThumbHeight;
            }

            // Steps forward while the offset is still short of -overflow. With a 1000 panel, a 600
            // viewport and 100 thumbs, the offset goes 0, -100 and on to -400, then stops. With a
            // 650 viewport the overflow is 350, so the last step goes from -300 to -400.
            if (this.Offset > -displaysHeightWidth)
            {
                this.Offset = this.Offset - thumbHeightWidth;
                this.Animate();
            }
        }

        private void Animate()
        {
            // The storyboard animates from its current value to the new Offset, so clicks that
            // come quickly retarget the same animation.
            this._displayPanelAnimate.To = this.Offset;
            // In WPF a storyboard resolves its target names in the template it is begun with.
            this._rootStoryBoard.Begin(this, this.Template);
        }

        /// <summary>
        /// Index of the next display to add; it persists between calls, so a later AddNextDisplay
        /// carries on from where the last one stopped.
        /// </summary>
        private int lastDisplayIndex = 0;
        /// <summary>
        /// Adds one thumbnail per call and then calls itself, so the recursion runs as deep as
        /// there are displays left to add.
        /// </summary>
        private void AddNextDisplay()
        {
            if (lastDisplayIndex < this.Area.Displays.Count)
            {
                // Create the thumb nail
                DisplayThumb displayThumb = new DisplayThumb(this.Area.Displays[lastDisplayIndex])
                {
                    Index = lastDisplayIndex,
                    Width = this.DisplayThumbWidth,
                    Height = this.DisplayThumbHeight,
                    Dock = this.Dock
                };
                // Each thumbnail records its index, takes the viewer's thumbnail size and Dock,
                // and is added to the panel in display order.
                this._displayPanel.Children.Add(displayThumb);
                displayThumb.Click += new RoutedEventHandler(displayThumb_Click);

                lastDisplayIndex++;

                this.AddNextDisplay();
            }
        }

        private void displayThumb_Click(object sender, RoutedEventArgs e)
        {
            // With no subscribers the click is dropped. The sender is the DisplayThumb that raised
            // Click, and its Display is passed on with this viewer as the source.
            if (this.Event_DisplayThumbClicked != null)
            {
                DisplayThumb displayThumb = sender as DisplayThumb;
                this.Event_DisplayThumbClicked(this, new DisplayViewerRoutedEventArgs(this.Area, displayThumb.Display));
            }
        }

        /// <summary>
        /// Places the toggle on the side of the viewer that faces into the window, in row or column
        /// 2 or 0. A negative margin of its size minus 2 pushes it out past the edge, e.g. a
        /// 20-high toggle gets -18. The arrow turns 180 for Top and Left and 0 for Bottom and
        /// Right.
        /// </summary>
        private void ResetTogglePosition()
        {
            switch (this.Dock)
            {
                case System.Windows.Controls.Dock.Top:
                    Grid.SetRow(this._toggleOpenClose, 2);
                    this._toggleOpenClose.Margin = new Thickness(0, 0, 0, -(this._toggleOpenClose.Height - 2));
                    this._toggleButtonTransform.Angle = 180;
                    this._toggleOpenClose.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                case System.Windows.Controls.Dock.Bottom:
                    Grid.SetRow(this._toggleOpenClose, 0);
                    this._toggleOpenClose.Margin = new Thickness(0, -(this._toggleOpenClose.Height - 2), 0, 0);
                    this._toggleButtonTransform.Angle = 0;
                    this._toggleOpenClose.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case System.Windows.Controls.Dock.Left:
                    Grid.SetColumn(this._toggleOpenClose, 2);
                    this._toggleOpenClose.Margin = new Thickness(0, 0, -(this._toggleOpenClose.Width - 2), 0);
                    this._toggleButtonTransform.Angle = 180;
                    this._toggleOpenClose.HorizontalAlignment = HorizontalAlignment.Right;
                    break;
                case System.Windows.Controls.Dock.Right:
                    Grid.SetColumn(this._toggleOpenClose, 0);
                    this._toggleOpenClose.Margin = new Thickness(-(this._toggleOpenClose.Width - 2), 0, 0, 0);
                    this._toggleButtonTransform.Angle = 0;
                    this._toggleOpenClose.HorizontalAlignment = HorizontalAlignment.Left;
                    break;
            }
        }

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public DisplayViewer()
        {
            // Sets the style key so the default template for this type is looked up; the template
            // itself is applied on Loaded.
            this.DefaultStyleKey = typeof(DisplayViewer);
            this.Loaded += new RoutedEventHandler(DisplayViewer_Loaded);
        }

        public DisplayViewer(Dock dock)
        {
            this.DefaultStyleKey = typeof(DisplayViewer);
            // Goes through the Dock property setter, so AdjustOrientation runs and Left or Right
            // swap templates before the control loads.
            this.Dock = dock;
            this.Loaded += new RoutedEventHandler(DisplayViewer_Loaded);
        }
        #endregion

        #region Public Properties
        /// <summary>Gets or sets the dock location of this control.</summary>
        [Description("Gets or sets the dock location of this control.")]
        public Dock Dock
        {
            // With null metadata the default is the enum's zero value, Dock.Left, but
            // AdjustOrientation has not run for that default.
            get { return (Dock)GetValue(DockProperty); }
            set
            {
                SetValue(DockProperty, value);
                AdjustOrientation();
            }
        }
        public static readonly DependencyProperty DockProperty =
            DependencyProperty.Register(
                "Dock",
                typeof(Dock),
                typeof(DisplayViewer),
                null);

        /// <summary>Gets or sets the height of the display thumbnail</summary>
        [Description("Gets or sets the height of the display thumbnail")]
        public double DisplayThumbHeight
        {
            // No default is registered, so this reads 0 until it is set. Thumbnails built while it
            // is 0 get zero size, and Previous and Next then step by 0.
            get { return (double)GetValue(DisplayThumbHeightProperty); }
            set { SetValue(DisplayThumbHeightProperty, value); }
        }
        public static readonly DependencyProperty DisplayThumbHeightProperty =
            DependencyProperty.Register(
                "DisplayThumbHeight",
                typeof(double),
                typeof(DisplayViewer),
                null);

        /// <summary>Gets or sets the width of the display thumbnail</summary>
        [Description("Gets or sets the width of the display thumbnail")]
        public double DisplayThumbWidth
        {
            get { return (double)GetValue(DisplayThumbWidthProperty); }
            set { SetValue(DisplayThumbWidthProperty, value); }
        }
        public static readonly DependencyProperty DisplayThumbWidthProperty =
            DependencyProperty.Register(
                "DisplayThumbWidth",
                typeof(double),
                typeof(DisplayViewer),
                null);

        /// <summary>Gets or sets the viewport width (or height) depending on the orientation property</summary>
        [Description("Gets or sets the viewport width (or height) depending on the orientation property")]
        public double DisplayViewportWidth
        {
            get { return (double)GetValue(DisplayViewportWidthProperty); }
            set { SetValue(DisplayViewportWidthProperty, value); }
        }
        public static readonly DependencyProperty DisplayViewportWidthProperty =
            DependencyProperty.Register(
                "DisplayViewportWidth",
                typeof(double),
                typeof(DisplayViewer),
                null);

        public string PreviousData
        {
            // The geometry is parsed into the template path only when that part exists and the
            // value is non-empty. OnApplyTemplate does not reapply it, so a value set before the
            // template exists only sits in the property.
            get { return (string)GetValue(PreviousDataProperty); }
            set
            {
                SetValue(PreviousDataProperty, value);
                if (this._previousPath != null && !string.IsNullOrEmpty(value))
                    this._previousPath.Data = PathGeometryParser.Parse(value);
            }
        }
        public static readonly DependencyProperty PreviousDataProperty =
            DependencyProperty.Register(
                "PreviousData",
                typeof(string),
                typeof(DisplayViewer),
                null);

        public string NextData
        {
            get { return (string)GetValue(NextDataProperty); }
            set
            {
                SetValue(NextDataProperty, value);
                if (this._nextPath != null && !string.IsNullOrEmpty(value))
                    this._nextPath.Data = PathGeometryParser.Parse(value);
            }
        }
        public static readonly DependencyProperty NextDataProperty =
            DependencyProperty.Register(
                "NextData",
                typeof(string),
                typeof(DisplayViewer),
                null);

        /// <summary>
        /// Source of the displays shown; LoadViewer reads it once.
        /// </summary>
        public Area Area { get; set; }

        /// <summary>
        /// Set by LoadViewer the first time it runs with a template panel present, even if Area was
        /// null or empty, and it blocks any later fill.
        /// </summary>
        public bool IsPopulated { get; private set; }
        #endregion

        #region Override Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The other parts are looked up only when the root is present; the handlers wired
            // after that need the toggle, previous and next parts to exist.
            this._root = this.GetTemplateChild(RootElement) as FrameworkElement;
            if (this._root != null)
            {
                this._rootStoryBoard = this.GetTemplateChild(RootStoryBoard) as Storyboard;
                this._displayPanelAnimate = this.GetTemplateChild(DisplayPanelAnimate) as DoubleAnimation;
                this._displayViewport = this.GetTemplateChild(DisplayViewport) as Canvas;
                this._displayPanel = this.GetTemplateChild(DisplayPanel) as StackPanel;
                this._previous = this.GetTemplateChild(Previous) as Button;
                this._previousPath = this.GetTemplateChild(PreviousPath) as Path;
                this._next = this.GetTemplateChild(Next) as Button;
                this._nextPath = this.GetTemplateChild(NextPath) as Path;
                this._viewerStoryBoard = this.GetTemplateChild(ViewerStoryBoard) as Storyboard;
                this._viewerAnimate = this.GetTemplateChild(ViewerAnimate) as DoubleAnimation;
                this._toggleOpenClose = this.GetTemplateChild(ToggleOpenClose) as ToggleButton;
                this._toggleButtonTransform = this.GetTemplateChild(ToggleButtonTransform) as RotateTransform;

                this._toggleOpenClose.Click += new RoutedEventHandler(_toggleOpenClose_Click);
                this._toggleOpenClose.MouseEnter += new MouseEventHandler(_toggleOpenClose_MouseEnter);
                this._previous.Click += new RoutedEventHandler(Previous_Click);
                this._next.Click += new RoutedEventHandler(Next_Click);
                // The root's size changes feed Root_SizeChanged, which keeps the control's size
                // and the viewport clip in step with the template.
                this._root.SizeChanged += new SizeChangedEventHandler(Root_SizeChanged);

                //Set the position of the toggle button
                this.ResetTogglePosition();
            }
        }
        private void _toggleOpenClose_MouseEnter(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Checked means open, so the viewer animates back to 0. Unchecked slides it by its own
        /// height (Top, Bottom) or width (Left, Right) toward the docked edge: negative for Top and
        /// Left, positive for Bottom and Right. The arrow rotates to match, and any other Dock
        /// value animates to 0.
        /// </summary>
        private void _toggleOpenClose_Click(object sender, RoutedEventArgs e)
        {
            double opening = 0;
            switch (Dock)
            {
                case System.Windows.Controls.Dock.Top:
                    if (this._toggleOpenClose.IsChecked == true)
                    {
                        this._toggleButtonTransform.Angle = 180;
                        opening = 0;
                    }
                    else
                    {
                        this._toggleButtonTransform.Angle = 0;
                        // base.Height is the size copied from the template root in
                        // Root_SizeChanged, so the slide moves the viewer by exactly its own
                        // height.
                        opening = -base.Height;
                    }
                    break;
                case System.Windows.Controls.Dock.Bottom:
                    if (this._toggleOpenClose.IsChecked == true)
                    {
                        this._toggleButtonTransform.Angle = 0;
                        opening = 0;
                    }
                    else
                    {
                        this._toggleButtonTransform.Angle = 180;
                        opening = base.Height;
                    }
                    break;
                case System.Windows.Controls.Dock.Left:
                    if (this._toggleOpenClose.IsChecked == true)
                    {
                        this._toggleButtonTransform.Angle = 180;
                        opening = 0;
                    }
                    else
                    {
                        this._toggleButtonTransform.Angle = 0;
                        opening = -base.Width;
                    }
                    break;
                case System.Windows.Controls.Dock.Right:
                    if (this._toggleOpenClose.IsChecked == true)
                    {
                        this._toggleButtonTransform.Angle = 0;
                        opening = 0;
                    }
                    else
                    {
                        this._toggleButtonTransform.Angle = 180;
                        opening = base.Width;
                    }
                    break;
            }
            this._viewerAnimate.To = opening;
            // Starts the viewer storyboard with this control and its current template, the same
            // way Animate starts the strip animation.
            this._viewerStoryBoard.Begin(this, this.Template);
        }
        #endregion

        #region Public Methods
        public void OpenClose()
        {
            // Flips the nullable check state and then runs the click logic by hand, since setting
            // IsChecked does not raise Click. If IsChecked is null, its negation stays null, which
            // the click handler treats as closed. The handler ignores its arguments, so null is
            // passed for both.
            this._toggleOpenClose.IsChecked = !this._toggleOpenClose.IsChecked;
            _toggleOpenClose_Click(null, null);
        }

        public void LoadViewer()
        {
            // Needs the template panel, so it only does anything after the template is applied. It
            // runs once: later calls return at once even if Area changes.
            if (!this.IsPopulated && this._displayPanel != null)
            {
                if (this.Area != null && this.Area.Displays.Count != 0)
                {
                    // Fills the panel with every display in the Area, one thumbnail each, in
                    // display order.
                    this.AddNextDisplay();
                }

                this.IsPopulated = true;
            }
        }


        #endregion
    }
}
